// Stand-in for Unity's player loop and scene loading: the host runs one frame at a time with Engine.Frame().
// Awake, Start, Update, OnGUI, OnTriggerEnter and OnBecameVisible/Invisible are called by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading, inFrame;
        internal static string pendingScene;
        static List<Action> later = new List<Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Runs the action at the start of the next frame.</summary>
        public static void Later(Action action) => later.Add(action);

        /// <summary>Destroys every object, kept ones too, and forgets what is pending.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent == null) Object.Destroy(o);
            later.Clear();
            touching.Clear();
            pendingScene = null;
            Time.timeScale = 1;
        }

        /// <summary>One frame: Start, Update, trigger contacts, visibility, OnGUI, then a pending scene load.
        /// Start also runs before the contacts, for what the updates created, as Unity runs it before any physics.</summary>
        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action a in due) a();
            StartNew();
            foreach (Behaviour b in Behaviours()) if (b.started && Live(b)) Call(b, "Update");
            StartNew();
            Contacts();
            Visibility();
            GUI.labels.Clear();
            foreach (Behaviour b in Behaviours()) if (Live(b)) Call(b, "OnGUI");
            inFrame = false;
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void Load(string scene)
        {
            pendingScene = null;
            foreach (GameObject o in objects.ToArray()) if (!o.kept && o.transform.parent == null) Object.Destroy(o);
            loading = true;
            try { SceneManagement.SceneManager.builders[scene](); }
            finally { loading = false; }
            foreach (GameObject o in objects.ToArray()) if (o.transform.parent == null) Wake(o);
        }

        /// <summary>Awake for each component that is now active in the hierarchy and has not woken yet.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour b && !b.awoken && !b.destroyed && go.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            foreach (Transform t in go.transform.children.ToArray()) Wake(t.gameObject);
        }

        static void StartNew()
        {
            foreach (Behaviour b in Behaviours()) if (!b.started && Live(b)) { b.started = true; Call(b, "Start"); }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static List<Behaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();

        internal static void Call(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void Contacts()
        {
            List<Collider> cols = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && Physics.Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b))) entered.Add((a, b));
                    }
                }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter", b);
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter", a);
            }
        }

        static void Visibility()
        {
            Camera cam = Camera.main;
            if (!cam) return;
            foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
            {
                bool seen = cam.Sees(r.transform.position);
                if (seen == r.visible) continue;
                r.visible = seen;
                r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's scene builders, by scene name.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Loads at the end of the current frame, or at once outside a frame.</summary>
        public static void LoadScene(string name)
        {
            Engine.pendingScene = name;
            if (!Engine.inFrame) Engine.Load(name);
        }
    }
}
