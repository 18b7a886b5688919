// Stand-in for UnityEngine.Renderer, SpriteRenderer, LineRenderer, TrailRenderer, MeshRenderer and SpriteMask:
// nothing is drawn; each keeps the values set on it.
using System;

namespace UnityEngine
{
    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1, VisibleOutsideMask = 2 }
    public enum SpriteDrawMode { Simple = 0, Sliced = 1, Tiled = 2 }

    public class Renderer : Component
    {
        private Material materialValue;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// True whenever enabled and active, where Unity requires some camera to see it.
        /// </summary>
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => materialValue ??= new Material(); set => materialValue = value; }
        // Unity hands out an instance per renderer on first read; one stored material plays that part here.
        public Material material { get => sharedMaterial; set => materialValue = value; }
        /// <summary>
        /// Keeps only the first material of an array; Unity keeps them all.
        /// </summary>
        public Material[] materials { get => new[] { sharedMaterial }; set => materialValue = value != null && value.Length > 0 ? value[0] : null; }
        public Material[] sharedMaterials { get => materials; set => materials = value; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        /// <summary>
        /// A zero-size box at the transform's position, where Unity gives the world bounds of what
        /// is drawn.
        /// </summary>
        public Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
    }

    public class SpriteMask : Renderer
    {
        public Sprite sprite { get; set; }
        public bool isCustomRangeActive { get; set; }
        public int frontSortingOrder { get; set; }
        public int backSortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, Math.Max(0, value)); }
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public bool useWorldSpace { get; set; } = true;

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] newPositions) { for (int i = 0; i < newPositions.Length && i < positions.Length; i++) positions[i] = newPositions[i]; }
        public int GetPositions(Vector3[] result) { int n = Math.Min(result.Length, positions.Length); Array.Copy(positions, result, n); return n; }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }
}
