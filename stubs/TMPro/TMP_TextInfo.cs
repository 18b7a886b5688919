// Stand-in for TMPro.TMP_TextInfo: what a text holds once its rich-text tags are read: its links, and (internally)
// its visible characters, each with the index of the link it belongs to (-1 for none).
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TMPro
{
    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo;
        internal readonly List<(char ch, int link)> characters = new List<(char, int)>();

        private static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)(?:=\"?([^\">]*)\"?)?>");

        internal TMP_TextInfo(string text)
        {
            var links = new List<TMP_LinkInfo>();
            int open = -1, i = 0;
            while (i < text.Length)
            {
                Match m = text[i] == '<' ? Tag.Match(text, i) : null;
                if (m != null && m.Success && m.Index == i)
                {
                    string name = m.Groups[2].Value.ToLowerInvariant();
                    if (name == "link")
                    {
                        if (m.Groups[1].Value == "/") open = -1;
                        else { links.Add(new TMP_LinkInfo { linkId = m.Groups[3].Value }); open = links.Count - 1; }
                    }
                    else if (name == "sprite") characters.Add(('\u25A1', open));   // an inline sprite takes one glyph
                    i += m.Length;
                    continue;
                }
                characters.Add((text[i], open));
                i++;
            }
            linkInfo = links.ToArray();
        }
    }
}
