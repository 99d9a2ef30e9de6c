// Stand-in for the Unity engine: the host's side, which runs the frame loop, and the engine's
// static services that the scripts read (time, input, screen, application, scenes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static int windowWidth = 1024, windowHeight = 768, displayWidth = 2560, displayHeight = 1080;
        public static bool quit;
        public static readonly List<string> sounds = new List<string>(), loaded = new List<string>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static string active, next;
        static HashSet<KeyCode> last = new HashSet<KeyCode>();
        static HashSet<(CircleCollider2D, CircleCollider2D)> pairs = new HashSet<(CircleCollider2D, CircleCollider2D)>();
        static float fixedTime;

        /// <summary>Takes an object and its children out of the scene, to serve as a template.</summary>
        public static GameObject Prefab(GameObject g) {
            objects.Remove(g);
            foreach (Transform child in g.transform.children) {
                Prefab(child.gameObject);
            }
            return g;
        }

        public static void Load(string name) {
            foreach (GameObject g in objects.ToList()) {
                Remove(g);
            }
            invokes.Clear();
            pairs.Clear();
            doomed.Clear();
            next = null;
            Camera.main = null;
            active = name;
            loaded.Add(name);
            scenes[name]();
        }

        public static void Frame() {
            down = new HashSet<KeyCode>(keys.Except(last));
            last = new HashSet<KeyCode>(keys);
            foreach (MonoBehaviour s in Scripts().Where(s => !s.started)) {
                s.started = true;
                Send(s, "Start");
            }

            // Unity measures frame time, but here deltaTime is exactly 1/targetFrameRate, or 1/30
            // if no rate is set. At 60 that is about 0.0167, so the 0.02 fixed step below runs on
            // some frames and not on others.
            Time.deltaTime = Application.targetFrameRate > 0 ? 1.0f / Application.targetFrameRate : 1.0f / 30;
            Time.time += Time.deltaTime;
            for (fixedTime += Time.deltaTime; fixedTime > Time.fixedDeltaTime - 0.0001f; fixedTime -= Time.fixedDeltaTime) {
                foreach (MonoBehaviour s in Scripts()) {
                    Send(s, "FixedUpdate");
                }
                foreach (Rigidbody2D rb in All<Rigidbody2D>()) {
                    rb.transform.position = rb.transform.position + new Vector3(rb.velocity.x, rb.velocity.y, 0) * Time.fixedDeltaTime;
                }
                Triggers();
            }

            foreach (MonoBehaviour s in Scripts()) {
                Send(s, "Update");
            }
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList()) {
                if (invokes.Remove(i) && i.script) {
                    Send(i.script, i.method);
                }
            }

            RenderTexture src = new RenderTexture(Screen.width, Screen.height), dst = new RenderTexture(Screen.width, Screen.height);
            foreach (Camera cam in All<Camera>().Where(c => c.enabled)) {
                foreach (MonoBehaviour s in cam.gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled)) {
                    Send(s, "OnRenderImage", src, dst);
                }
            }

            foreach (GameObject g in doomed) {
                Remove(g);
            }
            doomed.Clear();
            if (next != null) {
                Load(next);
            }
        }

        internal static List<T> All<T>() {
            return objects.SelectMany(g => g.components).OfType<T>().ToList();
        }

        static List<MonoBehaviour> Scripts() {
            return All<MonoBehaviour>().Where(s => s.enabled).ToList();
        }

        internal static void Send(object target, string message, params object[] args) {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        static void Remove(GameObject g) {
            if (!g) {
                return;
            }
            foreach (Transform child in g.transform.children) {
                Remove(child.gameObject);
            }
            foreach (Component c in g.components) {
                Send(c, "OnDisable");
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static bool Touch(CircleCollider2D c, Vector3 point, float radius) {
            Vector3 d = c.transform.position - point;
            return d.x * d.x + d.y * d.y <= (c.radius + radius) * (c.radius + radius);
        }

        /// <summary>
        /// Unlike Unity, trigger messages here need no Rigidbody2D or trigger flag. Any two enabled
        /// circles on different objects send OnTriggerEnter2D to each other's scripts when they
        /// start to overlap, and OnTriggerExit2D when they part.
        /// </summary>
        static void Triggers() {
            List<CircleCollider2D> cs = All<CircleCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(CircleCollider2D, CircleCollider2D)>();
            for (int i = 0; i < cs.Count; i++) {
                for (int j = i + 1; j < cs.Count; j++) {
                    if (cs[i].gameObject != cs[j].gameObject && Touch(cs[i], cs[j].transform.position, cs[j].radius)) {
                        now.Add((cs[i], cs[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Except(pairs).ToList()) {
                Tell(a, "OnTriggerEnter2D", b);
                Tell(b, "OnTriggerEnter2D", a);
            }
            foreach (var (a, b) in pairs.Except(now).ToList()) {
                Tell(a, "OnTriggerExit2D", b);
                Tell(b, "OnTriggerExit2D", a);
            }
            pairs = now;
        }

        static void Tell(Collider2D self, string message, Collider2D other) {
            foreach (MonoBehaviour s in self.gameObject.components.OfType<MonoBehaviour>().Where(s => s)) {
                Send(s, message, other);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only, whereas Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
        public static float unscaledTime => time;
    }

    public enum KeyCode { Space, Escape, Return, Tab, LeftArrow, RightArrow, UpArrow, DownArrow }

    public static class Input
    {
        static KeyCode[] Axis(string axisName) {
            // Unity reads configured axes and rejects unknown names; here every name but
            // Horizontal uses the down and up arrows, for axes and buttons alike.
            return axisName == "Horizontal" ? new[] { KeyCode.LeftArrow, KeyCode.RightArrow } : new[] { KeyCode.DownArrow, KeyCode.UpArrow };
        }
        public static float GetAxisRaw(string axisName) {
            return (GetKey(Axis(axisName)[1]) ? 1 : 0) - (GetKey(Axis(axisName)[0]) ? 1 : 0);
        }
        public static bool GetButton(string buttonName) {
            return Axis(buttonName).Any(GetKey);
        }
        public static bool GetButtonDown(string buttonName) {
            return Axis(buttonName).Any(GetKeyDown);
        }
        public static bool GetKey(KeyCode key) {
            return Host.keys.Contains(key);
        }
        public static bool GetKeyDown(KeyCode key) {
            return Host.down.Contains(key);
        }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; }
        public static int width => fullScreen ? Host.displayWidth : Host.windowWidth;
        public static int height => fullScreen ? Host.displayHeight : Host.windowHeight;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        public static void Quit() {
            Host.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) {
            Host.next = sceneName;
        }
        public static Scene GetActiveScene() {
            return new Scene { name = Host.active };
        }
    }
}
