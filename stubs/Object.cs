// Stands in for Unity's objects: Object, GameObject, Component, MonoBehaviour and Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Mirrors Unity's object model in memory: GameObjects register in Engine.objects, a Transform
    /// is always the first component, and destroyed objects compare equal to null. Unlike Unity,
    /// Transform holds only a position, with no rotation or scale, and a child's world position is
    /// its parent's plus its local one.
    /// </summary>
    public class Object
    {
        internal virtual bool Destroyed
        {
            get { return false; }
        }

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Destroyed;
            bool bNull = b is null || b.Destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o && this == o;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Destroys the object with its children at once.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            // Unity delays destruction until after the current update loop; here the object and
            // its children are gone at once.
            obj.destroyed = true;
            Engine.objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform child in obj.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
        }

        public static void Destroy(GameObject obj, float seconds)
        {
            Engine.Schedule(obj, seconds, () => Destroy(obj));
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.persistent = true;
        }

        /// <summary>Copies the whole object of the original into the scene and returns the copy's matching part.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unlike Unity, the rotation argument is ignored. Copied script fields also keep
            // pointing at the original's objects, whereas Unity redirects references inside the
            // copied hierarchy to the copy.
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy(null);
            copy.transform.position = position;
            Engine.Wake(copy);
            if (original is GameObject)
            {
                return (T)(Object)copy;
            }
            return (T)(Object)copy.components[source.components.IndexOf((Component)(Object)original)];
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Scene.SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true, destroyed, persistent, prefab;

        /// <summary>A RectTransform asked for takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        internal override bool Destroyed
        {
            get { return destroyed; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        internal bool ActiveInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.ActiveInHierarchy); }
        }

        internal GameObject Root
        {
            get { return transform.parent is null ? this : transform.parent.gameObject.Root; }
        }

        internal bool InScene
        {
            get { return !destroyed && !Root.prefab; }
        }

        public void SetActive(bool value)
        {
            // Unlike Unity, activating an object does not run its pending Awake or OnEnable; only
            // the flag changes.
            active = value;
        }

        /// <summary>Awake runs when a script is added to an active object of the scene.</summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour && InScene && ActiveInHierarchy)
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the method on every script of the object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // Unity's default logs an error when no script has the method; here a missing method
            // is ignored.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Send(script, methodName, value);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.prefab = copy.persistent = false;
            copy.components = components.Select(c => c.Copy(copy)).ToList();
            Engine.objects.Add(copy);
            copy.transform.SetParent(parent, false);
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool Destroyed
        {
            get { return gameObject.Destroyed; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the method after that many seconds of scaled time, unless the object is destroyed first.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, () => Engine.Send(this, methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
            copy.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPosition;
        public Vector3 up = new Vector3(0, 1, 0);

        public Vector3 position
        {
            get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        internal override Component Copy(GameObject owner)
        {
            Transform copy = (Transform)base.Copy(owner);
            copy.children = new List<Transform>();
            copy.parentTransform = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
