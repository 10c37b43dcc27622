// Stand-in for Unity's UnityEngine.Transform (not the engine): the hierarchy (parent, children,
// path lookups) and local/world position, rotation and scale computed through the parents.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPositionValue = Vector3.zero;
        Quaternion localRotationValue = Quaternion.identity;
        Vector3 localScaleValue = Vector3.one;

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }

        internal Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentRef != null)
                    t = t.parentRef;
                return t;
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        internal List<Transform> ChildrenSnapshot() { return new List<Transform>(children); }

        public IEnumerator GetEnumerator() { return ChildrenSnapshot().GetEnumerator(); }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentRef)
                return;
            for (Transform t = newParent; t != null; t = t.parentRef)
                if (t == this)
                    return;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentRef != null)
                parentRef.children.Remove(this);
            parentRef = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent != null ? newParent.lossyScale : Vector3.one;
                localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Lifecycle.HierarchyChanged(gameObject, wasActive);
        }

        static float Divide(float a, float b) { return b == 0f ? a : a / b; }

        public int GetSiblingIndex() { return parentRef != null ? parentRef.children.IndexOf(this) : 0; }

        // A child (or descendant by path "a/b"); on a placeholder, missing ones are created blank.
        public Transform Find(string name) { return FindPath(name, gameObject.isPlaceholder); }

        public Transform FindChild(string name) { return Find(name); }

        internal Transform FindPath(string path, bool grow)
        {
            if (path == null)
                return null;
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part && !child.isDestroyed)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    if (!grow || !current.gameObject.isPlaceholder || current.gameObject.closedChildren)
                        return null;
                    next = current.GrowChild(part);
                }
                current = next;
            }
            return current;
        }

        Transform GrowChild(string childName)
        {
            var child = new GameObject(childName, gameObject.isAsset);
            child.isPlaceholder = true;
            child.layer = gameObject.layer;
            child.transform.SetParent(this, false);
            return child.transform;
        }

        internal void CollectInChildren(System.Type type, bool includeInactive, List<Component> result, bool firstOnly)
        {
            if (!includeInactive && !gameObject.activeInHierarchy && !gameObject.isAsset)
                return;
            gameObject.CollectComponents(type, result);
            if (firstOnly && result.Count > 0)
                return;
            foreach (Transform child in children)
            {
                child.CollectInChildren(type, includeInactive, result, firstOnly);
                if (firstOnly && result.Count > 0)
                    return;
            }
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationValue; }
            set { localRotationValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationValue.eulerAngles; }
            set { localRotationValue = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentRef != null ? parentRef.TransformPoint(localPositionValue) : localPositionValue; }
            set { localPositionValue = parentRef != null ? parentRef.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentRef != null ? parentRef.rotation * localRotationValue : localRotationValue; }
            set { localRotationValue = parentRef != null ? Quaternion.Inverse(parentRef.rotation) * value : value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // The world scale as the product of the local scales (rotation's skew left aside).
        Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScaleValue;
                for (Transform t = parentRef; t != null; t = t.parentRef)
                    s = new Vector3(s.x * t.localScaleValue.x, s.y * t.localScaleValue.y, s.z * t.localScaleValue.z);
                return s;
            }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // From this transform's local space to world space.
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 scaled = new Vector3(p.x * localScaleValue.x, p.y * localScaleValue.y, p.z * localScaleValue.z);
            Vector3 inParent = localPositionValue + localRotationValue * scaled;
            return parentRef != null ? parentRef.TransformPoint(inParent) : inParent;
        }

        // From world space to this transform's local space.
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentRef != null ? parentRef.InverseTransformPoint(p) : p;
            Vector3 unrotated = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
            return new Vector3(Divide(unrotated.x, localScaleValue.x), Divide(unrotated.y, localScaleValue.y), Divide(unrotated.z, localScaleValue.z));
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0f)
                rotation = LookRotation(direction, worldUp);
        }

        // The rotation whose forward is the direction and whose up is as near worldUp as it can be.
        static Quaternion LookRotation(Vector3 forwardDirection, Vector3 worldUp)
        {
            Vector3 f = forwardDirection.normalized;
            Vector3 r = Vector3.Cross(worldUp, f);
            if (r.sqrMagnitude < 1e-12f)
                r = Vector3.Cross(Vector3.up == f || Vector3.up == -f ? Vector3.forward : Vector3.up, f);
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            // Rotation matrix columns r, u, f to a quaternion.
            float trace = r.x + u.y + f.z;
            float qx, qy, qz, qw;
            if (trace > 0f)
            {
                float s = (float)System.Math.Sqrt(trace + 1f) * 2f;
                qw = 0.25f * s;
                qx = (u.z - f.y) / s;
                qy = (f.x - r.z) / s;
                qz = (r.y - u.x) / s;
            }
            else if (r.x > u.y && r.x > f.z)
            {
                float s = (float)System.Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                qw = (u.z - f.y) / s;
                qx = 0.25f * s;
                qy = (u.x + r.y) / s;
                qz = (f.x + r.z) / s;
            }
            else if (u.y > f.z)
            {
                float s = (float)System.Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                qw = (f.x - r.z) / s;
                qx = (u.x + r.y) / s;
                qy = 0.25f * s;
                qz = (f.y + u.z) / s;
            }
            else
            {
                float s = (float)System.Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
                qw = (r.y - u.x) / s;
                qx = (f.x + r.z) / s;
                qy = (f.y + u.z) / s;
                qz = 0.25f * s;
            }
            return new Quaternion(qx, qy, qz, qw);
        }

        public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulerAngles);
            if (relativeTo == Space.Self)
                localRotationValue = localRotationValue * turn;
            else
                rotation = turn * rotation;
        }

    }

    public enum Space
    {
        World = 0,
        Self = 1
    }
}
