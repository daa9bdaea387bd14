// Stand-in for the Unity engine (UnityEngine): the engine loop the host drives (Engine), messages, scenes, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- host API (see notes/engine-api.md) ----
        public static string[] BuildScenes = new string[0];
        public static Action<string> SceneBuilder;
        public static readonly List<string> Records = new List<string>();
        public static void Record(string kind, string text) => Records.Add(kind + ": " + text);
        // Layer names for LayerMask.NameToLayer / GetMask (index = layer); the host may fill more.
        public static string[] LayerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static IEnumerable<GameObject> Objects => objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();

        // An asset-like object (a prefab): never active, not in Objects, not found, not hit; Instantiate copies it into the scene.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isAsset = true;
            return go;
        }

        public static void BeginBuild() => building = true;
        public static void EndBuild()
        {
            building = false;
            AwakeAll(components.ToList());
        }
        // Awake for every not yet awoken component on an active object (creation order), then OnEnable.
        static void AwakeAll(List<Component> list)
        {
            list = list.Where(c => !c.awoken && !c.destroyed && c.go.activeInHierarchy).ToList();
            foreach (var c in list)
                if (!c.awoken && !c.destroyed && c.go.activeInHierarchy) { c.awoken = true; Send(c, "Awake"); }
            // Every Awake in the list runs before any OnEnable here; Unity calls each script's
            // OnEnable right after that script's own Awake.
            foreach (var c in list) Refresh(c);
        }

        public static void OpenScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent is null && !go.keepOnLoad) DestroyGameObject(go);
            Prune();
            Physics.pairs.Clear();
            activeScene = name;
            sceneLoadTime = time;
            Record("scene", name);
            BeginBuild();
            try { SceneBuilder?.Invoke(name); }
            finally { EndBuild(); }
            SceneManagement.SceneManager.Loaded();
        }

        public static void Step(float dt = 1f / 30f)
        {
            inStep = true;
            Time.unscaled = dt;
            Time.scaled = dt * Time.timeScale;
            time += Time.scaled;
            unscaledTime += dt;
            Time.frameCount++;
            Input.BeginFrame();
            RunStarts(false);
            fixedAccum = Math.Min(fixedAccum + Time.scaled, 0.3333);
            Time.inFixed = true;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                fixedAccum -= Time.fixedDeltaTime;
                ForEachScript("FixedUpdate", false);
            }
            Time.inFixed = false;
            Physics.UpdateTriggers();
            RunStarts(false);
            ForEachScript("Update", false);
            foreach (var c in components.ToArray())
                if (c.isOn && !(c is MonoBehaviour) && !c.destroyed) c.Tick(Time.scaled);
            ForEachScript("LateUpdate", false);
            // Coroutines resume only after LateUpdate here, while Unity resumes coroutines waiting
            // on null or WaitForSeconds after Update and before LateUpdate, so LateUpdate sees
            // their changes one frame later than in Unity.
            foreach (var co in coroutines.ToArray())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.go.activeInHierarchy)) co.done = true;
                if (!co.done && co.Ready) Advance(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (var inv in invokes.OrderBy(i => i.due).ToArray())
            {
                if (inv.cancelled || inv.due > time) continue;
                if (inv.owner.destroyed) { inv.cancelled = true; continue; }
                if (inv.rate > 0) inv.due += inv.rate; else inv.cancelled = true;
                Call(inv.owner, inv.name, null, false);
            }
            invokes.RemoveAll(i => i.cancelled);
            while (destroys.Any(d => d.due <= time))
            {
                var due = destroys.Where(d => d.due <= time).ToList();
                destroys.RemoveAll(d => d.due <= time);
                foreach (var d in due) DestroyNow(d.obj);
            }
            Prune();
            inStep = false;
            if (pendingScene != null)
            {
                var (name, op) = (pendingScene, pendingOp);
                if (op == null || op.allowSceneActivation)
                {
                    pendingScene = null; pendingOp = null;
                    OpenScene(name);
                    if (op != null) { op.isDone = true; op.progress = 1; }
                }
            }
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt) Step(dt);
        }

        public static void EditStep()
        {
            Application.isPlaying = false;
            RunStarts(true);
            ForEachScript("Update", true);
            Application.isPlaying = true;
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent is null) DestroyGameObject(go);
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); Physics.pairs.Clear();
            building = inStep = false;
            pendingScene = null; pendingOp = null;
            time = unscaledTime = sceneLoadTime = fixedAccum = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Time.scaled = Time.unscaled = 0; Time.frameCount = 0;
            activeScene = "";
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Cursor.lockState = CursorLockMode.None;
            AudioListener.volume = 1;
            Application.targetFrameRate = -1;
            RenderSettings.skybox = null;
            Random.InitState(Random.Seed);
            Application.isPlaying = true;
            Records.Clear();
        }

        // ---- engine internals ----
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static bool building, inStep;
        internal static double time, unscaledTime, sceneLoadTime, fixedAccum;
        internal static string activeScene = "";
        static string pendingScene;
        static AsyncOperation pendingOp;

        internal static void Register(GameObject go) => objects.Add(go);

        internal static void LoadScene(string name, AsyncOperation op = null)
        {
            if (name == null) { Record("error", "Scene couldn't be loaded because it has not been added to the build settings."); return; }
            pendingScene = name;
            pendingOp = op;
        }
        internal static string SceneName(int index) => index >= 0 && index < BuildScenes.Length ? BuildScenes[index] : null;

        static void Prune()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void RunStarts(bool editMode)
        {
            foreach (var c in components.ToArray())
                if (c.isOn && !c.started && !c.destroyed && (!editMode || IsEditMode(c))) { c.started = true; Send(c, "Start"); }
        }
        static void ForEachScript(string message, bool editMode)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour && c.isOn && c.started && !c.destroyed && (!editMode || IsEditMode(c))) Send(c, message);
        }
        static bool IsEditMode(Component c) => c.GetType().IsDefined(typeof(ExecuteInEditMode), true);

        // Brings a component's Awake / OnEnable / OnDisable up to date with its object's activity and its enabled flag.
        internal static void Refresh(Component c)
        {
            if (c.destroyed || building && !c.awoken) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
            bool on = active && c.IsEnabled && c.awoken;
            if (on == c.isOn) return;
            c.isOn = on;
            Send(c, on ? "OnEnable" : "OnDisable");
        }
        internal static void RefreshTree(Transform t)
        {
            foreach (var go in t.gameObject.Tree(true).ToArray())
                foreach (var c in go.components.ToArray()) Refresh(c);
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            return methods[(type, name, argc)] = m;
        }

        internal static void Send(Component c, string name) => c.Message(name, null, false);

        // Calls a script message by name (any access, most derived declaration); a thrown exception is logged, as Unity does.
        internal static bool Call(MonoBehaviour mb, string name, object[] args, bool allowFewer)
        {
            var m = FindMethod(mb.GetType(), name, args?.Length ?? 0);
            if (m == null && allowFewer && args != null) { m = FindMethod(mb.GetType(), name, 0); args = null; }
            if (m == null) return false;
            try
            {
                var result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // including Update, FixedUpdate and LateUpdate; Unity reports an error for those
                // three instead of running them as coroutines.
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Error(e); }
            return true;
        }

        public static void Error(Exception e)
        {
            var frame = new StackTrace(e).GetFrame(0)?.GetMethod();
            Record("error", e.GetType().Name + ": " + e.Message + (frame == null ? "" : " (at " + frame.DeclaringType?.Name + "." + frame.Name + ")"));
        }

        // ---- coroutines ----
        internal static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            co.wait = null;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Error(e); co.done = true; break; }
                if (co.done) break;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                if (y is WaitForSeconds w) co.until = time + w.seconds;
                if (y is WaitForSecondsRealtime r) co.until = unscaledTime + r.seconds;
                break;
            }
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            // Outside Step, a zero delay destroys the object immediately, so it is gone before the
            // caller's next line runs; Unity always defers destruction until after the current
            // Update loop.
            if (t <= 0 && !inStep) DestroyNow(o);
            else destroys.Add((o, time + Math.Max(t, 0)));
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go) DestroyGameObject(go);
            else if (o is Transform) Record("error", "Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c) { End(c); c.go.components.Remove(c); }
            else o.destroyed = true;
            if (!inStep) Prune();
        }
        static void DestroyGameObject(GameObject go)
        {
            var tree = go.Tree(true).ToList();
            foreach (var g in tree)
                foreach (var c in g.components.ToArray()) End(c);
            foreach (var g in tree) g.destroyed = true;
            go.transform.Unlink();
        }
        static void End(Component c)
        {
            if (c.destroyed) return;
            if (c.isOn) { c.isOn = false; Send(c, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            foreach (var i in invokes) if (ReferenceEquals(i.owner, c)) i.cancelled = true;
            foreach (var co in coroutines) if (ReferenceEquals(co.owner, c)) co.done = true;
        }

        // ---- Instantiate: copies the object tree and the components' serialized fields, remapping references into the copy ----
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcGo = original as GameObject ?? (original as Component)?.go;
            if (srcGo is null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            bool wasBuilding = building;
            building = true;
            var root = CopyTree(srcGo, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map);
                    if (c is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            root.name = srcGo.name + "(Clone)";
            var t = root.transform;
            if (parent is not null) t.SetParent(parent, position.HasValue);
            if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
            building = wasBuilding;
            if (!building) AwakeAll(map.Values.OfType<Component>().ToList());
            return (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
                if (!(c is Transform))
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, map).transform.Link(go.transform);
            return go;
        }
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (engineBases.Contains(t)) continue;
                bool engine = IsEngineType(t);
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (engine || Serialized(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, engine));
            }
        }
        static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        // Unity's serialization rules for script fields: public or [SerializeField], not [NonSerialized], of a serializable type.
        static bool Serialized(FieldInfo f) =>
            !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && SerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
            if (t.IsValueType) return IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t);
        }
        static object CopyValue(object v, Dictionary<object, object> map, bool engine)
        {
            switch (v)
            {
                // A null field stays null in the copy; Unity's serializer gives a null array, list
                // or serializable-class field of a script an empty instance on Instantiate.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: case Delegate _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, engine), i);
                    return arr;
            }
            var type = v.GetType();
            if (type.IsPrimitive || type.IsEnum) return v;
            if (type.IsGenericType && (v is IList || v is IDictionary || type.GetGenericTypeDefinition() == typeof(HashSet<>)))
            {
                var copy = Activator.CreateInstance(type);
                if (v is IDictionary d) foreach (DictionaryEntry e in d) ((IDictionary)copy)[CopyValue(e.Key, map, engine)] = CopyValue(e.Value, map, engine);
                else if (v is IList l) foreach (var e in l) ((IList)copy).Add(CopyValue(e, map, engine));
                else type.GetMethod("UnionWith").Invoke(copy, new[] { v });
                return copy;
            }
            if (type.IsValueType || !(engine || type.IsDefined(typeof(SerializableAttribute), false))) return v;
            var obj = Activator.CreateInstance(type, true);
            CopyFields(v, obj, map);
            return obj;
        }
    }

    internal class InvokeEntry
    {
        public MonoBehaviour owner;
        public string name;
        public double due;
        public float rate;
        public bool cancelled;
    }
}
