// Stand-in for UnityEngine.UI.InputField: keeps the text typed or set into it; a text set that changes it invokes
// onValueChanged with the new text, as Unity's does.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        private string m_Text = "";
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        public string text
        {
            get => m_Text;
            set
            {
                string newText = value ?? "";
                if (m_Text == newText) return;
                m_Text = newText;
                m_OnValueChanged.Invoke(newText);
            }
        }
    }
}
