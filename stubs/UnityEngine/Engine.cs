// Stand-in for the Unity player loop: the frame (Start, FixedUpdate, Update, coroutines,
// LateUpdate, end of frame, destroys, scene loads), messages found by name, coroutines,
// Instantiate with references remapped, and the one output every stand-in reports through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction { public bool isDone { get; internal set; } }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done, endOfFrame;
        internal double resumeAt;
        internal int yieldFrame;
        internal AsyncOperation async;
        internal Coroutine waitFor;
    }

    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step and runs FixedUpdate once, so
        /// WaitForSeconds resolves in whole 0.02 s steps; in Unity the frame time varies and
        /// FixedUpdate may run zero or several times in a frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        /// <summary>Every event line of the stand-ins ("kind: text") goes here.</summary>
        public static Action<string> Output = Console.WriteLine;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Object> pendingDestroy = new List<Object>();
        static List<Action> nextFrame = new List<Action>();
        internal static int buildingAssets, frame;
        internal static double time;
        static bool loading;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingSceneOperation;
        internal static int activeScene = -1;
        public static bool QuitRequested { get; internal set; }

        public static void Report(string kind, string text) { Output?.Invoke(kind + ": " + text); }

        /// <summary>Fresh engine state for a new launch, as a new process would have.</summary>
        public static void NewLaunch()
        {
            objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>();
            coroutines = new List<Coroutine>(); pendingDestroy = new List<Object>(); nextFrame = new List<Action>();
            scenes.Clear(); Resources.assets.Clear();
            buildingAssets = 0; frame = 0; time = 0; loading = false;
            pendingScene = -1; activeScene = -1; pendingSceneOperation = null; QuitRequested = false;
            Input.Clear();
        }

        /// <summary>Runs the action at the start of the next frame, as a server's answer comes later.</summary>
        public static void NextFrame(Action action) { nextFrame.Add(action); }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        /// <summary>Builds a prefab or asset kept out of the scene.</summary>
        public static T BuildAsset<T>(Func<T> build)
        {
            buildingAssets++;
            try { return build(); } finally { buildingAssets--; }
        }

        /// <summary>Calls the static methods marked [RuntimeInitializeOnLoadMethod] in the given assembly.</summary>
        public static void RunInitializers(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
                foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : ""; }
        internal static AsyncOperation RequestScene(int index)
        {
            if (index < 0 || index >= scenes.Count) { Report("error", "Scene " + index + " couldn't be loaded"); return new AsyncOperation { isDone = true }; }
            pendingScene = index;
            return pendingSceneOperation = new AsyncOperation();
        }

        public static void LoadScene(int index)
        {
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = index;
            Report("scene", scenes[index].Key);
            loading = true;
            try { scenes[index].Value(); }
            finally { loading = false; }
            foreach (var go in objects.ToList()) if (go.transform.parent == null) Activate(go);
        }

        /// <summary>Runs one frame of game time.</summary>
        public static void Frame()
        {
            frame++;
            time += FrameTime;
            var answers = nextFrame; nextFrame = new List<Action>();
            foreach (var answer in answers)
                try { answer(); } catch (Exception e) { Report("error", e.GetType().Name + ": " + e.Message); }
            foreach (var mb in behaviours.ToList())
            {
                if (mb.awoken && !mb.started && Runs(mb))
                {
                    mb.started = true;
                    if (Call(mb, "Start", null, false) is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
            Message("FixedUpdate");
            Message("Update");
            foreach (var co in coroutines.ToList()) if (!co.endOfFrame && Ready(co)) Step(co);
            Message("LateUpdate");
            foreach (var co in coroutines.ToList()) if (co.endOfFrame && !co.done) { co.endOfFrame = false; Step(co); }
            foreach (var obj in pendingDestroy.ToList()) DestroyNow(obj);
            pendingDestroy.Clear();
            coroutines.RemoveAll(c => c.done);
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
            Input.Clear();
            if (pendingScene >= 0)
            {
                int index = pendingScene; var op = pendingSceneOperation;
                pendingScene = -1;
                LoadScene(index);
                op.isDone = true;
            }
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }
        static void Message(string name)
        {
            foreach (var mb in behaviours.ToList())
                if (mb.started && Runs(mb) && Find(mb.GetType(), name).Length > 0) Call(mb, name, null, false);
        }

        static MethodInfo[] Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
            return methods[key] = list.ToArray();
        }

        /// <summary>Calls a method by name (private and base-class ones too), reporting what it throws.</summary>
        internal static object Call(Component target, string name, object value, bool hasValue)
        {
            var candidates = Find(target.GetType(), name);
            var m = candidates.FirstOrDefault(c => c.GetParameters().Length == (hasValue ? 1 : 0)) ?? candidates.FirstOrDefault();
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { ReportException(e.InnerException, target, name); return null; }
            catch (ArgumentException e) { ReportException(e, target, name); return null; }
        }

        static void ReportException(Exception e, Component target, string where)
        {
            Report("error", e.GetType().Name + ": " + e.Message + " (" + target.GetType().Name + "." + where + ")");
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                if (Find(mb.GetType(), name).Length == 0) continue;
                received = true;
                if (Call(mb, name, value, hasValue) is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Report("error", "SendMessage " + name + " has no receiver! (" + go.name + ")");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            if (co.done || frame <= co.yieldFrame) return false;
            if (co.waitFor != null) return co.waitFor.done;
            if (co.async != null) return co.async.isDone;
            return time >= co.resumeAt - 1e-6;
        }

        static void Step(Coroutine co)
        {
            co.waitFor = null; co.async = null; co.resumeAt = 0;
            while (!co.done)
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { ReportException(e, co.owner, co.methodName ?? "coroutine"); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.yieldFrame = frame;
                if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
                else if (y is WaitForEndOfFrame) co.endOfFrame = true;
                else if (y is AsyncOperation op) co.async = op;
                else if (y is Coroutine other) co.waitFor = other;
                return;
            }
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            foreach (var co in coroutines) if (co.owner && co.owner.transform.IsUnder(go.transform)) co.done = true;
        }
        static bool IsUnder(this Transform t, Transform root)
        {
            for (; t != null; t = t.parent) if (t == (object)root) return true;
            return false;
        }

        /// <summary>Runs Awake on each component that is now active for the first time.</summary>
        internal static void Activate(GameObject go)
        {
            if (loading || go.asset || go.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null, false);
                }
            }
            foreach (var child in go.transform.children.ToList()) Activate(child.gameObject);
        }

        internal static IEnumerable<Component> FindAll(Type type)
        {
            foreach (var go in objects.ToList())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
        }

        internal static void Destroy(Object obj, bool now)
        {
            if (!obj) return;
            if (now) DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent = null;
                // Components are only flagged destroyed here and no OnDestroy message is sent,
                // unlike Unity, which sends OnDestroy to the destroyed object's scripts.
                foreach (var c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a Component comes back as the same
            // instance, not a copy; Unity's Instantiate clones other objects too, such as a
            // ScriptableObject.
            if (source == null) return original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, from.GetType(), map);
            Activate(copy);
            return original is Component comp ? (Object)map[comp] : copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent != null) { go.transform.parentTransform = parent; parent.children.Add(go.transform); }
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Copies every non-readonly instance field not marked [NonSerialized], including
            // private fields without [SerializeField] and delegate fields; Unity's Instantiate
            // copies only serialized fields and leaves the rest at their initial values.
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate) return value;
            if (map.TryGetValue(value, out var mapped)) return mapped;
            if (value is Object) return value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var type = value.GetType();
            if (value is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Engine).Assembly)
            {
                var copy = Activator.CreateInstance(type, true);
                map[value] = copy;
                CopyFields(value, copy, type, map);
                return copy;
            }
            // Any other object, such as a Dictionary or a [Serializable] class from another
            // assembly, is shared between the original and the clone; Unity does not share such a
            // plain object, since it either copies it through serialization or leaves the field
            // unserialized.
            return value;
        }

        /// <summary>The Unity editor's calls into a component: its Reset message, or a [ContextMenu] item.</summary>
        public static void EditorReset(Component target) { Call(target, "Reset", null, false); }
        public static void EditorContextMenu(Component target, string item)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.GetCustomAttribute<ContextMenu>()?.menuItem == item) { Call(target, m.Name, null, false); return; }
        }
    }
}
