// Stand-in for the Unity player's core (no public Unity type): the world of objects, the component
// lifecycle, messages found by name, coroutines, Invoke, destruction, Instantiate's copy and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool building;
        internal static bool cloning;
        internal static Action pendingLoad;
        static float fixedAccumulator;

        internal static IEnumerable<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToList())
            {
                AddTree(root.transform, all);
            }
            return all;
        }

        static void AddTree(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                AddTree(child, all);
            }
        }

        /// <summary>A new object, or one whose parent is taken away, stands at the root of the scene.</summary>
        internal static void Register(GameObject go)
        {
            if (!go.destroyed)
            {
                roots.Add(go);
            }
        }

        internal static void Unroot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void ComponentAdded(Component c)
        {
            components.Add(c);
            if (!building && !cloning && c.gameObject.activeInHierarchy)
            {
                Wake(c);
            }
        }

        static void Wake(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null)
            {
                if (c is Behaviour engineBehaviour && engineBehaviour.enabled)
                {
                    Messages.Send(c, "OnEnable");
                }
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Messages.Send(b, "Awake");
            }
            if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy && !b.destroyed)
            {
                b.onEnableCalled = true;
                Messages.Send(b, "OnEnable");
            }
        }

        static void Sleep(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.onEnableCalled)
            {
                b.onEnableCalled = false;
                Messages.Send(b, "OnDisable");
            }
            if (b != null)
            {
                b.StopAllCoroutines();
            }
        }

        internal static void Activated(GameObject go)
        {
            foreach (Component c in Tree(go))
            {
                if (c.gameObject.activeInHierarchy)
                {
                    Wake(c);
                }
            }
        }

        internal static void Deactivated(GameObject go)
        {
            foreach (Component c in Tree(go))
            {
                Sleep(c);
            }
        }

        static List<Component> Tree(GameObject go)
        {
            List<Component> list = new List<Component>();
            AddComponents(go.transform, list);
            return list;
        }

        static void AddComponents(Transform t, List<Component> list)
        {
            list.AddRange(t.gameObject.components);
            foreach (Transform child in t.children.ToList())
            {
                AddComponents(child, list);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.activeInHierarchy || building || cloning)
            {
                return;
            }
            if (b.enabled)
            {
                Wake(b);
            }
            else if (b is MonoBehaviour mb && mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Messages.Send(mb, "OnDisable");
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Component> tree = Tree(go);
                if (go.activeInHierarchy)
                {
                    foreach (Component c in tree)
                    {
                        Sleep(c);
                    }
                }
                foreach (Component c in tree)
                {
                    c.gameObject.destroyed = true;
                    DestroyComponent(c);
                }
                if (go.transform.parentTransform != null)
                {
                    go.transform.parentTransform.children.Remove(go.transform);
                }
                roots.Remove(go);
                return;
            }
            Component component = (Component)obj;
            if (component.gameObject.activeInHierarchy)
            {
                Sleep(component);
            }
            DestroyComponent(component);
            component.gameObject.components.Remove(component);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                b.StopAllCoroutines();
                Scheduler.CancelInvoke(b, null);
                if (b.awoken)
                {
                    Messages.Send(b, "OnDestroy");
                }
            }
            c.destroyed = true;
            components.Remove(c);
        }

        /// <summary>
        /// Unloads every object but those kept with DontDestroyOnLoad, builds the new scene and wakes it.
        /// </summary>
        internal static void LoadNow(Action build)
        {
            foreach (GameObject root in roots.ToList())
            {
                if (!root.keptOnLoad)
                {
                    DestroyNow(root);
                }
            }
            pendingDestroys.RemoveAll(p => p.Key == null);
            List<GameObject> before = roots.ToList();
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in roots.ToList())
            {
                if (!before.Contains(root) && root.activeInHierarchy)
                {
                    Activated(root);
                }
            }
        }

        /// <summary>Destroys everything, the kept objects too, and resets time: a fresh player.</summary>
        internal static void Reset()
        {
            foreach (GameObject root in roots.ToList())
            {
                DestroyNow(root);
            }
            roots.Clear();
            components.Clear();
            pendingDestroys.Clear();
            pendingLoad = null;
            fixedAccumulator = 0f;
            Scheduler.Clear();
            Time.Reset();
            Input.Clear();
            Physics.Clear();
            SceneManagement.SceneManager.loading.Clear();
        }

        internal static void Step(float dt)
        {
            Time.Advance(dt);
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                ForEachBehaviour(b => Messages.Send(b, "FixedUpdate"));
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            // Pending Start calls run here, after the fixed steps, and ForEachBehaviour skips
            // behaviours that have not started. A new behaviour therefore gets no FixedUpdate in
            // its first frame, whereas Unity calls Start before that frame's first FixedUpdate.
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.isActiveAndEnabled && b.awoken)
                {
                    b.started = true;
                    object result = Messages.Call(b, "Start", new object[0]);
                    if (result is IEnumerator routine)
                    {
                        b.StartCoroutine(routine);
                    }
                }
            }
            ForEachBehaviour(b => Messages.Send(b, "Update"));
            Scheduler.RunInvokes();
            Scheduler.RunCoroutines(false);
            foreach (Component c in components.ToList())
            {
                if (!c.destroyed && c is ITicked ticked && c.gameObject.activeInHierarchy)
                {
                    ticked.Tick();
                }
            }
            ForEachBehaviour(b => Messages.Send(b, "LateUpdate"));
            Scheduler.RunCoroutines(true);
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToList())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroys.Remove(pending);
                    if (!pending.Key.destroyed)
                    {
                        DestroyNow(pending.Key);
                    }
                }
            }
            Input.EndFrame();
            if (pendingLoad != null)
            {
                Action load = pendingLoad;
                pendingLoad = null;
                load();
            }
            SceneManagement.SceneManager.EndOfFrame();
        }

        static List<MonoBehaviour> Live()
        {
            return components.OfType<MonoBehaviour>().ToList();
        }

        static void ForEachBehaviour(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour b in Live())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    action(b);
                }
            }
        }
    }

    /// <summary>An engine component that advances with the frame (animation, audio).</summary>
    internal interface ITicked
    {
        void Tick();
    }

    /// <summary>Finds a message by name on the type and its base types, whatever its access.</summary>
    internal static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int argumentCount)
        {
            string key = type.FullName + ":" + name + ":" + argumentCount;
            MethodInfo found;
            if (cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argumentCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[key] = found;
            return found;
        }

        internal static void Send(Component target, string name, params object[] args)
        {
            Call(target, name, args);
        }

        internal static object Call(Component target, string name, object[] args)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }

    /// <summary>Coroutines and Invoke timers.</summary>
    internal static class Scheduler
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void Clear()
        {
            running.Clear();
            invokes.Clear();
        }

        internal static void Begin(Coroutine co)
        {
            if (!co.owner.gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + co.owner.name + "' is inactive!");
                co.Stop();
                return;
            }
            running.Add(co);
            co.Advance();
        }

        internal static void Remove(Coroutine co)
        {
            running.Remove(co);
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in running.ToList())
            {
                if (!co.finished && co.Ready(endOfFrame))
                {
                    co.Advance();
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToList())
            {
                if (i.owner.destroyed)
                {
                    invokes.Remove(i);
                    continue;
                }
                if (i.due > Time.time || !invokes.Contains(i))
                {
                    continue;
                }
                if (i.repeat > 0f)
                {
                    i.due += i.repeat;
                }
                else
                {
                    invokes.Remove(i);
                }
                Messages.Call(i.owner, i.method, new object[0]);
            }
        }
    }

    /// <summary>Copies objects for Instantiate and fills the serializer's empty fields.</summary>
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>A copy of the object's hierarchy at the original's place in the world, at the scene's root.</summary>
        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Engine.cloning = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source.transform, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                {
                    if (pair.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, (Component)pair.Value, map);
                    }
                }
                copy.name = source.name + "(Clone)";
                Engine.Register(copy);
                copy.transform.position = source.transform.position;
                copy.transform.rotation = source.transform.rotation;
            }
            finally
            {
                Engine.cloning = false;
            }
            if (!Engine.building && copy.activeInHierarchy)
            {
                Engine.Activated(copy);
            }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(Transform source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.gameObject.name, false);
            go.tag = source.gameObject.tag;
            go.layer = source.gameObject.layer;
            go.activeSelfFlag = source.gameObject.activeSelfFlag;
            go.transform.localPosition = source.localPosition;
            go.transform.localRotation = source.localRotation;
            go.transform.localScale = source.localScale;
            map[source.gameObject] = go;
            map[source] = go.transform;
            foreach (Component c in source.gameObject.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                Engine.ComponentAdded(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.children)
            {
                GameObject childCopy = CopyTree(child, map);
                childCopy.transform.parentTransform = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static bool IsEngineType(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
            {
                return false;
            }
            return f.IsPublic || f.IsDefined(typeof(SerializeField));
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsStatic || (!engine && !IsSerialized(f)))
                    {
                        continue;
                    }
                    object value = Remap(f.GetValue(source), map, engine);
                    if (f.IsInitOnly && value is IList list && f.GetValue(copy) is IList target)
                    {
                        target.Clear();
                        foreach (object item in list)
                        {
                            target.Add(item);
                        }
                        continue;
                    }
                    if (!f.IsInitOnly && (engine || value != Skip))
                    {
                        f.SetValue(copy, value == Skip ? f.GetValue(source) : value);
                    }
                }
            }
            if (source is Behaviour b)
            {
                ((Behaviour)copy).SetEnabledSilently(b.enabled);
            }
        }

        static readonly object Skip = new object();

        static object Remap(object value, Dictionary<Object, Object> map, bool engine)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type type = value.GetType();
            // Any struct is returned as it is, so a field holding the game's own struct is copied
            // even without [Serializable]; Unity's Instantiate leaves such a field at the value a
            // new instance starts with.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType)
            {
                return value;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map, engine), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    copy.Add(Remap(item, map, engine));
                }
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = Activator.CreateInstance(type, true);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        // Private fields without [SerializeField] are copied too, whereas Unity's
                        // serializer copies only the public and [SerializeField] fields of a
                        // nested [Serializable] class.
                        if (!f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            f.SetValue(copy, Remap(f.GetValue(value), map, engine));
                        }
                    }
                }
                return copy;
            }
            return engine ? value : Skip;
        }

        /// <summary>
        /// Like Unity's serializer, gives each null serialized list, array, string or [Serializable]
        /// class field an empty value.
        /// </summary>
        internal static void FillEmptySerializedFields(Component c)
        {
            for (Type t = c.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!IsSerialized(f) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Type ft = f.FieldType;
                    if (ft == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (ft.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft));
                    }
                    else if (ft.IsClass && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(ft))
                    {
                        f.SetValue(c, Activator.CreateInstance(ft, true));
                    }
                }
            }
        }
    }
}
