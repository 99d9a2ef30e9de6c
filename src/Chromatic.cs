/*
 * Runs a full-screen pass on the camera, in the editor as well as in play mode, by copying each
 * rendered frame through a material built from the Hidden/Chromatic shader.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Chromatic : MonoBehaviour
{
    [SerializeField]
    [Range(0.0f, 1.0f)]
    public float gamma = 1.0f;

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
        Shader shader = Shader.Find("Hidden/Chromatic");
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
        // Gamma is set as a global shader property rather than on the material, so any shader that
        // reads _gamma gets this value.
        Shader.SetGlobalFloat("_gamma", gamma);
        Graphics.Blit(src, dst, _mat);
    }
}
