// Stand-in for UnityEngine.UI.Selectable: the base of the pressable UI controls (interactable flag, tints, target image).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private bool m_Interactable = true;
        private ColorBlock m_Colors = new ColorBlock { highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) };
        private Image m_Image;

        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public ColorBlock colors { get => m_Colors; set => m_Colors = value; }

        /// <summary>The Image the control tints: Unity's Inspector points it at the Image on the same object.</summary>
        public Image image
        {
            get
            {
                if (m_Image == null) m_Image = GetComponent<Image>();
                return m_Image;
            }
            set => m_Image = value;
        }

        public virtual bool IsInteractable() => m_Interactable;
    }
}
