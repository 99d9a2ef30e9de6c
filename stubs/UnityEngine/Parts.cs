// Stand-in for the Unity engine: cameras, sprites, physics and sound, kept as plain values. The
// renderer is not rebuilt (Blit draws nothing) and no sound is made: each clip played is listed in
// Host.sounds. There is no gravity and no solid collision, only circle overlaps.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum DepthTextureMode { None, Depth, DepthNormals }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Camera : Behaviour
    {
        /// <summary>
        /// A plain static set by whoever makes the camera, whereas Unity looks up the enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get; set; }

        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public float fieldOfView = 60;
        public DepthTextureMode depthTextureMode;

        public float aspect => Screen.width * rect.width / (Screen.height * rect.height);
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, whereas Unity gives null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static void SetGlobalFloat(string name, float value) { }
    }

    public class Material : Object
    {
        public readonly Shader shader;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader) {
            this.shader = shader;
        }

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetInt(string name, int value) => values[name] = value;
        public void SetVector(string name, Vector2 value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class RenderTexture : Texture
    {
        public int width, height;
        public FilterMode filterMode;

        public RenderTexture(int width, int height) {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture GetTemporary(int width, int height) => new RenderTexture(width, height);
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat = null) { }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector3 point, float radius, LayerMask layerMask) {
            return Host.All<CircleCollider2D>().FirstOrDefault(c => c.enabled && (layerMask.value & 1 << c.gameObject.layer) != 0 && Host.Touch(c, point, radius));
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        private float level = 1;

        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public float volume {
            get { return level; }
            set { level = Mathf.Clamp01(value); }
        }

        public void Play() {
            isPlaying = true;
            Host.sounds.Add(clip.name);
        }
        public void Stop() {
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip oneShot) {
            Host.sounds.Add(oneShot.name);
        }
    }
}
