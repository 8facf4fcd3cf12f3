// Stand-in for the Unity player loop: scenes, script messages, the frame loop, coroutines and end-of-frame destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingLoad;
        static AsyncOperation pendingOperation;
        static float fixedTimeOwed;

        public static string SceneName { get; private set; } = "";

        /// <summary>The UI button last selected.</summary>
        public static GameObject SelectedObject { get; internal set; }

        /// <summary>Exceptions that scripts threw; like Unity, the loop logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static IEnumerable<GameObject> AllObjects { get { return Objects.Where(g => !g.destroyed).ToList(); } }

        public static void Register(string sceneName, Action build) { scenes[sceneName] = build; }

        /// <summary>Unloads every root that is not kept, builds the scene, then wakes its scripts in the order they were made.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(root);
            SceneName = sceneName;
            building = true;
            try { scenes[sceneName](); }
            finally { building = false; }
            for (int i = 0; i < scripts.Count; i++)
                if (!scripts[i].awoken && !scripts[i].destroyed && scripts[i].gameObject.activeInHierarchy) Awaken(scripts[i]);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Frame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            for (int i = 0; i < scripts.Count; i++)
            {
                MonoBehaviour s = scripts[i];
                if (!s.started && s.awoken && Runs(s)) { s.started = true; Send(s, "Start"); }
            }

            fixedTimeOwed += seconds * Time.timeScale;
            // Every owed fixed step runs in this frame, with no upper limit; Unity limits a
            // frame's fixed steps through Time.maximumDeltaTime.
            while (fixedTimeOwed >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTimeOwed -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = seconds * Time.timeScale;

            Each("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy || !Step(c)) coroutines.Remove(c);
            }
            Each("LateUpdate");

            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                if (d.Key is GameObject g) DestroyNow(g); else DestroyNow((Component)d.Key);
            }
            scripts.RemoveAll(s => s.destroyed);

            if (pendingLoad != null)
            {
                string sceneName = pendingLoad;
                AsyncOperation operation = pendingOperation;
                pendingLoad = null;
                LoadScene(sceneName);
                operation.isDone = true;
            }
            Input.EndFrame();
        }

        /// <summary>Ends everything, kept objects and saved preferences too, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(root);
            Objects.Clear();
            scripts.Clear();
            destroys.Clear();
            coroutines.Clear();
            Errors.Clear();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Physics.Reset();
            Gizmos.Drawn.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            fixedTimeOwed = 0f;
            pendingLoad = null;
            SceneName = "";
            SelectedObject = null;
            Application.HasQuit = false;
        }

        static bool Runs(MonoBehaviour s) { return !s.destroyed && s.enabled && s.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (MonoBehaviour s in scripts.ToList())
                if (s.started && Runs(s)) Send(s, message);
        }

        static void Awaken(MonoBehaviour s)
        {
            s.awoken = true;
            Send(s, "Awake");
            if (Runs(s)) Send(s, "OnEnable");
        }

        internal static void Added(Component c)
        {
            MonoBehaviour s = c as MonoBehaviour;
            if (s == null) return;
            scripts.Add(s);
            if (!building && s.gameObject.activeInHierarchy) Awaken(s);
        }

        internal static void Activated(GameObject g)
        {
            if (building) return;
            foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!g.activeInHierarchy) return;
                if (!s.awoken) Awaken(s);
                else if (s.enabled) Send(s, "OnEnable");
            }
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (MonoBehaviour s in g.components.OfType<MonoBehaviour>().ToList())
                if (s.awoken && s.enabled) Send(s, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float due) { destroys.Add(new KeyValuePair<Object, float>(obj, due)); }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            List<GameObject> subtree = g.transform.Subtree().Select(t => t.gameObject).ToList();
            foreach (GameObject o in subtree.Where(o => o.activeInHierarchy).ToList()) Deactivated(o);
            foreach (GameObject o in subtree)
                foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour>().Where(s => s.awoken).ToList()) Send(s, "OnDestroy");
            foreach (GameObject o in subtree)
            {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            g.transform.SetParent(null, false);
            Objects.RemoveAll(o => o.destroyed);
        }

        static void DestroyNow(Component c)
        {
            if (c.destroyed) return;
            MonoBehaviour s = c as MonoBehaviour;
            if (s != null && s.awoken)
            {
                if (Runs(s)) Send(s, "OnDisable");
                Send(s, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        internal static AsyncOperation RequestLoad(string sceneName)
        {
            pendingLoad = sceneName;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Step(c)) coroutines.Add(c);
            return c;
        }

        /// <summary>
        /// Step ignores what the routine yields, so every yield, a WaitForSeconds included, resumes
        /// the routine at the next frame's step; Unity waits out such yield instructions.
        /// </summary>
        static bool Step(Coroutine c)
        {
            try { return c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner, "coroutine", e); return false; }
        }

        /// <summary>Calls a script's message method by name, public or private, if it has one.</summary>
        internal static void Send(Component target, string message, params object[] arguments)
        {
            MethodInfo method;
            (Type, string) key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                methods[key] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : arguments); }
            catch (TargetInvocationException e) { Report(target, message, e.InnerException); }
        }

        static void Report(Component target, string message, Exception e)
        {
            Errors.Add(e);
            Console.WriteLine("Exception in " + target.GetType().Name + "." + message + " on " + target.name + ": " + e.GetType().Name + ": " + e.Message);
        }
    }
}
