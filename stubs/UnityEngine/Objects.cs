// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with the members the project calls. The frame loop lives in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        string m_Name;
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && !Alive(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static Object Instantiate(Object original)
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)original;
            return Instantiate(original, src.transform.position, Quaternion.identity);
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation. The overload without a position also does not copy the original's rotation, as
        /// Unity does.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject src = original is Component c ? c.gameObject : (GameObject)original;
            return Engine.Clone(src, original, position);
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // A child object is silently left alone in this stub, while Unity warns that only root
            // objects can be kept across loads.
            if (go != null && go.transform.parent == null)
                go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.Objects())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T g) return g;
                T found = go.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, keep, isPrefab;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool withTransform)
        {
            this.name = name;
            if (withTransform)
                Attach(new Transform());
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
                Engine.Awaken(this);
            else if (was && !activeInHierarchy)
                Engine.StopCoroutinesUnder(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Engine.InitFields(c);
            Attach(c);
            if (!Engine.building && !isPrefab && activeInHierarchy)
                Engine.CallAwake(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !c.destroyed)
                    Engine.Send(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>Called on a copy made by Instantiate, to copy state that is not a plain field.</summary>
        internal virtual void OnCopied() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Changing enabled calls no OnEnable or OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }
        public void Invoke(string methodName, float time) { Engine.AddTimer(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddTimer(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentField;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentField; }
            set
            {
                Vector3 world = position;
                if (parentField != null) parentField.children.Remove(this);
                parentField = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // World position is the parent's world position plus the local one, ignoring the
            // parent's rotation and scale, unlike Unity.
            get { return parentField == null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField == null ? value : value - parentField.position; }
        }

        public int childCount { get { return children.Count; } }

        public bool IsChildOf(Transform parent)
        {
            return this == parent || (parentField != null && parentField.IsChildOf(parent));
        }

        public Transform GetChild(int index)
        {
            // Unity throws UnityException here rather than IndexOutOfRangeException.
            if (index < 0 || index >= children.Count)
                throw new IndexOutOfRangeException("Transform child out of bounds");
            return children[index];
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;
        internal bool waitFixed;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }
}
