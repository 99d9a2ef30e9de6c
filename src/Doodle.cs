/*
 * Feeds the Hidden/Doodle material its timing, offset, noise scale, alpha and intensity every
 * frame, then copies the camera image through it. Without ExecuteInEditMode, this pass runs only
 * in play mode.
 */
using UnityEngine;

public class Doodle : MonoBehaviour
{
    [SerializeField]
    [Range(0.0f, 0.01f)]
    private float maxOffset = 0.005f;

    [SerializeField]
    [Range(0.01f, 1.0f)]
    private float frameTime = 0.2f;

    [SerializeField]
    [Range(1, 20)]
    private int frameCount = 6;

    [SerializeField]
    [Range(0.0f, 20.0f)]
    private float noiseScaleX = 6.0f;

    [SerializeField]
    [Range(0.0f, 20.0f)]
    private float noiseScaleY = 8.0f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float alpha = 1.0f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float intensity = 1.0f;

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
        Shader shader = Shader.Find("Hidden/Doodle");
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
        // Unscaled time keeps the shader's clock moving even when Time.timeScale is slowed or set
        // to zero.
        _mat.SetFloat("_UnscaledTime", Time.unscaledTime);
        // The single maxOffset value feeds both components, so the x and y limits are always
        // equal.
        _mat.SetVector("_DoodleMaxOffset", new Vector2(maxOffset, maxOffset));
        _mat.SetFloat("_DoodleFrameTime", frameTime);
        _mat.SetInt("_DoodleFrameCount", frameCount);
        _mat.SetVector("_DoodleNoiseScale", new Vector2(noiseScaleX, noiseScaleY));
        _mat.SetFloat("_Alpha", alpha);
        _mat.SetFloat("_Intensity", intensity);

        Graphics.Blit(src, dst, _mat);
    }
}
