// Stand-in for Unity's engine (not Unity itself): objects, components and their messages, with only
// the members that the game's scripts call and that the host needs to build and run scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A copy of the object and its children, named "X(Clone)"; references inside
        /// the copied hierarchy point at the copies.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = GameObject.Copy(original, copies);
            foreach (var component in copies.Values.OfType<Component>())
                for (var type = component.GetType(); type != null; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
            copy.transform.parentT = null;
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var made in copies.Values.OfType<GameObject>())
            {
                Engine.objects.Add(made);
                made.Awake();
            }
            Engine.Log("created " + copy.name + " at " + Engine.Format(copy.transform.position));
            return copy;
        }

        /// <summary>Removes a game object and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Unity's Destroy also removes a component or any other object passed to it; this stub
            // acts only on game objects and ignores anything else.
            if (obj is GameObject gameObject)
                Engine.dying.Add(gameObject);
        }

        /// <summary>
        /// Unity accepts a component here and keeps its game object; this stub casts the argument
        /// to GameObject, so passing a component throws InvalidCastException.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistent = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool activeSelf = true, persistent;
        internal List<Component> components = new List<Component>();
        Transform ownTransform;

        /// <summary>As in Unity, a destroyed object's transform can't be reached.</summary>
        public Transform transform => destroyed ? throw new InvalidOperationException("The GameObject " + name + " has been destroyed but is still used.") : ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform { gameObject = this };
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Awake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            Engine.Log((value ? "shown " : "hidden ") + name);
            // Unity also sends OnEnable and OnDisable when activity changes; this stub only sends
            // Awake to behaviours that haven't had it yet.
            foreach (var child in Descendants())
                child.Awake();
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && !g.destroyed && g.activeInHierarchy).ToArray();

        internal IEnumerable<GameObject> Descendants() =>
            ownTransform.children.SelectMany(c => c.gameObject.Descendants()).Prepend(this);

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        /// <summary>Unity calls Awake once, when a script's object is first active.</summary>
        internal void Awake()
        {
            if (!activeInHierarchy)
                return;
            foreach (var behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                behaviour.Send("Awake");
            }
        }

        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copies[original] = copy;
            copy.components = original.components.Select(c => c.Copy(copies)).ToList();
            copy.ownTransform = (Transform)copies[original.ownTransform];
            copy.ownTransform.children = new List<Transform>();
            foreach (var child in original.ownTransform.children)
                copy.ownTransform.children.Add(Copy(child.gameObject, copies).ownTransform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(Dictionary<Object, Object> copies)
        {
            var copy = (Component)MemberwiseClone();
            if (copy is MonoBehaviour behaviour)
                behaviour.awoken = behaviour.started = false;
            copies[this] = copy;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // Unlike Unity, the parent's scale plays no part in world position here; only its
            // position and rotation do.
            get => parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition;
            set => localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        /// <summary>Moves in the transform's own space.</summary>
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method of that name, private ones too unless only a public one
        /// will do; an exception is printed and the game goes on, as in Unity's console.</summary>
        internal bool Send(string message, object argument = null, bool publicOnly = false)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | (publicOnly ? 0 : BindingFlags.NonPublic));
            if (method == null)
                return false;
            try
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + " in " + GetType().Name + "." + message + ": " + e.Message);
            }
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
