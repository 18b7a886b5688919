// Stand-in for UnityEngine.UI.Graphic: the base of drawn UI elements; keeps colour and material.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color m_Color = Color.white;
        private Material m_Material;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual Material material { get => m_Material; set => m_Material = value; }

        // The tint the renderer fades to: Unity tints the CanvasRenderer and leaves color as set.
        private Color rendererTint = Color.white;

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            rendererTint = useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, rendererTint.a);
        }
    }
}
