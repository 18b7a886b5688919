// Stand-in for TMPro.TMP_Text: the base of TextMesh Pro text; keeps its string, size and alignment, and reads its links.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_text = "";
        private float m_fontSize = 36f;
        private TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        private TMP_TextInfo m_textInfo;
        private string m_textInfoSource;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public TextAlignmentOptions alignment { get => m_textAlignment; set => m_textAlignment = value; }

        /// <summary>The text's links and characters, read again whenever the text has changed.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_textInfo == null || m_textInfoSource != m_text) { m_textInfo = new TMP_TextInfo(m_text); m_textInfoSource = m_text; }
                return m_textInfo;
            }
        }
    }
}
