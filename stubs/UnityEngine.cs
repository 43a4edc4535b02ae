// A plain stand-in for the Unity engine, not the engine itself: it holds only the members that the four
// scripts call, behaving as Unity's do, and what a host needs to build a scene and play it. Engine plays
// the part of Unity's player: it starts the scene, runs a simulated clock and reports collisions.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Destroys at once, removing the object, its children and their pending invokes before the
        /// call returns; Unity instead puts off the actual destruction until after the current
        /// Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        // Destroyed objects, and objects under an inactive parent, are not active in the hierarchy.
        public bool activeInHierarchy => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag: Unity also calls OnEnable or OnDisable on the object's scripts,
        /// which this stub never does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls nothing on the new component, whereas Unity runs Awake and OnEnable at once when
        /// the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // As in Unity, only objects active in the hierarchy are found.
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Animator : Behaviour
    {
        // The names of the triggers set, in order, for the host to read.
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, methodName, time);
        }
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }

        public Transform transform => gameObject.transform;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<(float time, int order, MonoBehaviour target, string method)> pending = new List<(float, int, MonoBehaviour, string)>();
        private static float clock;
        private static int scheduled;

        // The live objects of the scene, in the order they were made.
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            pending.Clear();
            clock = 0f;
        }

        public static void Start()
        {
            foreach (MonoBehaviour behaviour in objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()))
            {
                Call(behaviour, "Start");
            }
        }

        public static void Advance(float seconds)
        {
            float end = clock + seconds;
            while (pending.Any(p => p.time <= end))
            {
                var next = pending.Where(p => p.time <= end).OrderBy(p => p.time).ThenBy(p => p.order).First();
                pending.Remove(next);
                clock = next.time;
                Call(next.target, next.method);
            }
            clock = end;
        }

        public static void Collide(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy)
            {
                return;
            }
            List<MonoBehaviour> onA = a.components.OfType<MonoBehaviour>().ToList();
            List<MonoBehaviour> onB = b.components.OfType<MonoBehaviour>().ToList();
            onA.ForEach(behaviour => Call(behaviour, "OnCollisionEnter2D", new Collision2D(b)));
            onB.ForEach(behaviour => Call(behaviour, "OnCollisionEnter2D", new Collision2D(a)));
        }

        internal static void Schedule(MonoBehaviour target, string method, float time)
        {
            pending.Add((clock + time, scheduled++, target, method));
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.children.ToList().ForEach(child => Destroy(child.gameObject));
                go.transform.parent = null;
                objects.Remove(go);
                pending.RemoveAll(p => p.target.gameObject == go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                pending.RemoveAll(p => p.target == component);
            }
        }

        // Unity finds Start, OnCollisionEnter2D and invoked methods by name, public or private.
        private static void Call(MonoBehaviour behaviour, string method, params object[] args)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}
