// Stand-in for the engine's player loop: scene loading, script messages, coroutines, deferred
// destruction, the user's input and what the screen shows. The example drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public object wait;
            public float until;
            public int frame;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<Routine> routines = new List<Routine>();
        static List<Object> toDestroy = new List<Object>();
        static Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        internal static bool buildingAsset, deferAwake;
        internal static int pendingLevel = -1, frameCount;
        internal static KeyCode? keyDown;
        internal static bool mouseDown, mouseUp;
        internal static Vector3 mousePosition;
        internal static string guiClick;
        internal static List<string> guiLabels = new List<string>(), guiButtons = new List<string>();

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        /// <summary>Loads scene 0, as the player does at launch.</summary>
        public static void Boot() { Load(0, true); }

        /// <summary>Builds an asset (a prefab): its objects are in no scene and get no messages.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingAsset = true;
            try { return build(); }
            finally { buildingAsset = false; }
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += FrameStep) Frame();
        }

        static float FrameStep { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }

        public static void Frame()
        {
            frameCount++;
            // deltaTime is a fixed 1/targetFrameRate (1/60 when unset), and time grows by it each
            // frame. Unity measures real elapsed time instead.
            Time.deltaTime = FrameStep;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours())
                if (Ready(b) && !b.started) { b.started = true; Send(b, "Start"); }
            // Only Awake, Start, Update, OnGUI, OnDestroy, OnLevelWasLoaded, OnApplicationPause
            // and OnApplicationQuit are ever sent. Unity's LateUpdate, FixedUpdate, OnEnable and
            // OnDisable never run here.
            foreach (MonoBehaviour b in Behaviours())
                if (Ready(b) && b.started) Send(b, "Update");
            Resume(false);
            guiLabels.Clear();
            guiButtons.Clear();
            // OnGUI runs once per frame here, after the Update-time coroutine steps. Unity calls
            // it several times a frame, once per GUI event.
            foreach (MonoBehaviour b in Behaviours())
                if (Ready(b) && b.started) Send(b, "OnGUI");
            guiClick = null;
            Resume(true);
            foreach (Object o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            if (pendingLevel >= 0) Load(pendingLevel, false);
            keyDown = null;
            mouseDown = mouseUp = false;
        }

        public static void Pause(bool paused) { foreach (MonoBehaviour b in Behaviours()) if (Ready(b)) Send(b, "OnApplicationPause", paused); }
        public static void Quit() { foreach (MonoBehaviour b in Behaviours()) if (Ready(b)) Send(b, "OnApplicationQuit"); }

        public static void Key(KeyCode key) { keyDown = key; }

        /// <summary>A drag across a third of the screen, one frame down and one frame up.</summary>
        public static void Swipe(bool toLeft)
        {
            mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            mouseDown = true;
            Frame();
            mousePosition = mousePosition + new Vector3((toLeft ? -1 : 1) * Screen.width / 3f, 0, 0);
            mouseUp = true;
            Frame();
        }

        /// <summary>A visible button by its name, by a text on it or beside it; else an OnGUI button by its label.</summary>
        public static bool Click(string name)
        {
            // A CanvasGroup hides its subtree here only through alpha 0, and its interactable and
            // blocksRaycasts flags are not checked before onClick is invoked. In Unity's event
            // system, those flags stop the buttons under the group from taking clicks.
            List<Button> buttons = Visible().OfType<Button>().ToList();
            Button button = buttons.FirstOrDefault(b => b.name == name)
                ?? buttons.FirstOrDefault(b => HasText(b.gameObject, name))
                ?? buttons.FirstOrDefault(b => b.transform.parent != null && HasText(b.transform.parent.gameObject, name));
            if (button != null)
            {
                button.onClick.Invoke();
                return true;
            }
            if (!guiButtons.Contains(name)) return false;
            guiClick = name;
            return true;
        }

        public static bool Type(string field, string text)
        {
            InputField input = Visible().OfType<InputField>().FirstOrDefault(f => f.name == field);
            if (input != null) input.text = text;
            return input != null;
        }

        static bool HasText(GameObject g, string text) { return g.GetComponentsInChildren<Text>().Any(t => t.text == text); }

        /// <summary>The scene's name, then each visible text, input field and button, and the OnGUI labels and buttons.</summary>
        public static string Describe()
        {
            StringBuilder sb = new StringBuilder("[" + Application.loadedLevelName + "]\n");
            foreach (Component c in Visible())
            {
                if (c is Button) sb.Append("  button " + c.name + Colour(c.GetComponent<Image>()) + "\n");
                else if (c is Text) sb.Append("  text " + c.name + ": " + ((Text)c).text.Replace("\n", "\n    ") + "\n");
                else if (c is InputField) sb.Append("  input " + c.name + ": " + ((InputField)c).text + "\n");
            }
            foreach (string label in guiLabels) sb.Append("  gui label: " + label + "\n");
            foreach (string label in guiButtons) sb.Append("  gui button: " + label + "\n");
            return sb.ToString();
        }

        /// <summary>A button's image colour, when it is not white.</summary>
        static string Colour(Image image)
        {
            if (image == null || image.color.Equals(Color.white)) return string.Empty;
            Color c = image.color;
            return string.Format(CultureInfo.InvariantCulture, " (image colour {0} {1} {2})", c.r, c.g, c.b);
        }

        static IEnumerable<Component> Visible()
        {
            return roots.ToList().SelectMany(r => Tree(r, false, true)).SelectMany(g => g.components);
        }

        internal static IEnumerable<GameObject> Tree(GameObject g, bool includeInactive, bool shownOnly = false)
        {
            if (!includeInactive && !g.selfActive) yield break;
            CanvasGroup group = g.GetComponent<CanvasGroup>();
            if (shownOnly && group != null && group.alpha <= 0) yield break;
            yield return g;
            foreach (Transform child in g.transform.children.ToList())
                foreach (GameObject d in Tree(child.gameObject, includeInactive, shownOnly)) yield return d;
        }

        /// <summary>The active objects of the scene, the persistent ones included.</summary>
        internal static IEnumerable<GameObject> SceneObjects() { return roots.ToList().SelectMany(r => Tree(r, false)); }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            return SceneObjects().SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.dying);
        }

        static List<MonoBehaviour> Behaviours() { return FindAll(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList(); }

        static bool Ready(MonoBehaviour b) { return !b.destroyed && !b.dying && b.enabled && b.awoken && b.gameObject.activeInHierarchy; }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = Message(b.GetType(), message);
            if (method == null) return;
            try
            {
                IEnumerator steps = method.Invoke(b, method.GetParameters().Length == 0 ? null : args) as IEnumerator;
                if (steps != null) b.StartCoroutine(steps);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo Message(Type type, string message)
        {
            string key = type.FullName + "." + message;
            MethodInfo found;
            if (messages.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message);
            return messages[key] = found;
        }

        internal static void Added(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !deferAwake && !c.gameObject.asset && c.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (deferAwake || g.asset || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in Tree(g, false).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Send(b, "Awake");
        }

        static void Load(int index, bool first)
        {
            pendingLevel = -1;
            foreach (GameObject g in roots.ToList()) if (!g.persistent) Kill(g);
            Application.loadedLevel = index;
            deferAwake = true;
            try { scenes[index].Value(); }
            finally { deferAwake = false; }
            foreach (GameObject g in roots.ToList()) AwakeTree(g);
            if (!first) foreach (MonoBehaviour b in Behaviours()) if (Ready(b)) Send(b, "OnLevelWasLoaded", index);
        }

        internal static string SceneName(int index) { return scenes[index].Key; }

        internal static void Destroy(Object o, bool now)
        {
            if (o == null) return;
            if (now) { Kill(o); return; }
            GameObject g = o as GameObject;
            foreach (Object part in g == null ? new[] { o } : Tree(g, true).SelectMany(d => d.components.Cast<Object>().Append(d)))
                part.dying = true;
            toDestroy.Add(o);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            if (g != null)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.transform.SetParent(null);
                roots.Remove(g);
                g.destroyed = true;
                return;
            }
            Component component = (Component)o;
            MonoBehaviour b = component as MonoBehaviour;
            if (b != null && b.awoken) Send(b, "OnDestroy");
            if (!(component is Transform)) component.gameObject.components.Remove(component);
            component.destroyed = true;
            routines.RemoveAll(r => r.owner == component);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            AwakeTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.selfActive = source.selfActive;
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.position = source.transform.position;
            g.transform.localScale = source.transform.localScale;
            ((RectTransform)g.transform).rect = ((RectTransform)source.transform).rect;
            if (parent != null) g.transform.SetParent(parent);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones too, and Remap swaps only
                // Object references, Object arrays and UnityEvents. Other reference fields, such
                // as lists, stay shared with the original, unlike Unity's Instantiate, which gives
                // the copy its own serialized lists.
                Component k = (Component)c.Copy();
                k.gameObject = g;
                MonoBehaviour b = k as MonoBehaviour;
                if (b != null) b.awoken = b.started = false;
                g.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>References inside the copy, button listeners included, are pointed at the copy.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            Func<object, object> to = v => v is Object && map.ContainsKey((Object)v) ? map[(Object)v] : v;
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object[] array = v as Object[];
                    UnityEngine.Events.UnityEvent e = v as UnityEngine.Events.UnityEvent;
                    if (array != null)
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++) copy.SetValue(to(array[i]), i);
                        v = copy;
                    }
                    else if (e != null) v = e.Remapped(to);
                    else v = to(v);
                    f.SetValue(c, v);
                }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (owner.destroyed || owner.dying) return null;
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        internal static void StopRoutines(MonoBehaviour owner) { routines.RemoveAll(r => r.owner == owner); }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.steps.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            r.wait = r.steps.Current;
            r.frame = frameCount;
            WaitForSeconds w = r.wait as WaitForSeconds;
            // Any yielded value other than WaitForSeconds or WaitForEndOfFrame, such as a WWW or a
            // started Coroutine, waits just one frame here. Unity waits for the download or the
            // inner coroutine to finish.
            r.until = w != null ? Time.time + w.seconds : 0;
            return true;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed || r.owner.dying || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if ((r.wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && (r.frame == frameCount || Time.time < r.until)) continue;
                if (!Step(r)) routines.Remove(r);
            }
        }
    }
}
