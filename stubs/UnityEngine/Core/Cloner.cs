// Part of the Unity stand-in (not the engine): Object.Instantiate. A GameObject is cloned with its
// whole hierarchy and components; fields are copied as Unity serializes them (the game's public or
// [SerializeField] fields; every field of the engine's and NGUI's stand-ins, which mark none), and
// references to objects inside the cloned hierarchy point to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        class ByReference : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Clones original (a GameObject, a component's GameObject, or another object shallowly).
        // At the root, in world space unless a parent is given with inWorldSpace false; position and
        // rotation, when given, replace the original's. Awake/OnEnable follow once all is copied.
        internal static Object Clone(Object original, Transform parent, bool inWorldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            Component component = original as Component;
            GameObject go = component != null ? component.gameObject : original as GameObject;
            if (go == null)
                return original.ShallowCopy();

            var map = new Dictionary<Object, Object>(new ByReference());
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CopyTree(go, map, pairs);
            clone.name = go.name + "(Clone)";
            foreach (var pair in pairs)
                CopyFields(pair.Key, pair.Value, map);

            Transform source = go.transform, target = clone.transform;
            if (parent != null)
            {
                target.parentRef = parent;
                parent.children.Add(target);
            }
            if (parent == null || inWorldSpace)
            {
                target.position = source.position;
                target.rotation = source.rotation;
            }
            if (position.HasValue)
                target.position = position.Value;
            if (rotation.HasValue)
                target.rotation = rotation.Value;
            Lifecycle.HierarchyChanged(clone, false);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            copy.isPlaceholder = source.isPlaceholder;
            copy.closedChildren = source.closedChildren;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.isDestroyed)
                    continue;
                Component cc = copy.AttachComponent(c.GetType());
                Behaviour b = c as Behaviour;
                if (b != null)
                    ((Behaviour)cc).enabledFlag = b.enabledFlag;
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.children)
            {
                if (child.isDestroyed)
                    continue;
                GameObject childCopy = CopyTree(child.gameObject, map, pairs);
                childCopy.transform.parentRef = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static bool IsCoreType(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "NGUI";
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && !IsCoreType(t); t = t.BaseType)
            {
                bool standIn = IsStandIn(t);
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Copied(f, standIn))
                        continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
            }
        }

        // Whether Unity would carry the field into the clone.
        static bool Copied(FieldInfo f, bool standIn)
        {
            Type type = f.FieldType;
            if (typeof(Delegate).IsAssignableFrom(type) || f.IsNotSerialized)
                return false;
            if (type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>))
                return false;
            if (standIn)
                return true;
            if (f.IsInitOnly || !(f.IsPublic || HasSerializeField(f)) || type.IsInterface)
                return false;
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : type;
            return element.IsPrimitive || element.IsEnum || element == typeof(string) || typeof(Object).IsAssignableFrom(element)
                || (element.IsValueType && IsStandIn(element)) || element.IsSerializable;
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(false))
                if (a.GetType().Name == "SerializeField")
                    return true;
            return false;
        }

        // Objects in the cloned hierarchy become their clones; arrays and lists are copied.
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value)
                    list.Add(CopyValue(item, map));
                return list;
            }
            // A [Serializable] class instance is returned as it is, so the clone shares that
            // object with the original, and arrays and lists of such instances share their items
            // too, unlike Unity, which gives the clone its own copy of each.
            return value;
        }
    }
}
