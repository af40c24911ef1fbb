// Stand-in for UnityEngine.Transform and RectTransform: local values, a parent whose position and
// scale the world position follows (no rotation), and a UI rectangle of a set size.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get; private set; }

        public Transform root => parent == null ? this : parent.root;

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Unscale(value - parent.position, parent.lossyScale, localPosition);
        }

        static Vector3 Unscale(Vector3 v, Vector3 s, Vector3 keep) => new Vector3(
            Mathf.Abs(s.x) < 1e-6f ? keep.x : v.x / s.x,
            Mathf.Abs(s.y) < 1e-6f ? keep.y : v.y / s.y,
            Mathf.Abs(s.z) < 1e-6f ? keep.z : v.z / s.z);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            // Only the world position is kept in this stub; Unity also keeps world rotation and
            // scale.
            if (worldPositionStays) position = world;
            EngineHost.Refresh(gameObject);
        }

        public void SetAsLastSibling()
        {
            if (parent == null) return;
            parent.children.Remove(this);
            parent.children.Add(this);
        }

        internal virtual void CopyLocal(Transform source)
        {
            localPosition = source.localPosition;
            localScale = source.localScale;
            localEulerAngles = source.localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }

        public Rect rect => new Rect(sizeDelta.x, sizeDelta.y);

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            if (source is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
