// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour (UnityEngine), for
// building and running the game's scripts without Unity. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId = 1;
        readonly int instanceId = nextId++;
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        public override string ToString()
        {
            // Only the short type name is shown here; Unity shows the namespace-qualified one,
            // such as UnityEngine.GameObject.
            return name + " (" + GetType().Name + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : ReferenceEquals(other, null) && destroyed;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj))
            {
                Engine.ScheduleDestroy(obj, t);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        /// <summary>
        /// Any string can be stored here, whereas Unity throws when a tag is set that is not
        /// defined in its tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (register)
            {
                Engine.Register(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed)
                {
                    return false;
                }
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.activeSelfFlag)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfFlag = value;
            bool isActive = activeInHierarchy;
            if (wasActive && !isActive)
            {
                Engine.Deactivated(this);
            }
            else if (!wasActive && isActive)
            {
                Engine.Activated(this);
            }
        }

        /// <summary>
        /// A tag that is not defined simply compares unequal in this stub; Unity reports an error
        /// for such a tag.
        /// </summary>
        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(transform, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.gameObject.GetComponents<T>());
            foreach (Transform child in t.children.ToList())
            {
                Collect(child, found, includeInactive);
            }
        }

        /// <summary>
        /// Every parent is searched here, inactive ones too, whereas Unity's GetComponentInParent
        /// skips inactive GameObjects unless asked to include them; Collider.attachedRigidbody
        /// relies on this walk.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !(c is Object o && o == null))
                {
                    return c;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Cloner.FillEmptySerializedFields(c);
            components.Add(c);
            foreach (object attribute in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type named by RequireComponent is added here; Unity honours every
                // type the attribute can name, up to three.
                Type required = ((RequireComponent)attribute).m_Type0;
                if (GetComponent(required) == null)
                {
                    AddComponent(required);
                }
            }
            Engine.ComponentAdded(c);
            return c;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// Only an exact name match is found here; Unity also treats a name containing '/' as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
            internal set { owner = value; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return owner.tag == value;
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }

        internal void SetEnabledSilently(bool value)
        {
            enabledFlag = value;
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && owner != null && owner.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool onEnableCalled;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            coroutines.Add(co);
            Scheduler.Begin(co);
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.Runs(routine))
                {
                    co.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                co.Stop();
            }
        }

        public void Invoke(string methodName, float time)
        {
            Scheduler.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Scheduler.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Scheduler.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Scheduler.CancelInvoke(this, methodName);
        }
    }
}
