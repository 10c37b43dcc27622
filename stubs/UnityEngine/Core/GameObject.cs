// Stand-in for Unity's UnityEngine.GameObject (not the engine): a named, tagged object holding
// components and a Transform, activated and deactivated as Unity does.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // A prefab loaded as an asset (and its children): not in the scene, gets no messages.
        internal bool isAsset;
        // A placeholder from Resources.Load (or grown under one): missing children and components appear when asked for.
        internal bool isPlaceholder;
        // A placeholder's object whose children are only those its prefab's view names: none grows under it.
        internal bool closedChildren;
        internal bool keptOnLoad;
        Transform transformRef;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, Host.CreatingAssets) { }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            isAsset = asAsset;
            transformRef = (Transform)AttachComponent(typeof(Transform));
            if (!isAsset)
                Host.Register(this);
        }

        public Transform transform { get { return transformRef; } }

        public GameObject gameObject { get { return this; } }

        // Unity 4's shortcuts to the object's components.
        public Camera camera { get { return GetComponent<Camera>(); } }

        // The renderer attached, null if none: a placeholder grows none (see Component.renderer).
        public Renderer renderer { get { return (Renderer)FindComponent(typeof(Renderer)); } }

        public string tag
        {
            get { return tagValue; }
            set { tagValue = value ?? "Untagged"; }
        }

        public int layer { get; set; }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || isDestroyed)
                    return false;
                for (Transform t = transformRef; t != null; t = t.parentRef)
                    if (!t.gameObject.activeSelfFlag)
                        return false;
                return true;
            }
        }

        public bool CompareTag(string tag) { return tagValue == tag; }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            Lifecycle.ChangeActive(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Adds the components it requires ([RequireComponent]) first, then the component; Awake and
        // OnEnable follow at once if the object is active.
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (required.m_Type0 != null && !required.m_Type0.IsAbstract && FindComponent(required.m_Type0) == null)
                    AddComponent(required.m_Type0);
            Component c = AttachComponent(componentType);
            if (isPlaceholder)
                WireOwnWidgets(c);
            Lifecycle.Added(c);
            return c;
        }

        // A placeholder's script gets, in its public widget fields (an NGUI UIWidget type) that the
        // prefab would have wired, the object's own widget of that type, grown as asked for (e.g. a
        // one-image button's sprite).
        void WireOwnWidgets(Component c)
        {
            if (!(c is MonoBehaviour))
                return;
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                bool widget = false;
                for (Type t = f.FieldType; t != null && !widget; t = t.BaseType)
                    widget = t.Name == "UIWidget";
                if (widget && !f.FieldType.IsAbstract && f.GetValue(c) == null)
                    f.SetValue(c, GetComponent(f.FieldType));
            }
        }

        // Creates the component on this object without sending it any message.
        internal Component AttachComponent(Type componentType)
        {
            Component c = Component.Create(componentType, this);
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !isAsset)
                Host.RegisterBehaviour(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                    return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component found = FindComponent(type);
            if (found != null)
                return found;
            Type grown;
            if (!Host.PlaceholderComponents.TryGetValue(type, out grown))
                grown = type;
            if (isPlaceholder && !isDestroyed && Component.CanCreate(grown))
                return AddComponent(grown);
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                if (c.GetType().Name == type && !c.isDestroyed)
                    return c;
            return null;
        }

        internal void CollectComponents(Type type, List<Component> result)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.isDestroyed)
                    result.Add(c);
        }

        public T[] GetComponents<T>() { return Component.ToArray<T>(GetComponents(typeof(T))); }

        public Component[] GetComponents(Type type)
        {
            var result = new List<Component>();
            CollectComponents(type, result);
            return result.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            transformRef.CollectInChildren(type, includeInactive, result, true);
            if (result.Count > 0)
                return result[0];
            // A placeholder grows it on a blank child named after the type, as the prefab would have held it.
            if (isPlaceholder && !closedChildren && !isDestroyed && Component.CanCreate(type) && (includeInactive || isAsset || activeInHierarchy))
                return transformRef.FindPath(type.Name, true).gameObject.AddComponent(type);
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Component.ToArray<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var result = new List<Component>();
            transformRef.CollectInChildren(type, includeInactive, result, false);
            return result.ToArray();
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public Component GetComponentInParent(Type type)
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!t.gameObject.activeInHierarchy && !isAsset)
                    continue;
                foreach (Component c in t.gameObject.components)
                    if (type.IsInstanceOfType(c) && !c.isDestroyed)
                        return c;
            }
            return null;
        }

        // Calls the method of that name (any access level) on every component of the object;
        // an inactive object gets no message, as in Unity.
        public void SendMessage(string methodName) { Send(methodName, null, false, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { Send(methodName, value, true, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options); }

        void Send(string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (!activeInHierarchy)
                return;
            if (!Messages.SendToObject(this, methodName, value, hasValue) && options == SendMessageOptions.RequireReceiver)
                Host.Log("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        // Finds an active object by name, or by path "a/b" (a leading "/" means a root object).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            bool rootOnly = name.StartsWith("/");
            string path = rootOnly ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject go in Host.LiveObjectsNow())
            {
                if (go.name != first || !go.activeInHierarchy)
                    continue;
                if (rootOnly && go.transformRef.parentRef != null)
                    continue;
                if (slash < 0)
                    return go;
                Transform found = go.transformRef.FindPath(path.Substring(slash + 1), false);
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Host.LiveObjectsNow())
                if (go.tagValue == tag && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var result = new List<GameObject>();
            foreach (GameObject go in Host.LiveObjectsNow())
                if (go.tagValue == tag && go.activeInHierarchy)
                    result.Add(go);
            return result.ToArray();
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
