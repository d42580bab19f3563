// Stand-in for the Unity engine (no renderer): objects, the GameObject hierarchy, components and
// their lifecycle, as far as the game's scripts use them. EngineHost runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field that the engine copies when the object is instantiated.
    /// </summary>
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Instantiate here calls neither method; Unity's Instantiate runs both callbacks while it
    /// copies an object.
    /// </summary>
    public interface ISerializationCallbackReceiver
    {
        void OnBeforeSerialize();
        void OnAfterDeserialize();
    }

    /// <summary>
    /// Equality is plain reference equality here, and there is no Destroy; Unity's Object overloads
    /// == so that a destroyed object also compares equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// First component of the type on an object that is active in the hierarchy, or null.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject gameObject in GameObject.ActiveObjects())
            {
                foreach (Component component in gameObject.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the object with its children and components. References that pointed inside the
        /// original, listeners of events included, point at the copy's own parts.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Object originalObject = original;
            // A null original throws NullReferenceException here, and an Object that is neither a
            // GameObject nor a Component throws InvalidCastException; Unity throws
            // ArgumentException for null and can also copy other Object types.
            GameObject source = originalObject is Component ? ((Component)originalObject).gameObject : (GameObject)originalObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            copy.RefreshLifecycle();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name, source.transform is RectTransform);
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.AttachTo(parent);
            }
            foreach (Component component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component clone = (Component)Activator.CreateInstance(component.GetType());
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
            {
                ((Behaviour)copy).enabledFlag = ((Behaviour)source).enabledFlag;
            }
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Any public or SerializeField field is copied whatever its type, a Dictionary
                    // included; Unity's Instantiate copies only fields of types it can serialize.
                    if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    field.SetValue(copy, Remap(field.GetValue(source), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped))
            {
                return mapped;
            }
            if (value is UnityEventBase)
            {
                return ((UnityEventBase)value).CloneWith(target => Remap(target, map));
            }
            if (value is Array)
            {
                Array array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(Remap(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                {
                    list.Add(Remap(item, map));
                }
                return list;
            }
            // Other reference values, such as an instance of a plain serializable class, end up
            // shared by the original and the copy; Unity gives the copy its own instance.
            return value;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Objects without a parent, in the order they were made or unparented.
        /// </summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; internal set; } = true;
        private readonly Transform ownTransform;

        /// <summary>
        /// The object gets a RectTransform, not the plain Transform that Unity's new GameObject
        /// gets.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool isRect)
        {
            this.name = name;
            ownTransform = isRect ? new RectTransform() : new Transform();
            Attach(ownTransform);
            roots.Add(this);
        }

        public Transform transform { get { return ownTransform; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Flags the whole subtree first, then gives each component its Awake, OnEnable or
        /// OnDisable, as Unity does.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            RefreshLifecycle();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in components)
            {
                if (component.GetType().Name == type)
                {
                    return component;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            RefreshLifecycle();
            return component;
        }

        /// <summary>
        /// First object of that name that is active in the hierarchy, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in ActiveObjects())
            {
                // Only whole names match; Unity's Find also accepts a slash-separated path of
                // parent and child names.
                if (gameObject.name == name)
                {
                    return gameObject;
                }
            }
            return null;
        }

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        /// <summary>
        /// Every object active in the hierarchy, parents before children, in sibling order.
        /// </summary>
        internal static List<GameObject> ActiveObjects()
        {
            var result = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                root.CollectActive(result);
            }
            return result;
        }

        void CollectActive(List<GameObject> result)
        {
            if (!activeSelf)
            {
                return;
            }
            result.Add(this);
            foreach (Transform child in ownTransform.children.ToArray())
            {
                child.gameObject.CollectActive(result);
            }
        }

        internal void RefreshLifecycle()
        {
            var subtree = new List<GameObject>();
            CollectAll(subtree);
            foreach (GameObject gameObject in subtree)
            {
                foreach (Component component in gameObject.components.ToArray())
                {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null)
                    {
                        behaviour.RefreshState();
                    }
                }
            }
        }

        void CollectAll(List<GameObject> result)
        {
            result.Add(this);
            foreach (Transform child in ownTransform.children.ToArray())
            {
                child.gameObject.CollectAll(result);
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                enabledFlag = value;
                var behaviour = this as MonoBehaviour;
                if (behaviour != null && owner != null)
                {
                    behaviour.RefreshState();
                }
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        internal bool awoken;
        internal bool onEnableCalled;
        internal bool started;

        /// <summary>
        /// Runs the routine at once up to its first yield; EngineHost resumes it on later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", name));
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            EngineHost.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal void RefreshState()
        {
            if (owner.activeInHierarchy)
            {
                if (!awoken)
                {
                    awoken = true;
                    SendMessage("Awake");
                }
                if (isActiveAndEnabled && !onEnableCalled)
                {
                    onEnableCalled = true;
                    SendMessage("OnEnable");
                }
            }
            if (!isActiveAndEnabled && onEnableCalled)
            {
                onEnableCalled = false;
                SendMessage("OnDisable");
            }
            if (!owner.activeInHierarchy)
            {
                EngineHost.coroutines.RemoveAll(coroutine => coroutine.owner == this);
            }
        }

        /// <summary>
        /// Calls the method of that name, public or private, as Unity does; an exception is logged
        /// and the caller goes on.
        /// </summary>
        internal void SendMessage(string method, params object[] arguments)
        {
            // Only this component is searched, and nothing is logged when no method matches;
            // Unity's SendMessage calls the method on every MonoBehaviour of the game object and
            // by default logs an error when none has it.
            MethodInfo info = FindMessage(GetType(), method, arguments.Length);
            if (info == null)
            {
                return;
            }
            try
            {
                info.Invoke(this, arguments);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static MethodInfo FindMessage(Type type, string method, int argumentCount)
        {
            string key = type.FullName + "." + method;
            MethodInfo info;
            if (!messages.TryGetValue(key, out info))
            {
                for (Type current = type; info == null && current != typeof(MonoBehaviour); current = current.BaseType)
                {
                    foreach (MethodInfo candidate in current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == method && candidate.GetParameters().Length == argumentCount)
                        {
                            info = candidate;
                        }
                    }
                }
                messages[key] = info;
            }
            return info;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        /// <summary>
        /// Scale is the only spatial state a Transform holds here; Unity's Transform also has
        /// position and rotation.
        /// </summary>
        [SerializeField]
        private Vector3 scale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// There are no world positions here, so worldPositionStays changes nothing.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            AttachTo(parent);
            gameObject.RefreshLifecycle();
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? GameObject.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = parentTransform == null ? null : parentTransform.children;
            if (siblings == null)
            {
                GameObject.roots.Remove(gameObject);
                GameObject.roots.Insert(Math.Max(0, Math.Min(index, GameObject.roots.Count)), gameObject);
                return;
            }
            siblings.Remove(this);
            siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        internal void AttachTo(Transform parent)
        {
            if (parentTransform == null)
            {
                GameObject.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent == null)
            {
                GameObject.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
        }
    }

    /// <summary>
    /// Pivot in the middle, so rect spans sizeDelta around the origin.
    /// </summary>
    public class RectTransform : Transform
    {
        [SerializeField]
        private Vector2 position;
        [SerializeField]
        private Vector2 size = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 sizeDelta
        {
            get { return size; }
            set { size = value; }
        }

        public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal object waitingFor;
        internal int yieldFrame;
        internal float yieldTime;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    Finish();
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Finish();
                return;
            }
            waitingFor = routine.Current;
            yieldFrame = Time.frameCount;
            yieldTime = Time.realtimeSinceStartup;
        }

        void Finish()
        {
            done = true;
            EngineHost.coroutines.Remove(this);
        }

        internal bool IsReady(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame)
            {
                return false;
            }
            if (waitingFor is WaitForSeconds)
            {
                // Counts real time here; Unity's WaitForSeconds counts scaled game time, so
                // Time.timeScale lengthens or shortens the wait there.
                return Time.realtimeSinceStartup - yieldTime >= ((WaitForSeconds)waitingFor).seconds;
            }
            if (waitingFor is WWW)
            {
                return ((WWW)waitingFor).isDone;
            }
            if (waitingFor is Coroutine)
            {
                return ((Coroutine)waitingFor).done;
            }
            return Time.frameCount > yieldFrame;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
