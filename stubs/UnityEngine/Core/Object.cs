// Stand-in for Unity's UnityEngine.Object (not the engine): names, Unity's null for destroyed
// objects, Destroy, Instantiate, DontDestroyOnLoad and FindObjectsOfType.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Gives each object an instance id and a name (a component's name is its owner's), makes
    /// destroyed objects equal null, and hands destruction, cloning and searches to Host and
    /// Cloner.
    /// </summary>
    public class Object
    {
        static int nextInstanceId = 1;
        int instanceId = nextInstanceId++;
        string objectName = "";

        // Set once the object is really destroyed; it then compares equal to null.
        internal bool isDestroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.owner != null ? c.owner.name : objectName;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.owner != null)
                    c.owner.name = value;
                else
                    objectName = value ?? "";
            }
        }

        public int GetInstanceID() { return instanceId; }

        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.isDestroyed; }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = IsAlive(a), aliveB = IsAlive(b);
            if (!aliveA || !aliveB)
                return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null)
                return false;
            return this == o;
        }

        public override int GetHashCode() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroyed at the end of the current frame (or after t seconds).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj))
                return;
            Host.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// This stub ignores allowDestroyingAssets, while Unity uses it to refuse to destroy an
        /// asset unless it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsAlive(obj))
                return;
            Host.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (c != null)
                go = c.gameObject;
            // For an object that is not a root, Unity only logs a warning, while this stub keeps
            // the whole hierarchy by marking its root.
            if (IsAlive(go))
                go.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, true, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }

        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, null); }

        // A copy of a non-GameObject object (a material, a texture ...) for Instantiate.
        internal Object ShallowCopy()
        {
            Object copy = (Object)MemberwiseClone();
            copy.instanceId = nextInstanceId++;
            copy.objectName = objectName + "(Clone)";
            return copy;
        }

        // As Unity's, an array of the type asked for (callers cast it, e.g. (CJoystick[])FindObjectsOfType(typeof(CJoystick))).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = Host.FindLiveObjects(type);
            Object[] array = (Object[])Array.CreateInstance(type, found.Count);
            found.CopyTo(array);
            return array;
        }

        public static T[] FindObjectsOfType<T>() where T : Object { return Host.FindLiveObjects(typeof(T)).ConvertAll(o => (T)o).ToArray(); }
    }
}
