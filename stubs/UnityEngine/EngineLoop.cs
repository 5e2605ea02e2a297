// Stands in for Unity's player loop: the scene, the lifecycle calls, coroutines, Invoke, destruction and level loads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static string ProjectRoot { get; private set; }
        public static string DataFolder { get; private set; }
        public static float FrameStep = 0.02f;
        // Set by Application.Quit: the host stops stepping.
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> pendingDestroys = new List<(Object, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static int detached;   // > 0 while views or clones are being built outside the scene
        static string pendingLevel;
        static AsyncOperation pendingOp;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        sealed class Life
        {
            /// <summary>
            /// No FixedUpdate is looked up, so, unlike Unity, a component's FixedUpdate never runs.
            /// </summary>
            public MethodInfo Awake, Start, Update, LateUpdate, OnEnable, OnDisable, OnDestroy, OnLevelWasLoaded;
        }
        static readonly Dictionary<Type, Life> lives = new Dictionary<Type, Life>();
        static Life LifeOf(MonoBehaviour mb)
        {
            Type t = mb.GetType();
            if (!lives.TryGetValue(t, out Life l))
                lives[t] = l = new Life
                {
                    Awake = Messages.Find(t, "Awake"), Start = Messages.Find(t, "Start"), Update = Messages.Find(t, "Update"),
                    LateUpdate = Messages.Find(t, "LateUpdate"), OnEnable = Messages.Find(t, "OnEnable"),
                    OnDisable = Messages.Find(t, "OnDisable"), OnDestroy = Messages.Find(t, "OnDestroy"),
                    OnLevelWasLoaded = Messages.Find(t, "OnLevelWasLoaded"),
                };
            return l;
        }
        static object Call(MonoBehaviour mb, MethodInfo m, object arg = null) => m == null ? null : Messages.Invoke(mb, m, arg);

        public static void Init(string projectRoot, string dataFolder)
        {
            foreach (GameObject root in roots.ToArray()) DestroyNow(root);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            pendingLevel = null; pendingOp = null;
            PlayerPrefs.Flush();
            ProjectRoot = Path.GetFullPath(projectRoot);
            DataFolder = Path.GetFullPath(dataFolder);
            Directory.CreateDirectory(DataFolder);
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Resources.Reset();
            ViewLoader.Reset();
            PlayerPrefs.Load();
            QuitRequested = false;
        }

        public static void LoadScene(string name) => DoLoad(name);

        // beforeFrame, when given, runs before each frame (the host's `wait` keeps frames to real time with it).
        public static void Run(float seconds, Action beforeFrame = null)
        {
            float end = Time.realtimeSinceStartup + seconds - FrameStep * 0.5f;
            while (Time.realtimeSinceStartup < end)
            {
                beforeFrame?.Invoke();
                Step();
            }
        }

        public static IEnumerable<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Collect(root, list);
            return list;
        }
        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.isDead) return;
            list.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, list);
        }

        public static void Step()
        {
            Time.Advance(FrameStep);
            Input.BeginFrame();
            var mbs = new List<MonoBehaviour>();
            var anims = new List<Animation>();
            foreach (GameObject go in SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.comps)
                {
                    if (c is MonoBehaviour mb && mb.enabledFlag && mb.awoken) mbs.Add(mb);
                    else if (c is Animation a && a.enabled) anims.Add(a);
                }
            }
            foreach (MonoBehaviour mb in mbs)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    if (Call(mb, LifeOf(mb).Start) is System.Collections.IEnumerator e) mb.StartCoroutine(e);
                }
            foreach (MonoBehaviour mb in mbs) if (mb.started && Runs(mb)) Call(mb, LifeOf(mb).Update);
            RunInvokes();
            RunCoroutines();
            // Advance only moves each state's time; unlike Unity, no transform is posed by the
            // clips.
            foreach (Animation a in anims) if (!a.isDead) a.Advance(Time.deltaTime);
            foreach (MonoBehaviour mb in mbs) if (mb.started && Runs(mb)) Call(mb, LifeOf(mb).LateUpdate);
            var dueNow = pendingDestroys.Where(p => p.due <= Time.time + Time.Slack).ToList();
            pendingDestroys.RemoveAll(p => p.due <= Time.time + Time.Slack);
            foreach (var (obj, _) in dueNow) DestroyNow(obj);
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                AsyncOperation op = pendingOp;
                pendingLevel = null; pendingOp = null;
                DoLoad(level);
                // A LoadLevelAsync request completes within the one Step that loads it, where
                // Unity spreads the load over frames.
                if (op != null) op.isDone = true;
            }
            PlayerPrefs.Flush();
        }

        static bool Runs(MonoBehaviour mb) => !mb.isDead && mb.enabledFlag && mb.go.inScene && mb.go.activeInHierarchy;

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > Time.time + Time.Slack) continue;
                if (inv.owner.isDead) { invokes.Remove(inv); continue; }
                invokes.Remove(inv);
                if (!Messages.Call(inv.owner, inv.method))
                    Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.isDead || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (c.Ready()) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // A GameObject made while nothing is being built outside the scene joins the scene as a root.
        internal static void Created(GameObject go)
        {
            if (detached > 0) return;
            go.inScene = true;
            roots.Add(go);
        }

        // Puts trees built outside the scene (views, clones) into it, then wakes the active ones.
        internal static void Enter(IList<GameObject> newRoots)
        {
            foreach (GameObject root in newRoots)
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) t.gameObject.inScene = true;
                if (root.transform.parentT == null && !roots.Any(r => ReferenceEquals(r, root))) roots.Add(root);
            }
            foreach (GameObject root in newRoots) ActivateTree(root);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && c.go.inScene && c.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken && mb.go.activeInHierarchy) { mb.awoken = true; Call(mb, LifeOf(mb).Awake); }
            if (mb.awoken && !mb.isDead && mb.enabledFlag && !mb.onEnabledCalled && mb.go.activeInHierarchy)
            {
                mb.onEnabledCalled = true;
                Call(mb, LifeOf(mb).OnEnable);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabledCalled) return;
            mb.onEnabledCalled = false;
            Call(mb, LifeOf(mb).OnDisable);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!go.inScene || go.isDead || go.activeInHierarchy == was) return;
            if (was) DeactivateTree(go); else ActivateTree(go);
        }

        static void ActivateTree(GameObject go)
        {
            if (go.isDead || !go.activeInHierarchy) return;
            foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour mb && !mb.isDead) Wake(mb);
            foreach (Transform t in go.transform.children.ToArray()) ActivateTree(t.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.comps.ToArray())
                if (c is MonoBehaviour mb && !mb.isDead)
                {
                    Disable(mb);
                    foreach (Coroutine co in coroutines) if (co.owner == mb) co.done = true;
                }
            foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeFlag) DeactivateTree(t.gameObject);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.isDead || mb.go == null || !mb.go.inScene) return;
            if (mb.enabledFlag) Wake(mb); else Disable(mb);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.isDead) return;
            if (obj is GameObject go)
            {
                var all = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                var mbs = all.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour mb in mbs) Disable(mb);
                foreach (MonoBehaviour mb in mbs) if (mb.awoken) { mb.awoken = false; Call(mb, LifeOf(mb).OnDestroy); }
                if (go.isDead) return;
                if (go.transform.parentT != null) RemoveRef(go.transform.parentT.children, go.transform); else RemoveRef(roots, go);
                foreach (GameObject g in all) { g.isDead = true; foreach (Component c in g.comps) c.isDead = true; }
                Forget(mbs);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken) { mb.awoken = false; Call(mb, LifeOf(mb).OnDestroy); }
                    Forget(new[] { mb });
                }
                RemoveRef(c.go.comps, c);
                c.isDead = true;
            }
            else obj.isDead = true;
        }

        static void Forget(IList<MonoBehaviour> mbs)
        {
            var set = new HashSet<MonoBehaviour>(mbs, ReferenceEqualityComparer.Instance);
            foreach (Coroutine co in coroutines) if (set.Contains(co.owner)) co.done = true;
            invokes.RemoveAll(i => set.Contains(i.owner));
        }

        // Unity's == makes destroyed objects equal to each other, so lists are searched by reference.
        internal static void RemoveRef<T>(List<T> list, T item)
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            pendingLevel = name;
            pendingOp = op;
        }

        // Destroys every object not marked DontDestroyOnLoad or HideFlags.DontSave, then loads Scenes/<name>.view.
        static void DoLoad(string name)
        {
            string file = Path.Combine(ProjectRoot, "Scenes", name + ".view");
            if (!File.Exists(file))
            {
                Debug.LogError($"Level '{name}' couldn't be loaded because it is not in Scenes/ ({file}).");
                return;
            }
            foreach (GameObject root in roots.ToArray()) if (!root.dontDestroy && root.hideFlags != HideFlags.DontSave) DestroyNow(root);
            Application.loadedLevel = name;
            Time.levelLoadTime = Time.time;
            Enter(ViewLoader.Load(file, null));
            foreach (GameObject go in SceneObjects())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.comps.OfType<MonoBehaviour>().ToArray())
                        if (!mb.isDead && mb.enabledFlag) Call(mb, LifeOf(mb).OnLevelWasLoaded, 0);
        }
    }
}
