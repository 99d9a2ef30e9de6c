/*
 * Overlays scan lines, in the editor as well, by copying the camera image through the
 * Hidden/Scanlines material. The material gets a scanline texture, a strength from 0 to 1 and a
 * size from 1 to 10.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Scanlines : MonoBehaviour
{
    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float strength = 0.2f;

    [SerializeField]
    [Range(1, 10)]
    private int size = 4;

    public Texture2D scanlineTex;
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
        Shader shader = Shader.Find("Hidden/Scanlines");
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
        _mat.SetTexture("_ScanlineTex", scanlineTex);
        _mat.SetFloat("_Strength", strength);
        // Size is sent as an integer. All three values are set every frame, so inspector changes
        // appear immediately.
        _mat.SetInt("_Size", size);

        Graphics.Blit(src, dst, _mat);
    }
}
