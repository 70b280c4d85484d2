/*
 * Rotates an array in place by one slot in either direction.
 */
using UnityEngine;

namespace Assets.utils
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Moves each element down one index and wraps the first to the end, so [a,b,c] becomes
        /// [b,c,a]. An empty array fails at array[0].
        /// </summary>
        public static void ShiftLeft<T>(this T[] array)
        {
            T first = array[0];
            for (int i = 1; i < array.Length; i++)
            {
                array[i - 1] = array[i];
            }
            array[array.Length - 1] = first;
        }

        /// <summary>
        /// Unlike ShiftLeft, this is not an extension method; [a,b,c] becomes [c,a,b].
        /// </summary>
        public static void ShiftRight<T>(T[] array)
        {
            T last = array[array.Length - 1];
            for (int i = (array.Length - 2); i >= 0; i--)
            {
                array[i + 1] = array[i];
            }
            array[0] = last;
        }
    }
}
