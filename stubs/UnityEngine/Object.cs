// Stand-in for the Unity engine, not the engine: the objects of the scene and their components.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static GameObject Instantiate(GameObject original)
        {
            // Unity names a copy with a "(Clone)" suffix; this stub keeps the original name, which
            // the host and tests count objects by.
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>
        /// Here destruction takes effect at once, and only a GameObject leaves the scene. Unity
        /// delays destruction until after the current Update loop, and destroying a component
        /// removes just that component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            Engine.scene.Remove(obj as GameObject);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A prefab is made with inScene false: it stays out of the scene until instantiated.</summary>
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene) Engine.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.localRotation.Rotate(localPosition);
            set => localPosition = parent == null ? value : parent.localRotation.Rotate(value - parent.position, -1);
        }

        public Vector3 right => localRotation.Rotate(Vector3.right);
        public Vector3 up => localRotation.Rotate(Vector3.up);
    }
}
