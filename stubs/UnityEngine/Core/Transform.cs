// Stand-in for Unity's UnityEngine.Transform: parent/children, Find by name or "a/b" path, local and world
// position/rotation/scale, sibling index, enumeration of the children. A placeholder's Find makes the missing child.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPos = Vector3.zero;
        internal Quaternion localRot = Quaternion.identity;
        internal Vector3 localScl = Vector3.one;

        internal Transform() { }

        internal virtual void CopyLocalFrom(Transform src)
        {
            localPosition = src.localPosition;
            localRot = src.localRot;
            localScl = src.localScl;
        }

        // ---- hierarchy ----
        public Transform parent { get => parentRef; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount => children.Count;
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p is null || p.destroyed) p = null;
            if (ReferenceEquals(p, parentRef) || ReferenceEquals(p, this) || (p != null && p.IsChildOf(this))) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = go.activeInHierarchy;
            if (parentRef != null) parentRef.children.Remove(this); else Engine.roots.Remove(go);
            parentRef = p;
            if (p != null) { p.children.Add(this); Engine.MarkScene(go, p.go.dontDestroy); }
            else Engine.roots.Add(go);
            if (worldPositionStays)
            {
                rotation = wr;
                position = wp;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (wasActive != go.activeInHierarchy) Lifecycle.RefreshTree(go);
        }
        static float Div(float a, float b) => b == 0f ? a : a / b;

        public bool IsChildOf(Transform p)
        {
            for (var t = this; t != null; t = t.parentRef) if (ReferenceEquals(t, p)) return true;
            return false;
        }

        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform cur = this;
            foreach (var seg in n.Split('/'))
            {
                if (seg.Length == 0) continue;
                Transform next = null;
                foreach (var c in cur.children) if (c.go.name == seg && !c.destroyed) { next = c; break; }
                if (next == null)
                {
                    if (!cur.go.isPlaceholder || cur.go.destroyed) return null;
                    next = Placeholders.NewGameObject(seg, cur).transformRef;
                }
                cur = next;
            }
            return cur;
        }

        public int GetSiblingIndex() => parentRef != null ? parentRef.children.IndexOf(this) : Engine.roots.IndexOf(go);
        public void SetSiblingIndex(int index)
        {
            if (parentRef != null) Move(parentRef.children, this, index);
            else Move(Engine.roots, go, index);
        }
        static void Move<T>(List<T> list, T item, int index)
        {
            list.Remove(item);
            list.Insert(System.Math.Max(0, System.Math.Min(index, list.Count)), item);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void DetachChildren()
        {
            foreach (var c in children.ToArray()) c.SetParent(null, true);
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++) yield return children[i];
        }

        // ---- local values ----
        public virtual Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        // ---- world values ----
        public Vector3 position
        {
            get => parentRef != null ? parentRef.TransformPoint(localPosition) : localPosition;
            set => localPosition = parentRef != null ? parentRef.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => parentRef != null ? parentRef.rotation * localRot : localRot;
            set => localRot = parentRef != null ? Quaternion.Inverse(parentRef.rotation) * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => parentRef != null ? Vector3.Scale(parentRef.lossyScale, localScl) : localScl;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPosition + localRot * Vector3.Scale(localScl, p);
            return parentRef != null ? parentRef.TransformPoint(v) : v;
        }
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentRef != null ? parentRef.InverseTransformPoint(p) : p;
            v = Quaternion.Inverse(localRot) * (v - localPosition);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) => InverseTransformPoint(new Vector3(x, y, z));
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void Translate(Vector3 translation) => position = position + rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => localRot = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRot = localRot * Quaternion.AngleAxis(angle, axis);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
