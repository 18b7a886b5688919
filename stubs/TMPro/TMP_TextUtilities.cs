// Stand-in for TMPro.TMP_TextUtilities: which link of a text lies under a screen point. Text isn't drawn here, so the
// characters are laid out plainly: from the rect's top-left, each fontSize/2 wide and 1.2 x fontSize high, wrapping at
// the rect's width.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        /// <summary>The index in textInfo.linkInfo of the link under position (screen pixels), or -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            var rt = text.transform as RectTransform;
            if (rt == null || text.fontSize <= 0f) return -1;
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector3 bottomLeft = camera != null ? camera.WorldToScreenPoint(corners[0]) : corners[0];
            Vector3 topRight = camera != null ? camera.WorldToScreenPoint(corners[2]) : corners[2];
            if (position.x < bottomLeft.x || position.x > topRight.x || position.y < bottomLeft.y || position.y > topRight.y) return -1;

            Rect r = rt.rect;
            if (r.width <= 0f || r.height <= 0f) return -1;
            // the point in the rect's own units, measured from its top-left corner
            float x = (position.x - bottomLeft.x) / (topRight.x - bottomLeft.x) * r.width;
            float y = (topRight.y - position.y) / (topRight.y - bottomLeft.y) * r.height;
            float charWidth = text.fontSize * 0.5f, lineHeight = text.fontSize * 1.2f;
            int perLine = Mathf.Max(1, (int)(r.width / charWidth));
            int row = (int)(y / lineHeight), col = (int)(x / charWidth);

            int line = 0, column = 0;
            foreach (var (ch, link) in text.textInfo.characters)
            {
                if (ch == '\n') { line++; column = 0; continue; }
                if (column >= perLine) { line++; column = 0; }
                if (line == row && column == col) return link;
                if (line > row) break;
                column++;
            }
            return -1;
        }
    }
}
