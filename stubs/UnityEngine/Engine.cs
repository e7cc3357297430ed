// Stand-in for the Unity engine's player loop: scenes, lifecycle messages, coroutines, Invoke
// timers, deferred Destroy and fixed steps. Hosts (the example and the tests) drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double at; public float repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Timer> timers = new List<Timer>();
        static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        internal static bool building, inFixed;
        internal static double time, realtime, fixedAccum;
        static string pendingScene;

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>A fresh engine: no objects, time 0, Random seeded with seed, saved data kept in dataPath.</summary>
        public static void Reset(string dataPath, int seed)
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); coroutines.Clear(); timers.Clear(); doomed.Clear(); scenes.Clear();
            time = realtime = fixedAccum = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            pendingScene = null;
            QuitRequested = false;
            Random.Seed(seed);
            Input.axes.Clear();
            Physics.ignored.Clear();
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Loads a scene at once: unkept roots go, the builder makes the new objects, then Awake.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
                DestroyNow(go);
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (!go.destroyed && !go.isPrefab && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (!c.awoken) CallAwake(c);
        }

        /// <summary>Marks a hierarchy as a prefab: kept outside the scene, without messages.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            foreach (Transform t in go.transform.children) MakePrefab(t.gameObject);
        }

        /// <summary>The live objects of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            return objects.Where(g => !g.destroyed && !g.isPrefab);
        }

        /// <summary>An object by name (roots first), or a path whose first name is any object and the rest its children (by name or index).</summary>
        public static GameObject FindPath(string path, bool includeInactive)
        {
            string[] names = path.Split('/');
            foreach (GameObject go in Objects().OrderBy(g => g.transform.parent != null).ToList())
            {
                if (go.name != names[0]) continue;
                Transform t = go.transform;
                for (int i = 1; i < names.Length && t != null; i++)
                    t = t.children.FirstOrDefault(c => c.name == names[i])
                        ?? (int.TryParse(names[i], out int n) && n >= 0 && n < t.childCount ? t.children[n] : null);
                if (t != null && (includeInactive || t.gameObject.activeInHierarchy))
                    return t.gameObject;
            }
            return null;
        }

        internal static void InitFields(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        /// <summary>
        /// Sends only Awake. Unity follows Awake with OnEnable on an enabled behaviour, and no
        /// OnEnable is sent here.
        /// </summary>
        internal static void CallAwake(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void Awaken(GameObject go)
        {
            if (building || go.isPrefab || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (!c.awoken) CallAwake(c);
            foreach (Transform t in go.transform.children.ToList())
                Awaken(t.gameObject);
        }

        internal static Object Clone(GameObject src, Object original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c && !(c is Transform)) Remap(c, map);
            copy.transform.localPosition = position;
            if (!building) Awaken(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, active = src.active };
            map[src] = go;
            foreach (Component c in src.components.Where(c => !c.destroyed))
            {
                var copy = (Component)MemberwiseCopy(c);
                copy.awoken = copy.started = false;
                go.Attach(copy);
                map[c] = copy;
                copy.OnCopied();
            }
            Transform tr = go.transform;
            tr.children = new List<Transform>();
            tr.parentField = parent;
            if (parent != null) parent.children.Add(tr);
            foreach (Transform child in src.transform.children.ToList())
                CopyTree(child.gameObject, tr, map);
            return go;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static object MemberwiseCopy(object o) { return memberwise.Invoke(o, null); }

        /// <summary>References inside the copied hierarchy point to the copies; arrays and lists are copied.</summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o)
                        f.SetValue(c, map.TryGetValue(o, out Object m) ? m : o);
                    else if (v is Array a)
                    {
                        Array n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++)
                            if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object m2)) n.SetValue(m2, i);
                        f.SetValue(c, n);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        var n = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) n.Add(e is Object eo && map.TryGetValue(eo, out Object m3) ? m3 : e);
                        f.SetValue(c, n);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!ReferenceEquals(obj, null))
                doomed.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            // Unlike Unity, destroying sends no OnDisable or OnDestroy message to the components.
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // A destroyed component is only marked and detached. Its coroutines and Invoke
                // timers stay listed, whereas Unity stops the coroutines of a destroyed behaviour.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToList())
                DestroyNow(child.gameObject);
            go.destroyed = true;
            foreach (Component comp in go.components) comp.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
            coroutines.RemoveAll(r => r.owner.gameObject == go);
            timers.RemoveAll(r => r.owner.gameObject == go);
        }

        internal static void StopCoroutinesUnder(GameObject go)
        {
            coroutines.RemoveAll(r => r.owner.transform == go.transform || IsUnder(r.owner.transform, go.transform));
        }

        static bool IsUnder(Transform t, Transform root)
        {
            for (Transform p = t.parent; p != null; p = p.parent)
                if (p == root) return true;
            return false;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>A message: the method of that name, given the argument when it takes one. A throw is logged.</summary>
        internal static void Send(Component c, string name, object arg)
        {
            MethodInfo[] found = Methods(c.GetType(), name);
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == 1 && arg != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
                ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void Call(Component c, string name) { Send(c, name, null); }

        static IEnumerable<Behaviour> Running()
        {
            foreach (GameObject go in Objects().ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is Behaviour b && b.enabled && b.awoken && !b.destroyed && go.activeInHierarchy)
                            yield return b;
        }

        static void Broadcast(string name, object arg = null)
        {
            foreach (Behaviour b in Running())
                if (b.started) Send(b, name, arg);
        }

        static void RunStarts()
        {
            foreach (Behaviour b in Running())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            object y = co.routine.Current;
            co.frame = Time.frameCount;
            co.waitFixed = y is WaitForFixedUpdate;
            // Any other yielded value, such as a Coroutine, a nested IEnumerator or WaitUntil,
            // just resumes on the next frame. Unity instead waits for the inner coroutine to
            // finish or for the condition to hold.
            co.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0;
        }

        static void ResumeCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (!coroutines.Contains(co)) continue;
                bool due = fixedStep ? co.waitFixed : !co.waitFixed && co.frame < Time.frameCount && time >= co.resumeAt - 1e-9;
                if (due) Step(co);
            }
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
        {
            timers.Add(new Timer { owner = owner, method = method, at = time + delay, repeat = repeat });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.OrderBy(x => x.at).ToList())
            {
                if (!timers.Contains(t) || time < t.at - 1e-9) continue;
                if (t.repeat > 0) t.at += t.repeat;
                else timers.Remove(t);
                Call(t.owner, t.method);
            }
        }

        /// <summary>One frame of 1/60 s: fixed steps, Update, coroutines and timers, OnPostRender, then Destroy and loads.</summary>
        public static void Frame()
        {
            // Each frame adds exactly 1/60 s of real time and timeScale/60 s of game time, however
            // much work the frame does, whereas Unity's frame length varies.
            Time.frameCount++;
            realtime += 1.0 / 60;
            double dt = Time.timeScale / 60.0;
            time += dt;
            GL.lines.Clear();
            RunStarts();
            fixedAccum += dt;
            // Fixed steps per frame have no cap here, unlike Unity's maximum allowed timestep, so
            // a large timeScale runs every step it owes in one frame.
            while (fixedAccum >= Time.fixedDeltaTime - 1e-9)
            {
                fixedAccum -= Time.fixedDeltaTime;
                inFixed = true;
                Broadcast("FixedUpdate");
                Physics.Integrate();
                ResumeCoroutines(true);
                inFixed = false;
            }
            RunStarts();
            // No LateUpdate follows Update here, though Unity sends it every frame after Update
            // and the coroutines.
            Broadcast("Update");
            ResumeCoroutines(false);
            RunTimers();
            // OnPostRender goes to every running behaviour, whereas Unity sends it only to scripts
            // on a camera.
            Broadcast("OnPostRender");
            foreach (var d in doomed.Where(d => d.Value <= time + 1e-9).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        /// <summary>Runs frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !QuitRequested; i--)
                Frame();
        }
    }
}
