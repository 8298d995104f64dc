// Stand-in for the Unity player loop (not part of Unity's API): the host and tests call Engine to register
// scene builders and assets and to run frames. Messages are found by name on each component, as Unity does:
// Awake and OnEnable when an object first becomes active, Start before its first Update, then Update,
// coroutines, LateUpdate, OnGUI, end-of-frame coroutines, and destruction at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 1f / 60f;
        public static readonly List<string> Errors = new List<string>();

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<GameObject> pending = new List<GameObject>();
        private static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
        private static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> methodCache = new Dictionary<(Type, string, Type), MethodInfo>();
        private static int deferDepth;
        private static int pendingScene = -1;
        private static bool inEndOfFrame;

        internal static int ActiveScene = -1;

        // ---- host and test entry points ----

        public static void RegisterScene(int buildIndex, Action build) { sceneBuilders[buildIndex] = build; }

        // Registers an asset for Resources.Load; a GameObject becomes a prefab (outside every scene, never messaged).
        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                MarkAsset(go);
            }
            resources[path] = asset;
        }

        // Runs build with Awake and OnEnable held back until it returns, as Unity does while it loads a scene.
        public static void Build(Action build)
        {
            deferDepth++;
            try
            {
                build();
            }
            finally
            {
                deferDepth--;
            }
            if (deferDepth == 0)
            {
                GameObject[] toWake = pending.ToArray();
                pending.Clear();
                foreach (GameObject go in toWake)
                {
                    if (!go.destroyed && !go.isAsset && go.activeInHierarchy)
                    {
                        AwakenTree(go);
                    }
                }
            }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-4f)
            {
                Frame();
            }
        }

        // Runs frames until the condition holds; false if it still does not after maxFrames.
        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame();
            }
            return condition();
        }

        // Ends every object and forgets scenes, assets, time, input and stored preferences held in memory.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            components.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pending.Clear();
            sceneBuilders.Clear();
            resources.Clear();
            Errors.Clear();
            deferDepth = 0;
            pendingScene = -1;
            ActiveScene = -1;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Forget();
            SceneManagement.SceneManager.ClearListeners();
            Application.Reset();
        }

        // ---- frame loop ----

        private static void Frame()
        {
            Time.BeginFrame(FrameStep);
            Input.BeginFrame();
            if (pendingScene >= 0)
            {
                LoadPendingScene();
            }
            MoveBodies();
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            Broadcast("OnGUI");
            inEndOfFrame = true;
            RunCoroutines();
            inEndOfFrame = false;
            foreach (Object o in destroyQueue.ToArray())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            components.RemoveAll(c => c.destroyed);
            objects.RemoveAll(go => go.destroyed);
        }

        private static void MoveBodies()
        {
            foreach (Component c in ActiveComponents())
            {
                Rigidbody body = c as Rigidbody;
                if (body != null && !body.isKinematic)
                {
                    body.transform.position += body.velocity * Time.deltaTime;
                    Vector3 spin = body.angularVelocity * (Time.deltaTime * Mathf.Rad2Deg);
                    if (spin.sqrMagnitude > 0f)
                    {
                        body.transform.rotation = Quaternion.AngleAxis(spin.magnitude, spin) * body.transform.rotation;
                    }
                }
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && !b.started && !b.destroyed && b.isActiveAndEnabled)
                    {
                        b.started = true;
                        any = true;
                        Message(b, "Start", null);
                    }
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.started && !b.destroyed && b.isActiveAndEnabled && FindMethod(b.GetType(), message, null) != null)
                {
                    Call(b, message, null);
                }
            }
        }

        internal static IEnumerable<Component> ActiveComponents()
        {
            foreach (Component c in components.ToArray())
            {
                if (!c.destroyed && c.owner.activeInHierarchy)
                {
                    yield return c;
                }
            }
        }

        internal static IEnumerable<GameObject> Objects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed)
                {
                    yield return go;
                }
            }
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            components.Add(go.transform);
            if (deferDepth > 0)
            {
                pending.Add(go);
            }
            else
            {
                go.transform.awakened = true;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.owner.isAsset)
            {
                return;
            }
            components.Add(c);
            if (deferDepth == 0 && c.owner.activeInHierarchy)
            {
                EnableComponent(c);
            }
        }

        private static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                components.Remove(c);
            }
            foreach (Transform child in go.transform.children)
            {
                MarkAsset(child.gameObject);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (deferDepth == 0 && !go.isAsset)
            {
                AwakenTree(go);
            }
        }

        private static void AwakenTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                EnableComponent(c);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    AwakenTree(child.gameObject);
                }
            }
        }

        private static void EnableComponent(Component c)
        {
            if (c.destroyed || !c.owner.activeInHierarchy)
            {
                return;
            }
            if (!c.awakened)
            {
                c.awakened = true;
                Message(c, "Awake", null);
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.enableSent && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.enableSent = true;
                Message(b, "OnEnable", null);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.enableSent)
                {
                    b.enableSent = false;
                    Message(b, "OnDisable", null);
                }
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null)
                {
                    m.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void SetEnabledState(Behaviour b, bool enabled)
        {
            if (enabled && !b.enableSent)
            {
                b.enableSent = true;
                Message(b, "OnEnable", null);
            }
            else if (!enabled && b.enableSent)
            {
                b.enableSent = false;
                Message(b, "OnDisable", null);
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null)
            {
                return;
            }
            if (immediate)
            {
                DestroyNow(obj);
            }
            else if (!destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                EndTree(go);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.children.Remove(go.transform);
                }
            }
            else if (component != null && !(component is Transform))
            {
                Behaviour b = component as Behaviour;
                if (b != null && b.enableSent)
                {
                    b.enableSent = false;
                    Message(b, "OnDisable", null);
                }
                if (component is MonoBehaviour)
                {
                    ((MonoBehaviour)component).StopAllCoroutines();
                }
                if (component.awakened)
                {
                    Message(component, "OnDestroy", null);
                }
                component.owner.components.Remove(component);
                component.destroyed = true;
            }
            else if (component == null)
            {
                obj.destroyed = true;
            }
        }

        private static void EndTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awakened && !c.destroyed)
                {
                    Message(c, "OnDestroy", null);
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                EndTree(child.gameObject);
            }
            go.destroyed = true;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original.ShallowCopy();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, map);
            foreach (Object copy in map.Values)
            {
                if (copy is Component)
                {
                    RemapFields((Component)copy, map);
                }
            }
            clone.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation.Value;
            }
            RegisterTree(clone);
            if (deferDepth == 0 && clone.activeInHierarchy)
            {
                AwakenTree(clone);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.active;
            map[source] = go;
            Transform from = source.transform;
            Transform to = from is RectTransform ? go.transform.BecomeRectTransform() : go.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform)
            {
                ((RectTransform)to).anchoredPosition = ((RectTransform)from).anchoredPosition;
                ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            }
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)c.ShallowCopy();
                copy.owner = go;
                copy.awakened = false;
                Behaviour b = copy as Behaviour;
                if (b != null)
                {
                    b.enableSent = false;
                    b.started = false;
                }
                if (copy is MonoBehaviour)
                {
                    ((MonoBehaviour)copy).coroutines = new List<Coroutine>();
                }
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.parentTransform = to;
                to.children.Add(childClone.transform);
            }
            return go;
        }

        // Like Unity, references inside the copied hierarchy point at the copies; arrays and lists are copied.
        private static void RemapFields(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    if (value is Object && map.ContainsKey((Object)value))
                    {
                        f.SetValue(copy, map[(Object)value]);
                    }
                    else if (value is Array)
                    {
                        Array array = (Array)((Array)value).Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            Object item = array.GetValue(i) as Object;
                            if (!ReferenceEquals(item, null) && map.ContainsKey(item))
                            {
                                array.SetValue(map[item], i);
                            }
                        }
                        f.SetValue(copy, array);
                    }
                    else if (value is IList && value.GetType().IsGenericType && !f.IsInitOnly)
                    {
                        IList list = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in (IList)value)
                        {
                            list.Add(item is Object && map.ContainsKey((Object)item) ? map[(Object)item] : item);
                        }
                        f.SetValue(copy, list);
                    }
                }
            }
        }

        private static void RegisterTree(GameObject go)
        {
            objects.Add(go);
            if (deferDepth > 0)
            {
                pending.Add(go);
            }
            components.AddRange(go.components);
            foreach (Transform child in go.transform.children)
            {
                RegisterTree(child.gameObject);
            }
        }

        // ---- scenes and resources ----

        internal static void RequestScene(int buildIndex) { pendingScene = buildIndex; }

        private static void LoadPendingScene()
        {
            int buildIndex = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
            ActiveScene = buildIndex;
            Action build;
            if (sceneBuilders.TryGetValue(buildIndex, out build))
            {
                Build(build);
            }
            SceneManagement.SceneManager.RaiseSceneLoaded(buildIndex);
        }

        internal static Object LoadResource(string path, Type type)
        {
            Object found;
            if (resources.TryGetValue(path, out found))
            {
                return type.IsInstanceOfType(found) ? found : null;
            }
            string key = path + "|" + type.FullName;
            if (!resources.TryGetValue(key, out found))
            {
                string assetName = path.Substring(path.LastIndexOf('/') + 1);
                found = type == typeof(GameObject) || type == typeof(Object) ? new GameObject(assetName, false) : (Object)Activator.CreateInstance(type, true);
                found.name = assetName;
                RegisterResource(key, found);
            }
            return found;
        }

        // ---- messages and coroutines ----

        private static MethodInfo FindMethod(Type type, string name, object arg)
        {
            (Type, string, Type) key = (type, name, arg == null ? null : arg.GetType());
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethod)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && arg != null && ps[0].ParameterType.IsInstanceOfType(arg))
                    {
                        found = m;
                        break;
                    }
                    if (ps.Length == 0 || (ps.Length == 1 && ps[0].IsOptional))
                    {
                        found = found ?? m;
                    }
                }
            }
            methodCache[key] = found;
            return found;
        }

        // Calls the named method if the component has one; an exception is logged, as Unity does, and the frame goes on.
        internal static object Call(Component c, string name, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), name, arg);
            if (m == null)
            {
                return null;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new object[] { arg ?? ps[0].DefaultValue };
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // A message whose method returns IEnumerator runs as a coroutine, as Unity does.
        internal static void Message(Component c, string name, object arg)
        {
            IEnumerator routine = Call(c, name, arg) as IEnumerator;
            if (routine != null && c is MonoBehaviour)
            {
                StartCoroutine((MonoBehaviour)c, routine, name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(owner, routine, methodName);
            owner.coroutines.Add(co);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        private static void Step(Coroutine co)
        {
            if (co.done)
            {
                return;
            }
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.Stop();
                Coroutine waiting = co.waitingParent;
                if (waiting != null && !waiting.done && waiting.owner != null)
                {
                    Step(waiting);
                }
                return;
            }
            object current = co.routine.Current;
            co.waitFor = current;
            co.resumeFrame = Time.frameCount + 1;
            co.resumeTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0f;
            co.endOfFrameDue = current is WaitForEndOfFrame ? (inEndOfFrame ? Time.frameCount + 1 : Time.frameCount) : 0;
            if (current is IEnumerator)
            {
                co.waitFor = StartCoroutine(co.owner, (IEnumerator)current, null);
            }
            if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done)
            {
                ((Coroutine)co.waitFor).waitingParent = co;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner == null)
                {
                    continue;
                }
                object w = co.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame)
                {
                    ready = inEndOfFrame && Time.frameCount >= co.endOfFrameDue;
                }
                else if (inEndOfFrame)
                {
                    ready = false;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime;
                }
                else if (w is Coroutine)
                {
                    ready = ((Coroutine)w).done && Time.frameCount >= co.resumeFrame;
                }
                else if (w is AsyncOperation)
                {
                    ready = ((AsyncOperation)w).isDone;
                }
                else
                {
                    ready = Time.frameCount >= co.resumeFrame;
                }
                if (ready)
                {
                    Step(co);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // An operation a coroutine can wait on; it resumes once isDone.
    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get { return true; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        internal object waitFor;
        internal int resumeFrame;
        internal float resumeTime;
        internal int endOfFrameDue;
        internal bool done;
        internal Coroutine waitingParent;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }
    }
}
