// Stand-in for the Unity engine (UnityEngine): objects, components and the messages between them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string ownName = "";
        internal bool destroyed;
        /// <summary>
        /// Each object keeps its own name here, so a component's name is not its GameObject's name
        /// as it is in Unity.
        /// </summary>
        public string name { get => ownName; set => ownName = value; }
        /// <summary>
        /// Only this conversion treats a destroyed object as gone; unlike Unity, which overloads
        /// ==, comparing a destroyed object with null here gives false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        // Clones the whole object of original with its children and components; references
        // inside the copy point at the copy. The clone wakes like any new object.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = source.Clone(null, map);
            clone.name = source.name + "(Clone)";
            foreach (object copy in map.Values)
                for (Type t = copy.GetType(); t != typeof(Component) && copy is Component; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(copy) is object v && !(v is ValueType) && map.TryGetValue(v, out object mapped))
                            f.SetValue(copy, mapped);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Wake(clone);
            return (Object)map[original];
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, prefab;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // Unity's serializer gives every serializable nested-class field an instance.
            foreach (FieldInfo f in type.GetFields())
                if (f.GetValue(c) == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.IsClass && !f.FieldType.IsArray
                    && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Message(new[] { this }, methodName, value, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Message(Tree(), methodName, value, options);

        static void Message(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (Engine.Method(c.GetType(), methodName) is MethodInfo m)
                        {
                            received = true;
                            Engine.Call(c, m, value);
                        }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // This object and its active children, depth first.
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject>();
            if (activeInHierarchy)
            {
                list.Add(this);
                foreach (Transform child in transform.children)
                    list.AddRange(child.gameObject.Tree());
            }
            return list;
        }

        internal GameObject Clone(Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
                if (c != transform)
                {
                    Component copy = c.Copy();
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[c] = copy;
                }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(go.transform, map);
            return go;
        }

        /// <summary>
        /// A tag that is not defined gives null here, or an empty array below, unlike Unity, which
        /// throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        /// <summary>
        /// Takes only the first matching component of each active object, where Unity returns every
        /// matching component.
        /// </summary>
        public Component[] GetComponentsInChildren(Type type) =>
            gameObject.Tree().ConvertAll(go => go.GetComponent(type)).FindAll(c => c != null).ToArray();

        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            gameObject.BroadcastMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => gameObject.BroadcastMessage(methodName, null, options);

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: changing it runs no OnEnable or OnDisable, as setting the property
        /// does in Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        /// <summary>
        /// Returns nothing, where Unity returns a Coroutine.
        /// </summary>
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, Engine.Method(GetType(), methodName), null));
        public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        // Unlike Unity, a new parent keeps the local position, not the world one.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * Vector3.forward;
        public Transform root => parent == null ? this : parent.root;
        public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class HideInInspector : Attribute { }
}
