// Stand-in for EZCameraShake.CameraShaker (asset store): shakes the camera it sits on, each shake fading in and then out.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>
    /// Adds up the running shakes into a position offset from where the camera stood when the first
    /// shake began; rotInfluence is stored but never used, unlike EZCameraShake, which also rotates
    /// the camera.
    /// </summary>
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        private class Shake
        {
            public float magnitude, roughness, fadeIn, fadeOut, elapsed;
            public Vector3 posInfluence, rotInfluence;
        }

        private readonly List<Shake> shakes = new List<Shake>();
        private Vector3 restPosition;

        private void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime, Vector3 posInfluence, Vector3 rotInfluence)
        {
            if (shakes.Count == 0) restPosition = transform.localPosition;
            shakes.Add(new Shake { magnitude = magnitude, roughness = roughness, fadeIn = fadeInTime, fadeOut = fadeOutTime, posInfluence = posInfluence, rotInfluence = rotInfluence });
        }

        private void Update()
        {
            if (shakes.Count == 0) return;
            Vector3 offset = Vector3.zero;
            foreach (Shake s in shakes.ToArray())
            {
                s.elapsed += Time.deltaTime;
                float fade = s.elapsed < s.fadeIn ? s.elapsed / s.fadeIn
                    : s.fadeOut > 0f ? 1f - (s.elapsed - s.fadeIn) / s.fadeOut : 0f;
                if (fade <= 0f && s.elapsed >= s.fadeIn) { shakes.Remove(s); continue; }
                // A steady wave whose speed follows the roughness, so runs repeat exactly.
                float wave = Mathf.Sin(s.elapsed * s.roughness * 2f * Mathf.PI * 4f);
                offset += s.posInfluence * (s.magnitude * fade * wave);
            }
            transform.localPosition = restPosition + offset;
        }
    }
}
