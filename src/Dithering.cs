/*
 * Dithers the camera image, in the editor as well. Each frame the source is first copied into a
 * texture scaled up by setResolution. It then passes through the Hidden/Dithering material into a
 * texture scaled down by the same factor, and that result goes to the output. The material also
 * gets noise and ramp textures. When scrolling is on, it gets offsets derived from the main
 * camera's rotation.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Dithering : MonoBehaviour
{
    [SerializeField]
    [Range(0, 5)]
    private int color = 5;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    public float gamma = 1.0f;

    [SerializeField]
    [Range(1, 2)]
    private int setResolution = 1;

    public Texture2D ditherTex;
    public Texture2D rampTex;

    [SerializeField]
    private bool useScrolling = false;

    [SerializeField]
    private FilterMode filterMode;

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
        Shader shader = Shader.Find("Hidden/Dithering");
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
        float xOffset = 0.0f;
        float yOffset = 0.0f;

        if (useScrolling)
        {
            Vector3 currEulers = Camera.main.transform.eulerAngles;

            // The offset is yaw divided by field of view, times 2 and the resolution factor. At
            // setResolution 1, a yaw of 30 and a field of view of 60 give an offset of 1.
            xOffset = 2.0f * setResolution * currEulers.y / Camera.main.fieldOfView;
            yOffset = -1.0f * setResolution * Camera.main.aspect *
                                      currEulers.x / Camera.main.fieldOfView;
        }

        _mat.SetTexture("_NoiseTex", ditherTex);
        _mat.SetTexture("_ColorRampTex", rampTex);
        _mat.SetFloat("_XOffset", xOffset);
        _mat.SetFloat("_YOffset", yOffset);

        // The 0 to 5 slider is mapped to the range 0 to 5/6, so a value of 3 is sent as 0.5.
        Shader.SetGlobalFloat("_color", color / 6.0f);

        Shader.SetGlobalFloat("_gamma", gamma);

        // Both temporaries are released at the end of this method. At setResolution 2, a 1920 by
        // 1080 source gives 3840 by 2160 here and 960 by 540 for the second texture.
        RenderTexture rt = RenderTexture.GetTemporary(
                                      src.width * setResolution,
                                      src.height * setResolution);

        RenderTexture ptl = RenderTexture.GetTemporary(
                                      src.width / setResolution,
                                      src.height / setResolution);

        rt.filterMode = filterMode;
        ptl.filterMode = filterMode;

        Graphics.Blit(src, rt);
        Graphics.Blit(rt, ptl, _mat);
        Graphics.Blit(ptl, dst);

        RenderTexture.ReleaseTemporary(ptl);
        RenderTexture.ReleaseTemporary(rt);
    }
}
