// Stand-in for the Unity engine, not the engine itself: the object model that src/ calls. Written
// from its callers in src/ and the start; Runtime.cs runs it.
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.Gone, bGone = b is null || b.Gone;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        // Destroys a GameObject at the end of the frame, or after t seconds of scaled time.
        public static void Destroy(Object obj, float t = 0f) => Runtime.Destroy(obj as GameObject, t);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Runtime.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Unity calls Awake on a new script at once when its object is active; this stub only adds
        /// the component and leaves Awake to the next frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // This object and its active descendants, as in the engine.
        public T[] GetComponentsInChildren<T>() => Runtime.objects
            .Where(o => o.activeInHierarchy && o.transform.IsUnder(transform))
            .SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>
        /// Unity throws for a tag that is not defined; this stub just returns null when nothing
        /// matches.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Runtime.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Gone => gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        /// <summary>
        /// Unity's position also applies the parents' rotation and scale; this stub only adds the
        /// offsets.
        /// </summary>
        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }

        internal bool IsUnder(Transform root)
        {
            for (Transform t = this; t != null; t = t.parent)
                if (ReferenceEquals(t, root)) return true;
            return false;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Runtime.StartCoroutine(this, routine);
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SerializeField : System.Attribute { }
}
