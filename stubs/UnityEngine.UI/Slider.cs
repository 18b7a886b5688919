// Stand-in for UnityEngine.UI.Slider: keeps its value within 0..1.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private float m_Value;

        public virtual float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }
}
