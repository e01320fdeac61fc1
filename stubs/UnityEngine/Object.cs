// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members that the scripts, the example and the
// tests call. The frame loop that sends the messages is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // False for null and for a destroyed object, as the scripts' "if (obj)" expects.
        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = original is GameObject go ? go.transform : ((Component)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Activate(copy);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        // Marks a GameObject to be destroyed at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Any object other than a GameObject is ignored. Unity's Destroy also removes
            // components.
            if (obj is GameObject go && !Engine.doomed.Contains(go)) Engine.doomed.Add(go);
        }

        // Host side: the active scene components of a type, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        /// <summary>
        /// Any string is accepted here, unlike Unity, which throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider2D collider2D => GetComponent<Collider2D>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here. Unity throws instead.
            return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            List<GameObject> before = Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            if (Engine.loading || !Engine.scene.Contains(this)) return;
            if (value) Engine.Activate(this);
            else foreach (GameObject g in before) Engine.Send(g, "OnDisable");
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            // While a scene loads, Awake waits until the builder finishes. Unity calls Awake at
            // once when a component is added to an active object.
            if (Engine.scene.Contains(this) && !Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Subtree()));
        }

        // A copy with its children and components, each component with its own lists and dictionaries.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : "")) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (Component c in components.Skip(1)) copy.components.Add(c.CloneFor(copy));
            foreach (Transform child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awake, started;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Rigidbody2D rigidbody2D => gameObject.rigidbody2D;
        public Renderer renderer => gameObject.renderer;
        public Collider2D collider2D => gameObject.collider2D;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            // A memberwise copy carries every field, private unserialized ones included. Unity's
            // Instantiate copies only serialized fields.
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awake = c.started = false;
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(this) is ICollection list && f.FieldType.IsGenericType) f.SetValue(c, Activator.CreateInstance(f.FieldType, list));
            return c;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the named coroutine up to its first yield now; Engine resumes it after each Update.
        public void StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            Engine.Resume(new Engine.Routine { owner = this, steps = (IEnumerator)m.Invoke(this, null) });
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        // Children follow their parent's position; rotations stay each object's own.
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = new Quaternion(angle * Math.Sign(axis.z));
            position = point + turn * (position - point);
            rotation = new Quaternion(rotation.z + turn.z);
        }
    }
}
