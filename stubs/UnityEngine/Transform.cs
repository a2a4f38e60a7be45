// Stand-in for Unity's Transform and RectTransform: hierarchy, Find by path, local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 mLocalPosition;
        Quaternion mLocalRotation = Quaternion.identity;
        Vector3 mLocalScale = Vector3.one;

        internal Transform() { }

        internal void CopyFrom(Transform o)
        {
            mLocalPosition = o.mLocalPosition; mLocalRotation = o.mLocalRotation; mLocalScale = o.mLocalScale;
            mParent = o.mParent;
            if (mParent != null) mParent.children[mParent.children.IndexOf(o)] = this;
            children.AddRange(o.children);
            foreach (var c in children) c.mParent = this;
        }

        public override Transform transform { get { return this; } }
        public Transform parent { get { return mParent; } set { SetParent(value, true); } }
        public Transform root { get { var t = this; while (t.mParent != null) t = t.mParent; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == mParent) return;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (mParent != null) mParent.children.Remove(this);
            mParent = p;
            if (p != null)
            {
                p.children.Add(this);
                if (p.gameObject.placeholder) gameObject.placeholder = true;
                gameObject.isAsset = p.gameObject.isAsset;
            }
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive) Engine.HierarchyActivation(gameObject, isActive);
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        /// <summary>Finds a child by name or path; on a placeholder the missing children are made.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children) if (c.name == part && !c.destroyed) { next = c; break; }
                if (next == null)
                {
                    if (!t.gameObject.placeholder) return null;
                    next = Engine.MakePlaceholder(part, t);
                }
                t = next;
            }
            return t;
        }

        // ---- local ----
        public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
        public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
        public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
        public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }

        // ---- world ----
        public Vector3 position
        {
            get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
            set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
            set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) mLocalRotation = mLocalRotation * q;
            else rotation = q * rotation;
        }
    }

    public enum Space { World = 0, Self = 1 }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get { return (Vector2)localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
    }
}
