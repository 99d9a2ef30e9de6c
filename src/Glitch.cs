/*
 * Drives the Hidden/Glitch material from keyboard input in play mode. Update picks four strengths
 * depending on whether Return and the Horizontal axis are held. OnRenderImage then turns those
 * strengths into shader values each frame. The public properties wrap the serialized fields, but
 * Update overwrites them every frame.
 */
using UnityEngine;

public class Glitch : MonoBehaviour
{
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float _scanLineJitter;

    public float scanLineJitter
    {
        get { return _scanLineJitter; }
        set { _scanLineJitter = value; }
    }

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float _verticalJump;

    public float verticalJump
    {
        get { return _verticalJump; }
        set { _verticalJump = value; }
    }

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float _horizontalShake;

    public float horizontalShake
    {
        get { return _horizontalShake; }
        set { _horizontalShake = value; }
    }

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float _colorDrift;

    public float colorDrift
    {
        get { return _colorDrift; }
        set { _colorDrift = value; }
    }

    private Material _mat;
    /// <summary>
    /// This is an accumulated phase for the vertical jump. It advances only while _verticalJump is
    /// above zero and is never reset.
    /// </summary>
    private float _verticalJumpTime;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Return with Horizontal held gives scan-line jitter and colour drift. Return alone gives
        // vertical jump and horizontal shake.
        if (Input.GetKey(KeyCode.Return))
        {
            if (Input.GetButton("Horizontal"))
            {
                scanLineJitter = 0.25f;
                verticalJump = 0.0f;
                horizontalShake = 0.0f;
                colorDrift = 0.05f;
            }
            else
            {
                scanLineJitter = 0.0f;
                verticalJump = 0.025f;
                horizontalShake = 0.01f;
                colorDrift = 0.0f;
            }
        }
        // キーボードが押されていない場合、当然ズレも０
        else
        {
            scanLineJitter = 0.0f;
            verticalJump = 0.0f;
            horizontalShake = 0.0f;
            colorDrift = 0.0f;
        }

    }

    void OnEnable()
    {
        Shader shader = Shader.Find("Hidden/Glitch");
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
        _verticalJumpTime += Time.deltaTime * _verticalJump * 11.3f;

        // The threshold falls as jitter rises. A jitter of 0.25 gives 1 - 0.3 = 0.7, and a jitter
        // of about 0.83 or more clamps it to 0.
        float sl_thresh = Mathf.Clamp01(1.0f - _scanLineJitter * 1.2f);

        // Displacement grows with the cube of jitter. A jitter of 0.25 gives 0.002 + 0.015625 *
        // 0.05, about 0.00278.
        float sl_disp = 0.002f + Mathf.Pow(_scanLineJitter, 3) * 0.05f;
        _mat.SetVector("_ScanLineJitter", new Vector2(sl_disp, sl_thresh));

        _mat.SetVector("_VerticalJump", new Vector2(_verticalJump, _verticalJumpTime));
        _mat.SetFloat("_HorizontalShake", _horizontalShake * 0.2f);

        _mat.SetVector("_ColorDrift", new Vector2(colorDrift * 0.04f, Time.time * 606.11f));

        Graphics.Blit(src, dst, _mat);
    }
}
