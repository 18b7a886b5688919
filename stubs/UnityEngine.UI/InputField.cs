// Stand-in for UnityEngine.UI.InputField: keeps the text typed or set into it.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        private string m_Text = "";

        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }
}
