// A stand-in of the Unity engine, not Unity itself: the object model that the scripts call, written
// from their calls. Objects live in one static scene (Engine); a destroyed object compares equal to
// null, as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name;

        /// <summary>A copy of the original's object, its components and children, in the scene.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = source.CloneInto(null, map);
            foreach (Object made in map.Values)
                if (made is Component component)
                    component.RemapFields(map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.AwakeAll();
            return (T)map[original];
        }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject fits the cast here, so passing a component throws. Unity's Destroy
            // also removes a single component.
            if (obj != null)
                Engine.toDestroy.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            // The stub marks the root of any object handed in. Unity's DontDestroyOnLoad takes
            // only root objects and components on them, and warns on others.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>Every component of type T in the scene, in creation order.</summary>
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.objects)
                if (includeInactive || go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool inScene;
        bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            this.inScene = inScene;
            if (inScene)
                Engine.objects.Add(this);
        }

        /// <summary>Stand-in only: an object kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public Transform transform => (Transform)components[0];

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                AwakeAll();
        }

        /// <summary>
        /// A tag that is not defined just gives false here, whereas Unity reports an error for it.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            component.gameObject = this;
            components.Add(component);
            if (inScene && activeInHierarchy && component is MonoBehaviour behaviour)
                behaviour.Wake();
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default;
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            // A tag that is not defined gives null in this stub, and an empty array from
            // FindGameObjectsWithTag. Unity throws in both cases.
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy && go.Alive).ToArray();
        }

        /// <summary>Calls the method on every enabled behaviour of this object that has it.</summary>
        internal void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b && b.enabled)
                    b.Call(methodName, value);
        }

        internal void AwakeAll()
        {
            if (!inScene || !activeInHierarchy)
                return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour b)
                    b.Wake();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.AwakeAll();
        }

        internal GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
        {
            // A name already ending in (Clone) is kept as it is. Unity appends the suffix again,
            // so a copy of a copy gets a doubled suffix.
            var copy = new GameObject(name.EndsWith("(Clone)") || parent != null ? name : name + "(Clone)");
            map[this] = copy;
            map[transform] = copy.transform;
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                if (c is Transform)
                    continue;
                Component clone = c.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CloneInto(copy.transform, map);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal override bool Alive => gameObject.Alive;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                // Inactive objects are searched too. Unity's GetComponentInParent by default
                // returns components only from active objects.
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones included, and shares
        /// reference values such as lists between original and copy. Unity's Instantiate copies
        /// only serialized fields and gives the others their defaults.
        /// </summary>
        internal Component Copy() => (Component)MemberwiseClone();

        /// <summary>Points fields that referred into the copied hierarchy at the copies, as Unity's clone does.</summary>
        internal void RemapFields(Dictionary<Object, Object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (field.GetValue(this) is Object value && map.TryGetValue(value, out Object copy))
                        field.SetValue(this, copy);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;

        internal void Wake()
        {
            if (awoken)
                return;
            awoken = true;
            Call("Awake");
        }

        /// <summary>Calls a message by name, found on this class or a base class, public or not.</summary>
        internal void Call(string message, object value = null)
        {
            if (!methods.TryGetValue((GetType(), message), out MethodInfo method))
            {
                for (Type type = GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                    method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == message && m.GetParameters().Length <= 1);
                methods[(GetType(), message)] = method;
            }
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class ScriptableObject : Object { }
}
