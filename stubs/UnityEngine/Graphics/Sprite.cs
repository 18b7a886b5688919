// Stand-in for UnityEngine.Sprite: a rectangle of a texture; art isn't shipped, so sprites are blank.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect => rect;
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
            => new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };

        /// <summary>A blank 64x64 sprite over its whole texture (not Unity API).</summary>
        public static Sprite Blank()
        {
            var tex = new Texture2D(64, 64);
            return Create(tex, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
        }
    }
}
