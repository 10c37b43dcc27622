// Stand-in for Unity's UnityEngine.Component and UnityEngine.Behaviour (not the engine):
// a part of a GameObject, reaching its object, transform and sibling components.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        internal static Component Create(Type type, GameObject go)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: " + type + " is not a component type that can be added");
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            return c;
        }

        // Whether a placeholder may grow a component of this type when asked for it.
        internal static bool CanCreate(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)
                && type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static T[] ToArray<T>(Component[] found)
        {
            var result = new T[found.Length];
            for (int i = 0; i < found.Length; i++)
                result[i] = (T)(object)found[i];
            return result;
        }

        internal static T[] ToArray<T>(List<Component> found) { return ToArray<T>(found.ToArray()); }

        public GameObject gameObject { get { return owner; } }

        public Transform transform { get { return owner != null ? owner.transform : null; } }

        // Unity 4's shortcuts to the object's components. The renderer is the one attached, null if
        // none (as Unity documents it): a placeholder grows none, so code telling art from other hits
        // by its renderer (CFightRaycast: UI buttons' colliders have none) sees what the prefab holds.
        public Renderer renderer { get { return owner != null ? (Renderer)owner.FindComponent(typeof(Renderer)) : null; } }

        /// <summary>
        /// On a placeholder object, GetComponent here adds a missing component whose type can be
        /// made, so these shortcuts can give a new component where Unity, which never adds one,
        /// would give null.
        /// </summary>
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public Collider collider { get { return GetComponent<Collider>(); } }

        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        public Camera camera { get { return GetComponent<Camera>(); } }

        public GUIText guiText { get { return GetComponent<GUIText>(); } }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }

        /// <summary>
        /// On a placeholder, a missing component may be grown on a new child object named after the
        /// type, where Unity would give null.
        /// </summary>
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }

        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }

        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }

        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

        public Component GetComponentInParent(Type type) { return owner.GetComponentInParent(type); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }

        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                    return;
                enabledFlag = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledFlag && owner != null && owner.activeInHierarchy; } }
    }
}
