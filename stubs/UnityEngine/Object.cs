// Stand-in for the Unity engine: objects, game objects and components. A destroyed object compares
// equal to null; a game object's components hear Awake, OnEnable and OnDisable as it goes live or not.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int id = ++lastId;
        internal bool destroyed;

        public string name;
        public HideFlags hideFlags;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>The clone is a root, keeps the original's activeSelf, and wakes at once when active.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject go = Host.Clone(original);
            go.Refresh();
            return go;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject go = Host.Clone(original);
            go.transform.position = position;
            go.transform.rotation = rotation;
            go.Refresh();
            return go;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Host.pendingDestroy.Add(obj);
        }

        /// <summary>Components of active game objects only.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Components.OfType<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => Host.Components.OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>Whether its components have been told that it is active.</summary>
        internal bool live;

        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool wake)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
            if (wake)
                Refresh();
        }

        internal bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (live)
                c.Activate();
            return c;
        }

        /// <summary>Brings this object and its children in line with activeInHierarchy. Nothing goes
        /// live while a scene is being built.</summary>
        internal void Refresh()
        {
            bool now = activeInHierarchy && !Host.loading;
            if (now != live)
            {
                live = now;
                foreach (Component c in components.ToArray())
                {
                    if (now)
                        c.Activate();
                    else
                        c.Deactivate();
                }
            }
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Refresh();
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual bool on => true;
        internal bool running => on && gameObject.live;

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
            }
            if (on)
                Host.Send(this, "OnEnable");
        }

        internal void Deactivate()
        {
            if (on)
                Host.Send(this, "OnDisable");
            if (this is MonoBehaviour b)
                b.StopAllCoroutines();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (gameObject.live)
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal override bool on => enabled;
    }

    /// <summary>Disabling it leaves its coroutines running; deactivating its game object stops them.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
    }
}
