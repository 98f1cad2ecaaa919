// Stand-in for the Unity player loop, driven by the host program: it registers the levels, opens
// the first one, feeds key presses and runs frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<int, Action> Levels = new Dictionary<int, Action>();
        public static bool Quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool loading;
        internal static int frames;
        internal static int? pendingLevel;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every object of the scene, in the order it was made.</summary>
        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

        /// <summary>Starts the player afresh on a level: no objects, no microphone, time 0.</summary>
        public static void Open(int level)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            destroying.Clear();
            coroutines.Clear();
            down.Clear();
            up.Clear();
            frames = 0;
            Quit = false;
            pendingLevel = null;
            // A fixed platform, whereas Unity reports the platform it actually runs on.
            Application.platform = RuntimePlatform.LinuxPlayer;
            Microphone.Plug(null);
            Build(level);
        }

        public static void KeyDown(KeyCode key) { down.Add(key); }
        public static void KeyUp(KeyCode key) { up.Add(key); }

        /// <summary>Sends a message to every running script, as the player does for OnApplicationPause.</summary>
        public static void Broadcast(string methodName, object value)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b)) Call(b, methodName, value);
        }

        public static void Frame()
        {
            WakeAll();
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && b.awoken && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            // FixedUpdate runs once a frame here, whereas Unity runs it as often as the fixed time
            // step needs, which can be zero or several times a frame.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Behaviours())
                    if (Live(b) && b.started) Call(b, step, null);
            foreach (KeyValuePair<MonoBehaviour, IEnumerator> co in coroutines.ToArray())
            {
                if (!Live(co.Key)) continue;
                bool more = false;
                // What a coroutine yields is ignored, and it steps once every frame, so a
                // WaitForSeconds does not hold it back as it does in Unity.
                try { more = co.Value.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); }
                if (!more) coroutines.Remove(co);
            }
            // OnGUI runs once a frame here, whereas Unity calls it for each GUI event, at least
            // once for layout and once for repaint.
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && b.started) Call(b, "OnGUI", null);
            foreach (GameObject g in destroying.ToArray())
            {
                g.transform.parent = null;
                Remove(g);
            }
            destroying.Clear();
            frames++;
            down.Clear();
            up.Clear();
            if (pendingLevel != null)
            {
                int level = pendingLevel.Value;
                pendingLevel = null;
                foreach (GameObject g in objects.ToArray())
                    if (g.transform.parent == null && !g.keep) Remove(g);
                if (Build(level))
                {
                    Debug.Log("Loaded level " + level);
                    Broadcast("OnLevelWasLoaded", level);
                }
            }
        }

        static bool Build(int level)
        {
            if (!Levels.TryGetValue(level, out Action build))
            {
                Debug.LogError("Level " + level + " does not exist");
                return false;
            }
            loading = true;
            try { build(); }
            finally { loading = false; }
            WakeAll();
            return true;
        }

        static void Remove(GameObject g)
        {
            foreach (Transform t in g.transform) Remove(t.gameObject);
            g.destroyed = true;
            objects.Remove(g);
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static bool Live(MonoBehaviour b) { return !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

        // Awake of the scripts that have not had it: a loaded scene's, or an object's made active.
        static void WakeAll()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (Live(b) && !b.awoken) Wake(b);
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake", null);
        }

        /// <summary>Calls a script's method by name, private ones too; false when it has none.</summary>
        internal static bool Call(MonoBehaviour b, string methodName, object value)
        {
            string key = b.GetType().FullName + "." + methodName;
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            ParameterInfo[] p = m.GetParameters();
            try { m.Invoke(b, p.Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }
    }
}
