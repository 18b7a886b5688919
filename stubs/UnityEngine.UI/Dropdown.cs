// Stand-in for UnityEngine.UI.Dropdown: keeps the index of the chosen option.
namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        private int m_Value;

        public int value { get => m_Value; set => m_Value = value; }
    }
}
