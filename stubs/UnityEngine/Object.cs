// A stand-in for the Unity engine: objects, components, transforms and behaviours, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of all engine objects; prints as "name (Type)".
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public override string ToString() => name + " (" + GetType().Name + ")";

        /// <summary>
        /// Copies the object's GameObject with its children into the scene and gives back the copy of the object.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.Copy(map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            Engine.roots.Add(copy);
            var behaviours = map.Where(pair => pair.Key is MonoBehaviour).ToList();
            foreach (var (from, to) in behaviours)
            {
                foreach (var field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value);
                }
            }
            foreach (var pair in behaviours)
            {
                Engine.Send((Component)pair.Value, "Awake");
            }
            return map[original];
        }

        /// <summary>
        /// Takes the object out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);
    }

    /// <summary>
    /// An object in the scene: a transform, components and children.
    /// </summary>
    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.roots.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            return transform.children.Select(child => child.gameObject.GetComponentInChildren<T>())
                .Prepend(GetComponent<T>()).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// Attaches a new component and wakes it at once.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }

        public static GameObject FindWithTag(string tag) => Engine.Scene(false).FirstOrDefault(g => g.tag == tag);

        /// <summary>
        /// Copies this object and its children outside the scene; behaviours are made anew.
        /// </summary>
        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = Engine.Prefab(name);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components)
            {
                var made = component is MonoBehaviour
                    ? (Component)Activator.CreateInstance(component.GetType())
                    : component.Clone();
                made.gameObject = copy;
                copy.components.Add(made);
                map[component] = made;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }
    }

    /// <summary>
    /// A part attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => GetComponent<Renderer>();

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone() => (Component)MemberwiseClone();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// Position and hierarchy; the world position is the parent's plus the local one.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var world = position;
            Detach();
            parentTransform = newParent;
            if (newParent == null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public void Translate(Vector3 translation) => position += translation;

        /// <summary>
        /// Takes this object out of its parent's children, or out of the scene's roots.
        /// </summary>
        internal void Detach()
        {
            if (parentTransform == null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
        }
    }

    /// <summary>
    /// A UI element's rectangle.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// A script: the engine calls its Awake, Start, Update and physics messages by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;
        internal readonly List<(IEnumerator routine, float until, int frame)> routines = new();

        /// <summary>
        /// Runs the routine to its first yield now, then on from frame to frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                var wait = routine.Current as WaitForSeconds;
                routines.Add((routine, Time.time + (wait?.seconds ?? 0), Time.frameCount));
            }
        }
    }

    /// <summary>
    /// A data asset, made with new.
    /// </summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>
    /// Pauses a coroutine for that much game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HideInInspector : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
