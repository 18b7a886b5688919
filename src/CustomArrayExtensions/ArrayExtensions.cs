/*
 * Returns a random element; Range's exclusive upper bound keeps the index valid.
 */
using System;
using UnityEngine;

namespace CustomArrayExtensions
{
    public static class ArrayExtensions
    {
        public static T GetRandom<T>(this T[] array)
        {
            return array[UnityEngine.Random.Range(0, array.Length)];
        }
    }
}
