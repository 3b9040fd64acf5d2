// Stands for the Unity engine (not rebuilt here): objects, components, transforms and the
// cloning of Instantiate, with only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// In Unity a component's name is its GameObject's name, and setting it renames the object;
        /// here every object, component or not, has its own field.
        /// </summary>
        public string name;

        /// <summary>
        /// Clones the object with its children and components. A field of a clone that referred
        /// into the original points at the clone's own part; the clone wakes and joins the scene.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var pairs = new List<(Component from, GameObject to)>();
            GameObject copy = CloneTree(original, map, pairs);
            copy.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                var c = (Component)Activator.CreateInstance(from.GetType());
                c.gameObject = to;
                to.components.Add(c);
                map[from] = c;
            }
            foreach (var (from, to) in pairs)
            {
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private ones included, where Unity copies
                    // only serialized fields.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(from);
                        f.SetValue(map[from], v is UnityEvent e ? e.Clone(map) : v != null && map.TryGetValue(v, out object own) ? own : v);
                    }
                }
            }
            // Awake runs on each clone even when it is inactive; Unity, as for AddComponent, waits
            // until the object is first active.
            foreach (var (from, to) in pairs)
                SceneManager.Call(map[from], "Awake");
            return copy;
        }

        static GameObject CloneTree(GameObject from, Dictionary<object, object> map, List<(Component, GameObject)> pairs)
        {
            var go = new GameObject(from.name) { active = from.active };
            map[from] = go;
            map[from.transform] = go.transform;
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components.Skip(1))
                pairs.Add((c, go));
            foreach (Transform child in from.transform.children)
                CloneTree(child.gameObject, map, pairs).transform.SetParent(go.transform);
            return go;
        }

        /// <summary>
        /// Unity destroys at the end of the frame and calls OnDestroy; here the object only leaves
        /// the scene, at once.
        /// </summary>
        public static void Destroy(GameObject go)
        {
            go.transform.SetParent(null);
            SceneManager.roots.Remove(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        /// <summary>A new object stands at the scene's root, as in Unity.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            SceneManager.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            SceneManager.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Runs the routine to its end, waiting on each WWW it yields.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity resumes a coroutine once per frame and returns a Coroutine; here the caller
            // waits for the routine's end.
            while (routine.MoveNext())
                (routine.Current as WWW)?.Wait();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            else SceneManager.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else SceneManager.roots.Add(gameObject);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// The player loop. The host registers how each scene is built (as its scene file would) and
    /// runs the frames; Awake comes when a component is added, Start once before its first Update,
    /// and Update only for enabled behaviours of objects active in the hierarchy.
    /// </summary>
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<GameObject> roots = new List<GameObject>();

        public static void LoadScene(string sceneName)
        {
            // Unity loads a scene at the end of the frame; here old objects are dropped and new
            // ones built at once.
            roots.Clear();
            scenes[sceneName]();
        }

        /// <summary>Every object of the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(Tree);
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        static List<MonoBehaviour> Behaviours()
        {
            return All().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour b in list)
            {
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in list)
                if (b.started && Live(b)) Call(b, "Update");
        }

        public static void Quit()
        {
            Behaviours().ForEach(b => Call(b, "OnApplicationQuit"));
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
