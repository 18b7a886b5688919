// Stand-in for Unity's UnityEngine.RectTransform: anchors, pivot, sizeDelta, anchoredPosition and rect as plain
// values, related to the parent's rect the way Unity relates them.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal = 0, Vertical = 1 }

        Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
        Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
        Vector2 pivotValue = new Vector2(0.5f, 0.5f);
        Vector2 sizeDeltaValue = new Vector2(100f, 100f);
        Vector2 anchoredValue = Vector2.zero;
        float z;

        internal RectTransform() { }

        internal override void CopyLocalFrom(Transform src)
        {
            if (src is RectTransform r)
            {
                anchorMinValue = r.anchorMinValue; anchorMaxValue = r.anchorMaxValue; pivotValue = r.pivotValue;
                sizeDeltaValue = r.sizeDeltaValue; anchoredValue = r.anchoredValue; z = r.z;
            }
            else localPosition = src.localPosition;
            localRot = src.localRot;
            localScl = src.localScl;
        }

        public Vector2 anchorMin { get => anchorMinValue; set => anchorMinValue = value; }
        public Vector2 anchorMax { get => anchorMaxValue; set => anchorMaxValue = value; }
        public Vector2 pivot { get => pivotValue; set => pivotValue = value; }
        public Vector2 sizeDelta { get => sizeDeltaValue; set => sizeDeltaValue = value; }
        public Vector2 anchoredPosition { get => anchoredValue; set => anchoredValue = value; }
        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredValue.x, anchoredValue.y, z);
            set { anchoredValue = new Vector2(value.x, value.y); z = value.z; }
        }

        Rect ParentRect => parentRef is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f);

        // localPosition = parent's rect corner + parent's size at the pivot-weighted anchor point + anchoredPosition
        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                float ax = anchorMinValue.x + (anchorMaxValue.x - anchorMinValue.x) * pivotValue.x;
                float ay = anchorMinValue.y + (anchorMaxValue.y - anchorMinValue.y) * pivotValue.y;
                return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
            }
        }

        public override Vector3 localPosition
        {
            get { Vector2 r = AnchorReference; return new Vector3(r.x + anchoredValue.x, r.y + anchoredValue.y, z); }
            set { Vector2 r = AnchorReference; anchoredValue = new Vector2(value.x - r.x, value.y - r.y); z = value.z; }
        }

        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                float w = sizeDeltaValue.x + pr.width * (anchorMaxValue.x - anchorMinValue.x);
                float h = sizeDeltaValue.y + pr.height * (anchorMaxValue.y - anchorMinValue.y);
                return new Rect(-pivotValue.x * w, -pivotValue.y * h, w, h);
            }
        }

        public Vector2 offsetMin
        {
            get => new Vector2(anchoredValue.x - sizeDeltaValue.x * pivotValue.x, anchoredValue.y - sizeDeltaValue.y * pivotValue.y);
            set
            {
                Vector2 d = value - offsetMin;
                sizeDeltaValue = sizeDeltaValue - d;
                anchoredValue = anchoredValue + new Vector2(d.x * (1f - pivotValue.x), d.y * (1f - pivotValue.y));
            }
        }
        public Vector2 offsetMax
        {
            get => new Vector2(anchoredValue.x + sizeDeltaValue.x * (1f - pivotValue.x), anchoredValue.y + sizeDeltaValue.y * (1f - pivotValue.y));
            set
            {
                Vector2 d = value - offsetMax;
                sizeDeltaValue = sizeDeltaValue + d;
                anchoredValue = anchoredValue + new Vector2(d.x * pivotValue.x, d.y * pivotValue.y);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect pr = ParentRect;
            if (axis == Axis.Horizontal) sizeDeltaValue.x = size - pr.width * (anchorMaxValue.x - anchorMinValue.x);
            else sizeDeltaValue.y = size - pr.height * (anchorMaxValue.y - anchorMinValue.y);
        }

        /// <summary>
        /// The array is not checked: a null array or one with fewer than four elements throws here,
        /// where Unity logs an error and leaves the array as it is.
        /// </summary>
        public void GetLocalCorners(Vector3[] corners)
        {
            Rect r = rect;
            corners[0] = new Vector3(r.x, r.y, 0f);
            corners[1] = new Vector3(r.x, r.y + r.height, 0f);
            corners[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
            corners[3] = new Vector3(r.x + r.width, r.y, 0f);
        }
        public void GetWorldCorners(Vector3[] corners)
        {
            GetLocalCorners(corners);
            for (int i = 0; i < 4; i++) corners[i] = TransformPoint(corners[i]);
        }

        /// <summary>
        /// This is an empty body. Anchors, pivot and sizes are stored as plain values, and rect and
        /// localPosition are worked out from them on each read, so there is nothing to recalculate.
        /// In Unity this call forces the layout to be recomputed.
        /// </summary>
        public void ForceUpdateRectTransforms() { }
    }
}
