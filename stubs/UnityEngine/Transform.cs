// Stand-in for UnityEngine.Transform: parent/children, Find by path (which makes missing
// objects on a placeholder), and local/world position, rotation and scale as plain values.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation, scale and place in the hierarchy of a GameObject.</summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> engChildren = new List<Transform>();
        Transform mParent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return mParent; } set { SetParent(value, true); } }

        public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }

        public int childCount { get { return engChildren.Count; } }

        public Transform GetChild(int index) { return engChildren[index]; }

        /// <summary>Moves this object under p (null: to the scene root), keeping its world place unless told not to.</summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, mParent)) return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = EngLossyScale;
            Quaternion wr = rotation;
            if (mParent != null) mParent.engChildren.Remove(this);
            mParent = p;
            if (p != null) p.engChildren.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.EngLossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (p != null && p.gameObject.engLive && !go.engLive) Engine.MakeLive(go);
            else if (go.engLive && was != go.activeInHierarchy) Engine.ActiveChanged(go, !was);
        }

        /// <summary>The child of that name (through its holder); "name[n]" is the n-th of same-named children, from 0.</summary>
        internal Transform EngChild(string name)
        {
            int n = 0, open = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
            if (open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n)) name = name.Substring(0, open);
            foreach (Transform t in engChildren)
                if (t.gameObject.name == name && n-- == 0) return t.gameObject.engHolder && t.engChildren.Count > 0 ? t.engChildren[0] : t;
            return null;
        }

        /// <summary>The descendant at the "a/b" path. On a placeholder, missing objects are made.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = t.EngChild(part);
                if (next == null)
                {
                    if (!t.gameObject.engPlaceholder) return null;
                    GameObject child = new GameObject(part, false) { engPlaceholder = true, engDepth = t.gameObject.engDepth };
                    child.transform.SetParent(t, false);
                    next = child.transform;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
            set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }

        internal Vector3 EngLossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.EngLossyScale, localScale); } }

        public Vector3 localEulerAngles { get { return localRotation.EngEuler(); } set { localRotation = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, EngLossyScale); } }

        public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        /// <summary>A point in this transform's local space, in world space.</summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return mParent == null ? v : mParent.TransformPoint(v);
        }

        /// <summary>A world point, in this transform's local space.</summary>
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (mParent != null) p = mParent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        /// <summary>The direct children, as foreach over a Transform gives them in Unity.</summary>
        public IEnumerator GetEnumerator() { return engChildren.ToArray().GetEnumerator(); }
    }
}
