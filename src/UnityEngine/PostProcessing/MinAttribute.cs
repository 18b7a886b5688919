/*
 * Field attribute that stores a fixed minimum float value.
 */
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}
