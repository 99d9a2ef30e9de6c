/*
 * Draws outlines over the camera image, in the editor as well, by copying it through the
 * Hidden/Outline material. Colour, depth and normals each have their own sensitivity and strength.
 * Every frame the six values are pushed to the material, and the main camera is switched to render
 * depth and normals.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Outline : MonoBehaviour
{
    [SerializeField]
    [Range(0.0f, 0.1f)]
    private float colorSensitivity = 0.1f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float colorStrength = 1.0f;

    [SerializeField]
    [Range(0.0f, 0.1f)]
    private float depthSensitivity = 0.1f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float depthStrength = 1.0f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float normalsSensitivity = 0.1f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float normalsStrength = 1.0f;

    private Material _mat;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        Shader shader = Shader.Find("Hidden/Outline");
        if (_mat == null)
        {
            _mat = new Material(shader);
        }
    }

    void OnDisable()
    {
        if (_mat != null)
        {
            DestroyImmediate(_mat);
        }
    }

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        _mat.SetFloat("_ColorSensitivity", colorSensitivity);
        _mat.SetFloat("_ColorStrength", colorStrength);
        _mat.SetFloat("_DepthSensitivity", depthSensitivity);
        _mat.SetFloat("_DepthStrength", depthStrength);
        _mat.SetFloat("_NormalsSensitivity", normalsSensitivity);
        _mat.SetFloat("_NormalsStrength", normalsStrength);

        // Setting DepthNormals makes Unity generate the camera depth-normals texture for shaders
        // to sample. This targets Camera.main, the camera tagged MainCamera.
        Camera.main.depthTextureMode = DepthTextureMode.DepthNormals;

        Graphics.Blit(src, dst, _mat);
    }
}
