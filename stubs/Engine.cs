// Stand-in for the game engine's object model: objects, components, scripts and their messages,
// the scene hierarchy and coroutines. Only what the game's scripts call, behaving as the engine
// does for them; EngineHost (EngineHost.cs) runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed, dying;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b) { return Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws InvalidCastException
        /// here. Unity's Instantiate also clones a component's object and returns the copied
        /// component.
        /// </summary>
        public static Object Instantiate(Object original) { return EngineHost.Clone((GameObject)original); }
        public static void Destroy(Object o) { EngineHost.Destroy(o, false); }
        public static void DestroyImmediate(Object o) { EngineHost.Destroy(o, true); }

        public static void DontDestroyOnLoad(Object o)
        {
            Transform t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.persistent = true;
        }

        public static Object FindObjectOfType(Type type) { return EngineHost.FindAll(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return EngineHost.FindAll(typeof(T)).Cast<T>().ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine); }
        public void StopAllCoroutines() { EngineHost.StopRoutines(this); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, persistent, asset;

        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            asset = EngineHost.buildingAsset;
            // Every object gets a RectTransform here, while a plain new GameObject in Unity gets a
            // Transform. CopyTree relies on this cast to RectTransform.
            transform = AddComponent<RectTransform>();
            if (!asset) EngineHost.roots.Add(this);
        }

        public bool activeSelf { get { return selfActive; } }
        public bool active { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only Awake is sent on activation, and setting enabled sends nothing either. Unity also
        /// sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            selfActive = value;
            if (value) EngineHost.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            EngineHost.Added(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return EngineHost.Tree(this, includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name);
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// worldPositionStays is ignored and position is left as it is, because position holds one
        /// value with no parent-relative part. In Unity, moving a parent carries its children.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else EngineHost.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.asset) EngineHost.roots.Add(gameObject);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Rect rect = new Rect(0, 0, 100, 100);
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }
}
