// Plain stand-in for the Unity engine, which can't be had here: objects, components and
// behaviours, with only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A copy of the original's whole object, at the given place; it starts active.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var component = original as Component;
            var copy = Copy(component != null ? component.gameObject : (GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return component != null ? copy.GetComponent(component.GetType()) : copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
                if (!(component is Transform))
                    copy.Attach(component.Clone());
            foreach (var child in source.transform.children.ToArray())
                Copy(child.gameObject, copy.transform).active = child.gameObject.self;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            var go = obj as GameObject;
            if (go != null)
                Engine.Destroy(go, t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool destroyed;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>Set: the object's own flag. Get: whether it and all its parents are active.</summary>
        public bool active
        {
            get { return self && !destroyed && (transform.parent == null || transform.parent.gameObject.active); }
            set { self = value; }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>This object's components of the type and those of its active children.</summary>
        public Component[] GetComponentsInChildren(Type type)
        {
            var found = components.FindAll(type.IsInstanceOfType);
            foreach (var child in transform.children)
                if (child.gameObject.active)
                    found.AddRange(child.gameObject.GetComponentsInChildren(type));
            return found.ToArray();
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

        /// <summary>Calls the named method on each behaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!active)
                return;
            // A behaviour without the method is skipped silently; Unity's SendMessage by default
            // logs an error when nothing receives the message.
            foreach (var behaviour in components.ToArray())
                if (behaviour is MonoBehaviour)
                    Engine.Call((MonoBehaviour)behaviour, methodName, value);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity also takes a path with '/' to walk down the
            // hierarchy.
            return Engine.objects.Find(o => o.name == name && o.active);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        /// <summary>Stands for the GameObject's flag, as in Unity 4.</summary>
        public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public AudioSource audio { get { return gameObject.audio; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Animation animation { get { return gameObject.animation; } }

        internal virtual Component Clone()
        {
            // A shallow copy: fields that refer to objects in the original hierarchy still point
            // at the originals, while Unity's Instantiate redirects such references to the copies.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.started = false;
            return copy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
            // Always null; Unity returns a Coroutine that can be yielded or stopped.
            return null;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
        }
    }

    public class Coroutine
    {
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>Setting it keeps the local values.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            // Leaves out localScale at every level; Unity's TransformPoint also scales the point.
            return position + rotation * point;
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            var turn = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }
    }
}
