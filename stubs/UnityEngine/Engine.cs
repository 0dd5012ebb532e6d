// Stand-in for the Unity player loop (not part of Unity's API): the frame loop with Unity's
// messages, coroutines, animators' clip events, deferred destroys, scene loads from the table <ResourcesPath>/views.txt,
// placeholder filling and Instantiate. Also UnityEngine.Time, which reads the loop's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Host API of the engine stand-in: a start program or a test runs frames with it.
    /// Table lines (views.txt): "scene Scene Root Comp[,Comp...] [setting ...]" and
    /// "view prefab/path Comp[,Comp...] [setting ...]", each followed by indented lines
    /// "path/under/root [Comp,...] [setting ...]" (see Set and README); "anim State time:Method ..." (a clip's events).
    /// </summary>
    public static class Engine
    {
        const int MaxDepth = 4, ArrayFill = 9;
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly List<Animator> animating = new List<Animator>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fillFields = new Dictionary<Type, FieldInfo[]>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static Dictionary<string, List<Row>> scenes;
        static Dictionary<string, Row> views;
        static Dictionary<string, KeyValuePair<float, string>[]> clips;
        static string resourcesPath;
        internal static double now;
        internal static float delta;
        internal static int frames;
        static int tick;
        static bool inFrame;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Folder that Resources.Load reads and that holds views.txt.</summary>
        public static string ResourcesPath
        {
            get { return resourcesPath ?? (resourcesPath = DefaultResourcesPath()); }
            set { resourcesPath = value; scenes = null; views = null; assets.Clear(); }
        }

        /// <summary>
        /// Set by a host that runs a server in the same process: while it returns true (a request is
        /// not answered yet), the next frame waits for it, up to two seconds, as a device would get
        /// the reply between two frames.
        /// </summary>
        public static Func<bool> Busy;

        /// <summary>One frame: pending Starts, FixedUpdate, Update, coroutines, animators, LateUpdate, end-of-frame coroutines, destroys, scene loads.</summary>
        public static void Frame(float deltaSeconds = 1f / 30)
        {
            if (Busy != null)
            {
                System.Diagnostics.Stopwatch waited = System.Diagnostics.Stopwatch.StartNew();
                while (Busy() && waited.ElapsedMilliseconds < 2000) Thread.Sleep(1);
            }
            frames++;
            inFrame = true;
            delta = deltaSeconds;
            now += deltaSeconds;
            for (int pass = 0; pass < 10 && RunStarts(); pass++) { }
            Message("FixedUpdate");
            Message("Update");
            RunCoroutines(false);
            foreach (Animator a in animating.ToArray()) if (!a.EngStep(deltaSeconds)) animating.Remove(a);
            Message("LateUpdate");
            RunCoroutines(true);
            List<KeyValuePair<Object, double>> due = destroys.FindAll(d => d.Value <= now + 1e-6);
            destroys.RemoveAll(d => d.Value <= now + 1e-6);
            foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
            KeyValuePair<string, AsyncOperation>[] pending = loads.ToArray();
            loads.Clear();
            foreach (KeyValuePair<string, AsyncOperation> l in pending) { LoadScene(l.Key); l.Value.engDone = true; }
            objects.RemoveAll(o => o.engDestroyed);
            behaviours.RemoveAll(b => b.engDestroyed);
            inFrame = false;
        }

        /// <summary>
        /// Runs frames for this much game time. Each frame is followed by a 1 ms sleep, so that
        /// replies of sockets and downloads can arrive while game time runs ahead of the clock.
        /// </summary>
        public static void Run(float seconds, float delta = 1f / 30)
        {
            double end = now + seconds;
            while (now < end - 1e-6) { Frame(delta); Thread.Sleep(1); }
        }

        /// <summary>Runs 1/30 s frames (as Run) until done() is true (returns true) or maxSeconds of game time have passed (returns false).</summary>
        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            double end = now + maxSeconds;
            while (!done())
            {
                if (now >= end - 1e-6) return false;
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        /// <summary>Destroys every object, clears the scene, time, coroutines and caches, and reloads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.engDestroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroys.Clear();
            loads.Clear();
            animating.Clear();
            assets.Clear();
            empty.Clear();
            scenes = null;
            views = null;
            now = 0;
            delta = 0;
            frames = 0;
            tick = 0;
            inFrame = false;
            QuitRequested = false;
            Input.EngReset();
            Screen.width = 1280;
            Screen.height = 720;
            PlayerPrefs.EngReload();
        }

        /// <summary>Destroys the scene's roots (except DontDestroyOnLoad ones) and creates the named scene's roots from the table.</summary>
        public static void LoadScene(string name)
        {
            ReadTable();
            List<Row> rows;
            if (!scenes.TryGetValue(name, out rows))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: views.txt has no scene line for it");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.engDestroyed && go.transform.parent == null && !go.engDontDestroy) DestroyNow(go);
            foreach (Row row in rows) MakeLive(Build(row.name, row));
        }

        internal static AsyncOperation QueueLoad(string name)
        {
            AsyncOperation op = new AsyncOperation();
            loads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        /// <summary>Whether the object is the holder of a wired field's placeholder (a host's dump passes through it).</summary>
        public static bool IsHolder(GameObject go) { return go.engHolder; }

        /// <summary>Whether a behaviour of go has the message (any access, no argument or one).</summary>
        public static bool Receives(GameObject go, string message)
        {
            foreach (Component c in go.engComponents)
                if (c is MonoBehaviour mb && (FindMethod(mb.GetType(), message, 0) ?? FindMethod(mb.GetType(), message, 1)) != null) return true;
            return false;
        }

        /// <summary>The scene's root objects, for a host that shows or searches the scene.</summary>
        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in Objects()) if (go.transform.parent == null) yield return go;
        }

        internal static IEnumerable<GameObject> Objects()
        {
            for (int i = 0; i < objects.Count; i++) if (!objects[i].engDestroyed) yield return objects[i];
        }

        // ---- messages ----

        static bool RunStarts()
        {
            bool any = false;
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.engStarted || mb.engDestroyed || !mb.engAwoken || !mb.engEnabled || !mb.engGo.activeInHierarchy) continue;
                mb.engStarted = true;
                any = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            return any;
        }

        static void Message(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.engStarted && !mb.engDestroyed && mb.engEnabled && mb.engGo.activeInHierarchy) Call(mb, message);
        }

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            (Type, string, int) key = (type, name, args);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args) { found = m; break; }
            methods[key] = found;
            return found;
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls a parameterless message if the behaviour has it; exceptions are printed, not thrown.</summary>
        internal static object Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, 0);
            return m == null ? null : Invoke(m, mb, null);
        }

        internal static object CallNamed(MonoBehaviour mb, string name, object value)
        {
            return CallNamed(mb, name, value, out _);
        }

        /// <summary>Calls the named method with no argument or with value, as SendMessage does.</summary>
        internal static object CallNamed(MonoBehaviour mb, string name, object value, out bool found)
        {
            MethodInfo m0 = FindMethod(mb.GetType(), name, 0), m1 = FindMethod(mb.GetType(), name, 1);
            MethodInfo m = value != null ? (m1 ?? m0) : (m0 ?? m1);
            found = m != null;
            return m == null ? null : Invoke(m, mb, m.GetParameters().Length == 1 ? new[] { value } : null);
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            bool found;
            CallNamed(mb, name, value, out found);
            return found;
        }

        // ---- activation ----

        /// <summary>Puts a hierarchy into the scene: registers its behaviours, then runs Awake/OnEnable if it is active.</summary>
        internal static void MakeLive(GameObject go)
        {
            Register(go);
            if (go.activeInHierarchy) ActiveChanged(go, true);
        }

        static void Register(GameObject go)
        {
            go.engLive = true;
            objects.Add(go);
            foreach (Component c in go.engComponents) if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (Transform t in go.transform.engChildren) Register(t.gameObject);
        }

        internal static void AddLive(MonoBehaviour mb, bool active)
        {
            behaviours.Add(mb);
            if (active) Activate(mb);
        }

        /// <summary>A live hierarchy became active (Awake, OnEnable) or inactive (OnDisable, coroutines stopped).</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            foreach (Component c in go.engComponents.ToArray())
                if (c is MonoBehaviour mb && !mb.engDestroyed)
                {
                    if (active) Activate(mb);
                    else { Disable(mb); StopCoroutines(mb, null); }
                }
            foreach (Transform t in go.transform.engChildren.ToArray())
                if (t.gameObject.engActive) ActiveChanged(t.gameObject, active);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.engDestroyed || !mb.engGo.activeInHierarchy) return;
            if (!mb.engAwoken) { mb.engAwoken = true; Call(mb, "Awake"); }
            if (mb.engEnabled && !mb.engDestroyed && mb.engGo.activeInHierarchy) Enable(mb);
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (mb.engEnableCalled) return;
            mb.engEnableCalled = true;
            Call(mb, "OnEnable");
        }

        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.engEnableCalled) return;
            mb.engEnableCalled = false;
            Call(mb, "OnDisable");
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.engDestroyed) return;
            destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.engDestroyed) return;
            if (obj is GameObject go)
            {
                if (go.engLive && go.activeInHierarchy) ActiveChanged(go, false);
                Transform p = go.transform.parent;
                if (p != null) p.engChildren.Remove(go.transform);
                DestroyTree(go);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Finish(mb);
                c.engGo.engComponents.Remove(c);
                c.engDestroyed = true;
            }
            else obj.engDestroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.engComponents.ToArray())
            {
                if (c is MonoBehaviour mb) Finish(mb);
                c.engDestroyed = true;
            }
            foreach (Transform t in go.transform.engChildren.ToArray()) DestroyTree(t.gameObject);
            go.engDestroyed = true;
        }

        static void Finish(MonoBehaviour mb)
        {
            Disable(mb);
            StopCoroutines(mb, null);
            if (mb.engAwoken && mb.engGo.engLive) Call(mb, "OnDestroy");
            mb.engDestroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started!"); return null; }
            if (!mb.engGo.engLive || !mb.engGo.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, routine = routine, methodName = name };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, string name)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, mb) && (name == null || co.methodName == name)) co.done = true;
        }

        static void Step(Coroutine co)
        {
            if (co.done) return;
            co.wait = null;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || co.done) { co.done = true; return; }
            object y = co.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested, null);
            if (y is WaitForSeconds w) co.resumeAt = now + w.seconds;
            co.wait = y;
            // A host's action between two frames (a click) is the next frame's input, as Unity handles
            // touches in that frame's Update: a yield there resumes in the frame after it.
            co.yieldFrame = inFrame ? frames : frames + 1;
            co.yieldTick = tick;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.wait;
            if (w is WaitForEndOfFrame) return endOfFrame && co.yieldTick < tick;
            if (endOfFrame) return false;
            if (w is Coroutine c) return c.done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            if (co.yieldFrame >= frames) return false;
            return !(w is WaitForSeconds) || now >= co.resumeAt - 1e-6;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            if (endOfFrame) tick++;
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.engDestroyed || !co.owner.engGo.activeInHierarchy) co.done = true;
                else if (Ready(co, endOfFrame)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- animation clips ----

        /// <summary>The events of the clip that the state plays ("anim" lines of views.txt: time, method), or null.</summary>
        internal static KeyValuePair<float, string>[] ClipEvents(string state)
        {
            ReadTable();
            KeyValuePair<float, string>[] events;
            return clips.TryGetValue(state, out events) ? events : null;
        }

        /// <summary>An animator that plays a clip with events is stepped each frame after the coroutines, as Unity's animators are.</summary>
        internal static void Animate(Animator a) { if (!animating.Contains(a)) animating.Add(a); }

        // ---- placeholders ----

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Transform);
        }

        /// <summary>A concrete component type for t: t itself, or for an abstract one its first concrete subtype by name (as a prefab holds some tween for a UITweener field).</summary>
        internal static Type Concrete(Type t)
        {
            if (!t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return t;
            Type found;
            if (concrete.TryGetValue(t, out found)) return found;
            foreach (Type s in t.Assembly.GetTypes())
                if (t.IsAssignableFrom(s) && CanAdd(s) && (found == null || string.CompareOrdinal(s.Name, found.Name) < 0)) found = s;
            return concrete[t] = found ?? t;
        }

        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>();

        static bool Fillable(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || CanAdd(Concrete(t)); }

        static Type ElementType(Type t)
        {
            if (t.IsArray && t.GetArrayRank() == 1) return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static FieldInfo[] FillFields(Type type)
        {
            FieldInfo[] found;
            if (fillFields.TryGetValue(type, out found)) return found;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (Serialized(f) && (Fillable(f.FieldType) || ElementType(f.FieldType) != null)) list.Add(f);
            return fillFields[type] = list.ToArray();
        }

        /// <summary>A field the host serializes by its declaration: public or [SerializeField], not [NonSerialized], not readonly.</summary>
        static bool Serialized(FieldInfo f)
        {
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly;
        }

        /// <summary>Components added while a table row is built; they are filled once the row's lines are applied.</summary>
        static List<Component> pending;
        /// <summary>Fields a table line left empty (Comp.field=null), as (component, field name).</summary>
        static readonly HashSet<(Component, string)> empty = new HashSet<(Component, string)>();
        /// <summary>The first component of each row: a screen's own script, which a field of another screen does not get a copy of.</summary>
        static readonly HashSet<Type> screens = new HashSet<Type>();

        /// <summary>
        /// Gives each null public/[SerializeField] GameObject or component field of c a placeholder child (arrays and
        /// lists: 9; a serialized list or array of other values: empty), and each null element of an array or list the
        /// field initializer or the table sized (as a prefab's serialized array would hold). A field of a behaviour type
        /// that an enclosing object holds refers to that behaviour instead (Enclosing); a child already named as the
        /// field (a table line) is the field's object; a field typed as another screen's script stays empty.
        /// </summary>
        internal static void Fill(Component c)
        {
            if (pending != null) { pending.Add(c); return; }
            GameObject go = c.gameObject;
            if (go.engDepth >= MaxDepth) return;
            filling.Add(go);
            try { FillFields(c, go); }
            finally { filling.RemoveAt(filling.Count - 1); }
        }

        /// <summary>Objects whose fields are being filled, outermost first: a placeholder child gets its parent only once built.</summary>
        static readonly List<GameObject> filling = new List<GameObject>();

        /// <summary>
        /// A behaviour of type t on an object enclosing go (go itself left out), as a prefab's reference back to
        /// the behaviour that holds it; null if there is none.
        /// </summary>
        static Component Enclosing(GameObject go, Type t)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(t)) return null;
            for (GameObject g = go; ;)
            {
                int i = filling.LastIndexOf(g);
                if (g.transform.parent != null) g = g.transform.parent.gameObject;
                else if (i > 0) g = filling[i - 1];
                else return null;
                Component found = g.EngFind(t);
                if (found != null) return found;
            }
        }

        static void FillFields(Component c, GameObject go)
        {
            foreach (FieldInfo f in FillFields(c.GetType()))
            {
                if (empty.Contains((c, f.Name))) continue;
                Type et = ElementType(f.FieldType);
                object v = f.GetValue(c);
                if (et != null)
                {
                    if (v == null)
                    {
                        f.SetValue(c, v = NewList(f.FieldType, Fillable(et) ? ArrayFill : 0));
                    }
                    IList items = (IList)v;
                    if (Fillable(et))
                        for (int i = 0; i < items.Count; i++)
                            if (items[i] == null) items[i] = Child(go, f.Name + "_" + i, et);
                    continue;
                }
                if (v != null) continue;
                Object found = Enclosing(go, f.FieldType);
                if (found == null && screens.Contains(f.FieldType) && go.transform.EngChild(f.Name) == null) continue;
                f.SetValue(c, (object)found ?? Child(go, f.Name, f.FieldType));
            }
        }

        /// <summary>The child named as the field (made by a table line), else a new placeholder.</summary>
        static Object Child(GameObject parent, string name, Type type)
        {
            Transform t = parent.transform.EngChild(name);
            return t == null ? MakeChild(parent, name, type) : As(t.gameObject, type);
        }

        /// <summary>
        /// The placeholder for a wired field sits in a holder of the same name, as a scene object sits
        /// in its own group: code that hides "transform.parent" of a field's object (a badge around
        /// its label) hides that holder, not the behaviour's own object. Paths pass through holders.
        /// </summary>
        static Object MakeChild(GameObject parent, string name, Type type)
        {
            // An atlas is an asset the prefab refers to, not an object of the screen: a blank one outside the scene.
            if (type.Name == "UIAtlas") return As(new GameObject(name, false) { engPlaceholder = true, engDepth = parent.engDepth }, type);
            GameObject holder = new GameObject(name, false) { engPlaceholder = true, engHolder = true, engDepth = parent.engDepth };
            holder.transform.SetParent(parent.transform, false);
            GameObject child = new GameObject(name, false) { engPlaceholder = true, engDepth = parent.engDepth + 1 };
            child.transform.SetParent(holder.transform, false);
            return As(child, type);
        }

        /// <summary>An array or list of the field's type with n empty elements.</summary>
        static IList NewList(Type type, int n)
        {
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), n);
            IList list = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < n; i++) list.Add(null);
            return list;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.EngCopy();
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            clone.name = src.name + "(Clone)";
            clone.transform.localPosition = src.transform.position;
            clone.transform.localRotation = src.transform.rotation;
            MakeLive(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
        {
            GameObject c = new GameObject(g.name, false) { engActive = g.engActive, tag = g.tag, layer = g.layer, engPlaceholder = g.engPlaceholder, engHolder = g.engHolder, engDepth = g.engDepth };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            c.transform.localScale = g.transform.localScale;
            foreach (Component comp in g.engComponents)
            {
                if (comp is Transform) continue;
                Component nc = (Component)Activator.CreateInstance(comp.GetType(), true);
                nc.engGo = c;
                if (comp is Behaviour b) ((Behaviour)nc).engEnabled = b.engEnabled;
                c.engComponents.Add(nc);
                map[comp] = nc;
            }
            foreach (Transform child in g.transform.engChildren) CloneTree(child.gameObject, map).transform.SetParent(c.transform, false);
            return c;
        }

        /// <summary>
        /// Copies the fields the host serializes (public or [SerializeField], not [NonSerialized], of a type it can
        /// serialize); every other field of the clone keeps what its own initializer gave it.
        /// </summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (Serialized(f) && Serializable(ElementType(f.FieldType) ?? f.FieldType)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        /// <summary>A value the host serializes (alone or as an array's or list's element): a primitive, enum, string, engine object or value, or a [Serializable] type of the game's.</summary>
        static bool Serializable(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine" && t.IsValueType
                || (t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>References into the cloned hierarchy point at the clones; arrays and lists are copied.</summary>
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (v is Object o) return map.TryGetValue(o, out mapped) ? mapped : o;
            if (v is EventDelegate ed && ed.target != null) return new EventDelegate((MonoBehaviour)Remap(ed.target, map), ed.methodName);
            if (v is Array a && a.Rank == 1)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }

        // ---- table ----

        /// <summary>A scene or view line with its indented lines: (path under the root, or "." for the root; its words).</summary>
        sealed class Row
        {
            public string name;
            public readonly List<KeyValuePair<string, string[]>> lines = new List<KeyValuePair<string, string[]>>();
        }

        static string DefaultResourcesPath()
        {
            string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
            if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (d.Name == "Resources") return d.FullName;
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) return Path.Combine(d.FullName, "Resources");
                }
            return null;
        }

        /// <summary>The words of a line; "..." keeps spaces inside one word (the quotes are dropped).</summary>
        static string[] Words(string line)
        {
            List<string> words = new List<string>();
            System.Text.StringBuilder w = null;
            bool quoted = false;
            foreach (char ch in line)
            {
                if (ch == '"') { quoted = !quoted; w = w ?? new System.Text.StringBuilder(); }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (w != null) words.Add(w.ToString()); w = null; }
                else (w = w ?? new System.Text.StringBuilder()).Append(ch);
            }
            if (w != null) words.Add(w.ToString());
            return words.ToArray();
        }

        static void ReadTable()
        {
            if (scenes != null) return;
            scenes = new Dictionary<string, List<Row>>();
            views = new Dictionary<string, Row>();
            clips = new Dictionary<string, KeyValuePair<float, string>[]>();
            string file = ResourcesPath == null ? null : Path.Combine(ResourcesPath, "views.txt");
            if (file == null || !File.Exists(file)) return;
            Row last = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = Words(line);
                if (char.IsWhiteSpace(raw[0]) && last != null) last.lines.Add(new KeyValuePair<string, string[]>(f[0], From(f, 1)));
                else if (f[0] == "scene" && f.Length >= 4)
                {
                    if (!scenes.ContainsKey(f[1])) scenes[f[1]] = new List<Row>();
                    scenes[f[1]].Add(last = MakeRow(f[2], From(f, 3)));
                }
                else if (f[0] == "view" && f.Length >= 3) views[f[1]] = last = MakeRow(f[1].Substring(f[1].LastIndexOf('/') + 1), From(f, 2));
                else if (f[0] == "anim" && f.Length >= 3)
                    clips[f[1]] = From(f, 2).Select(e => new KeyValuePair<float, string>(
                        float.Parse(e.Substring(0, e.IndexOf(':')), System.Globalization.CultureInfo.InvariantCulture), e.Substring(e.IndexOf(':') + 1))).ToArray();
                else Debug.LogError("views.txt: cannot read line: " + raw);
            }
        }

        static string[] From(string[] f, int n) { return f.Length <= n ? new string[0] : f[n..]; }

        static Row MakeRow(string name, string[] words)
        {
            Row row = new Row { name = name };
            row.lines.Add(new KeyValuePair<string, string[]>(".", words));
            Type screen = FindType(words[0].Split(',')[0]);
            if (screen != null && screen.Namespace == null) screens.Add(screen);
            return row;
        }

        /// <summary>The prefab of a view line, or null when the table has none for the path.</summary>
        internal static GameObject BuildView(string path)
        {
            ReadTable();
            Row row;
            return views.TryGetValue(path, out row) ? Build(row.name, row) : null;
        }

        /// <summary>
        /// Builds a row: components first (root, then each line's object, made if missing), then the lines'
        /// settings in order, then the placeholders of every field still empty, then the renames.
        /// </summary>
        static GameObject Build(string name, Row row)
        {
            GameObject root = new GameObject(name, false) { engPlaceholder = true };
            List<Component> outer = pending, added = pending = new List<Component>();
            List<KeyValuePair<GameObject, string>> renames = new List<KeyValuePair<GameObject, string>>();
            try
            {
                List<GameObject> at = new List<GameObject>();
                foreach (KeyValuePair<string, string[]> line in row.lines)
                {
                    GameObject go = line.Key == "." ? root : At(root, line.Key);
                    at.Add(go);
                    foreach (string w in line.Value)
                        if (w.IndexOf('=') < 0)
                            foreach (string cn in w.Split(','))
                            {
                                Type t = FindType(cn);
                                if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogError("views.txt: no component type " + cn);
                                else go.EngAdd(t);
                            }
                }
                for (int i = 0; i < row.lines.Count; i++)
                    foreach (string w in row.lines[i].Value)
                    {
                        int eq = w.IndexOf('=');
                        if (eq < 0) continue;
                        string key = w.Substring(0, eq), value = w.Substring(eq + 1);
                        int dot = key.IndexOf('.');
                        try
                        {
                            if (dot > 0) Set(at[i], root, key.Substring(0, dot), key.Substring(dot + 1), value);
                            else if (key == "name") renames.Add(new KeyValuePair<GameObject, string>(at[i], value));
                            else if (key == "tag") at[i].tag = value;
                            else if (key == "active") at[i].engActive = bool.Parse(value);
                            else Debug.LogError("views.txt: unknown setting " + w);
                        }
                        catch (Exception e) { Debug.LogError("views.txt: " + row.name + " " + row.lines[i].Key + " " + w + ": " + e.Message); }
                    }
            }
            finally { pending = null; }
            try { foreach (Component c in added) Fill(c); }
            finally { pending = outer; }
            foreach (KeyValuePair<GameObject, string> r in renames)
            {
                r.Key.name = r.Value;
                Transform p = r.Key.transform.parent;
                if (p != null && p.gameObject.engHolder) p.gameObject.name = r.Value;
            }
            return root;
        }

        /// <summary>The object at the "a/b" path under root; a missing one is made, in a holder as a field's placeholder is.</summary>
        static GameObject At(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
                t = t.EngChild(part) ?? ((GameObject)MakeChild(t.gameObject, part, typeof(GameObject))).transform;
            return t.gameObject;
        }

        /// <summary>
        /// One setting "Comp.member=value" of the object go (Comp added if missing). value: null (left empty), #N (an array or
        /// list of N elements), @path[,@path...] (objects under the row's root, "@" the root itself), a resource path for an
        /// asset field, x,y,z for a Vector3, else a literal. "Comp.event+=[@path:]Target.Method" joins an NGUI event to a method of a component of the row.
        /// </summary>
        static void Set(GameObject go, GameObject root, string comp, string member, string value)
        {
            Type ct = FindType(comp);
            if (ct == null) throw new Exception("no component type " + comp);
            Component c = go.EngFindOrAdd(Concrete(ct));
            if (member.EndsWith("+"))
            {
                member = member.Substring(0, member.Length - 1);
                GameObject on = root;
                if (value.StartsWith("@")) { int colon = value.IndexOf(':'); on = Ref(root, value.Substring(0, colon)); value = value.Substring(colon + 1); }
                int dot = value.LastIndexOf('.');
                Type tt = FindType(value.Substring(0, dot));
                MonoBehaviour target = tt == null ? null : (MonoBehaviour)All(on).FirstOrDefault(x => tt.IsInstanceOfType(x));
                if (target == null) throw new Exception("no " + value.Substring(0, dot) + " in the row");
                ((List<EventDelegate>)((FieldInfo)Member(c, member, out _)).GetValue(c)).Add(new EventDelegate(target, value.Substring(dot + 1)));
                return;
            }
            Type type;
            MemberInfo m = Member(c, member, out type);
            object v;
            Type et = ElementType(type);
            if (value == "null") { v = null; empty.Add((c, member)); }
            else if (value.StartsWith("#")) v = NewList(type, int.Parse(value.Substring(1)));
            else if (value.StartsWith("@"))
            {
                string[] refs = value.Split(',');
                if (et == null) v = As(Ref(root, refs[0]), type);
                else
                {
                    IList list = NewList(type, refs.Length);
                    for (int i = 0; i < refs.Length; i++) list[i] = As(Ref(root, refs[i]), et);
                    v = list;
                }
            }
            else if (typeof(Object).IsAssignableFrom(type)) v = Resources.Load(value, type);
            else if (type.IsEnum) v = Enum.Parse(type, value);
            else if (type == typeof(Vector3)) { float[] xyz = Array.ConvertAll(value.Split(','), w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)); v = new Vector3(xyz[0], xyz[1], xyz[2]); }
            else v = Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
            if (m is FieldInfo f) f.SetValue(c, v); else ((PropertyInfo)m).SetValue(c, v);
        }

        /// <summary>Every object of a tree, holders included, for looking up a component of the row (inactive ones too).</summary>
        static IEnumerable<Component> All(GameObject go)
        {
            foreach (Component c in go.engComponents) yield return c;
            foreach (Transform t in go.transform.engChildren) foreach (Component c in All(t.gameObject)) yield return c;
        }

        static MemberInfo Member(Component c, string name, out Type type)
        {
            for (Type b = c.GetType(); b != null; b = b.BaseType)
            {
                FieldInfo f = b.GetField(name, Declared);
                if (f != null) { type = f.FieldType; return f; }
                PropertyInfo p = b.GetProperty(name, Declared);
                if (p != null && p.CanWrite) { type = p.PropertyType; return p; }
            }
            throw new Exception(c.GetType().Name + " has no field " + name);
        }

        static GameObject Ref(GameObject root, string at)
        {
            string path = at.Substring(1);
            return path.Length == 0 || path == "." ? root : At(root, path);
        }

        /// <summary>The object itself, its transform, or its component of the type (added on a placeholder).</summary>
        static Object As(GameObject go, Type type)
        {
            return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (Object)go.EngFindOrAdd(Concrete(type));
        }

        static Type FindType(string name)
        {
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = asm.GetType(name) ?? asm.GetType("UnityEngine." + name);
                if (t != null) return t;
            }
            return null;
        }
    }

    /// <summary>Game time of the frame loop: advances by each frame's delta, not by the wall clock.</summary>
    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.delta; } }
        public static int frameCount { get { return Engine.frames; } }
    }
}
