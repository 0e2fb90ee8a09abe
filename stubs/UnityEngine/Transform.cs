// Stands in for the Unity engine: UnityEngine.Transform (the object tree, local and world placement).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        internal Transform() { }

        // --- tree ---
        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public void SetParent(Transform parent) { SetParent(parent, true); }
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == m_Parent) return;
            for (Transform p = parent; p != null; p = p.m_Parent) if (p == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = parent;
            if (parent != null) parent.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent != null ? parent.lossyScale : new Vector3(1f, 1f, 1f);
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Runner.HierarchyChanged(gameObject, was);
        }
        public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        public void DetachChildren() { foreach (Transform c in m_Children.ToArray()) c.parent = null; }
        public IEnumerator GetEnumerator() { for (int i = 0; i < m_Children.Count; i++) yield return m_Children[i]; }

        /// <summary>
        /// A root object gives 0 here, unlike Unity, which gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() { return m_Parent != null ? m_Parent.m_Children.IndexOf(this) : 0; }
        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is; Unity would reorder it among the scene's root
            // objects.
            if (m_Parent == null) return;
            List<Transform> list = m_Parent.m_Children;
            list.Remove(this);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        // A path of child names separated by '/', inactive children included.
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.m_Children) if (c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string name) { return Find(name); }

        // --- local placement ---
        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

        // --- world placement ---
        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale
        {
            get
            {
                if (m_Parent == null) return m_LocalScale;
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z);
            }
        }
        public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } set { rotation = FromTo(new Vector3(1f, 0f, 0f), value); } }
        public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } set { rotation = FromTo(new Vector3(0f, 1f, 0f), value); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 s = m_LocalScale;
            Vector3 v = m_LocalRotation * new Vector3(p.x * s.x, p.y * s.y, p.z * s.z);
            v = new Vector3(v.x + m_LocalPosition.x, v.y + m_LocalPosition.y, v.z + m_LocalPosition.z);
            return m_Parent == null ? v : m_Parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * new Vector3(p.x - m_LocalPosition.x, p.y - m_LocalPosition.y, p.z - m_LocalPosition.z);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        /// <summary>
        /// Scaling by lossyScale before rotating matches Unity only while no rotated ancestor has
        /// non-uniform scale. Unity applies the full transform matrices, so skew kept there is lost
        /// here, and localToWorldMatrix inherits this.
        /// </summary>
        public Vector3 TransformVector(Vector3 v) { Vector3 s = lossyScale; return rotation * new Vector3(v.x * s.x, v.y * s.y, v.z * s.z); }
        public Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 r = Quaternion.Inverse(rotation) * v, s = lossyScale;
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }

        // In the object's own axes.
        public void Translate(Vector3 translation)
        {
            Vector3 t = TransformDirection(translation), p = position;
            position = new Vector3(p.x + t.x, p.y + t.y, p.z + t.z);
        }
        public void Rotate(float x, float y, float z) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(x, y, z); }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 p = position, d = new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z);
            if (d.x != 0f || d.y != 0f || d.z != 0f) rotation = Quaternion.LookRotation(d);
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                Vector3 o = position, ax = TransformVector(new Vector3(1f, 0f, 0f)), ay = TransformVector(new Vector3(0f, 1f, 0f)), az = TransformVector(new Vector3(0f, 0f, 1f));
                m.m00 = ax.x; m.m10 = ax.y; m.m20 = ax.z;
                m.m01 = ay.x; m.m11 = ay.y; m.m21 = ay.z;
                m.m02 = az.x; m.m12 = az.y; m.m22 = az.z;
                m.m03 = o.x; m.m13 = o.y; m.m23 = o.z; m.m33 = 1f;
                return m;
            }
        }
        public Matrix4x4 worldToLocalMatrix
        {
            get
            {
                Matrix4x4 m = new Matrix4x4();
                Vector3 o = InverseTransformPoint(new Vector3(0f, 0f, 0f));
                Vector3 ax = InverseTransformVector(new Vector3(1f, 0f, 0f)), ay = InverseTransformVector(new Vector3(0f, 1f, 0f)), az = InverseTransformVector(new Vector3(0f, 0f, 1f));
                m.m00 = ax.x; m.m10 = ax.y; m.m20 = ax.z;
                m.m01 = ay.x; m.m11 = ay.y; m.m21 = ay.z;
                m.m02 = az.x; m.m12 = az.y; m.m22 = az.z;
                m.m03 = o.x; m.m13 = o.y; m.m23 = o.z; m.m33 = 1f;
                return m;
            }
        }

        // --- helpers ---
        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        // The shortest rotation taking the unit axis a onto the direction of b.
        static Quaternion FromTo(Vector3 a, Vector3 b)
        {
            float len = (float)System.Math.Sqrt(b.x * b.x + b.y * b.y + b.z * b.z);
            if (len == 0f) return new Quaternion(0f, 0f, 0f, 1f);
            b = new Vector3(b.x / len, b.y / len, b.z / len);
            float d = a.x * b.x + a.y * b.y + a.z * b.z;
            if (d < -0.999999f) return a.x != 0f ? new Quaternion(0f, 1f, 0f, 0f) : new Quaternion(1f, 0f, 0f, 0f);
            Quaternion q = new Quaternion(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x, 1f + d);
            float n = (float)System.Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
    }
}
