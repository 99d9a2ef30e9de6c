// Stand-in for the Unity engine: objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) {
            return !(o is null) && !o.destroyed;
        }
        public static bool operator ==(Object a, Object b) {
            return a ? ReferenceEquals(a, b) : !b;
        }
        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject copy = Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        static GameObject Copy(GameObject original) {
            GameObject copy = new GameObject(original.name) { layer = original.layer };
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            // Components are copied with MemberwiseClone, so fields that point at other objects
            // still point at the original's. Unity instead redirects references inside the copied
            // hierarchy.
            foreach (Component c in original.components.Skip(1)) {
                copy.Add(c.Clone());
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject).transform.parent = copy.transform;
            }
            return copy;
        }
        /// <summary>
        /// Only whole GameObjects are queued here; a component passed in is ignored, whereas Unity
        /// removes it at the end of the frame.
        /// </summary>
        public static void Destroy(Object o) {
            if (o is GameObject g && g) {
                Host.doomed.Add(g);
            }
        }
        /// <summary>
        /// This only marks the object: it stays in Host.objects and in its parent's children, while
        /// Unity removes it at once.
        /// </summary>
        public static void DestroyImmediate(Object o) {
            o.destroyed = true;
        }
        public static Object[] FindObjectsOfType(Type type) {
            return Host.objects.SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            Add(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
        public T AddComponent<T>() where T : Component, new() {
            return (T)Add(new T());
        }
        internal Component Add(Component c) {
            c.gameObject = this;
            components.Add(c);
            Host.Send(c, "OnEnable");
            return c;
        }

        public static GameObject Find(string name) {
            return Host.objects.FirstOrDefault(g => g.name == name);
        }
    }

    public class Component : Object
    {
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
        internal Component Clone() {
            Component c = (Component)MemberwiseClone();
            c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) {
            Host.invokes.Add((this, methodName, Time.time + time));
        }
        public void CancelInvoke(string methodName) {
            Host.invokes.RemoveAll(i => i.script == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        private Vector3 world;
        private Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position {
            get { return world; }
            set {
                foreach (Transform child in children) {
                    child.position = child.position + (value - world);
                }
                world = value;
            }
        }
        public Vector3 eulerAngles => rotation.euler;

        public Transform parent {
            get { return up; }
            set {
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
            }
        }

        public Transform Find(string n) {
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }
    }
}
