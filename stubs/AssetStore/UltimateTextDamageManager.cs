// Stand-in for Guirao.UltimateTextDamage.UltimateTextDamageManager (asset store): floating damage/heal texts that show for a second.
using System.Collections.Generic;
using UnityEngine;

namespace Guirao.UltimateTextDamage
{
    public class UltimateTextDamageManager : MonoBehaviour
    {
        private const float lifeTime = 1f;
        private readonly List<string> texts = new List<string>();
        private readonly List<float> shownAt = new List<float>();

        /// <summary>The texts floating now, oldest first.</summary>
        public IReadOnlyList<string> activeTexts => texts;

        public void Add(string text, Transform transform, string key = "default", Vector3 offset = default)
        {
            texts.Add(text);
            shownAt.Add(Time.time);
        }

        private void Update()
        {
            while (shownAt.Count > 0 && Time.time - shownAt[0] >= lifeTime)
            {
                texts.RemoveAt(0);
                shownAt.RemoveAt(0);
            }
        }
    }
}
