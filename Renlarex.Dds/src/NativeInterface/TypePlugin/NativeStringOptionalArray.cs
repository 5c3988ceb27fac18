/*
 * Holds an optional fixed-size array of native strings by wrapping NativeStringArray, where a zero
 * pointer means the member is absent. ToNative allocates the whole array on the first non-null
 * value and frees it when given null. Otherwise it copies the elements into the same native block,
 * which is reused across writes. The FromNative overloads cover ranks one to five. Each returns
 * null when the member is absent, or builds a string array of the given dimensions and fills it
 * from the flat native buffer. Any other call form throws.
 */
using System;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public struct NativeStringOptionalArray
    {
        /// <summary>
        /// Native data
        /// </summary>
        private NativeStringArray array;

        private void AllocateMemory(uint dimension, uint maxStrLen)
        {
            if (!array.IsSet)
            {
                // Every slot is set up at once, each sized from maxStrLen + 1 so there is room for
                // the terminator.
                array.Initialize(dimension, maxStrLen, true);
            }
        }

        private void FreeMemory(uint dimension)
        {
            if (array.IsSet)
            {
                // dimension tells the native finalizer how many strings to release, so it must be
                // the dimension the array was allocated with.
                array.Destroy(dimension);
            }
        }

        public void Destroy(uint dimension)
        {
            FreeMemory(dimension);
        }

        /// <summary>
        /// Managed to native conversion
        /// </summary>
        /// <param name="elements">managed elements</param>
        public void ToNative(Array elements, uint dimension, uint maxStrLen)
        {
            // A null managed string means that this member is absent
            if (!array.IsSet)
            {
                if (elements != null)
                {
                    AllocateMemory(dimension, maxStrLen);
                }

            }
            else if (elements == null)
            {
                FreeMemory(dimension);
            }

            if (elements != null)
            {
                // Elements are copied in enumeration order, which for a multidimensional Array is
                // row-major, and any past dimension are ignored.
                array.ToNative(elements, (int)dimension, (int)maxStrLen);
            }
        }

        // Deserialization of optional arrays have lots of overloads due to the different
        // behavior of String[] and String[,,,,]
        public void FromNative(out string[] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }

            // For rank one, the string[] overload of NativeStringArray.FromNative is chosen, which
            // indexes directly instead of mapping flat indices.
            elements = Array.CreateInstance(typeof(string), dimensions) as string[];

            array.FromNative(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative(out string[,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }

            // The total element count is how many native strings are read, for example 6 for
            // dimensions {2, 3}. The Array overload maps each flat index to per-rank indices.
            elements = Array.CreateInstance(typeof(string), dimensions) as string[, ];

            array.FromNative(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative(out string[,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }

            elements = Array.CreateInstance(typeof(string), dimensions) as string[, , ];

            array.FromNative(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative(out string[,,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }

            elements = Array.CreateInstance(typeof(string), dimensions) as string[, , , ];

            array.FromNative(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }
        public void FromNative(out string[,,,,] elements, int[] dimensions)
        {
            if (!array.IsSet)
            {
                elements = null;
                return;
            }

            elements = Array.CreateInstance(typeof(string), dimensions) as string[, , , , ];

            array.FromNative(elements, NativeArrayHelper.GetTotalLength(dimensions));
        }

        // In any other case, we 'll throw an error
        public void FromNative(Array elements, int[] a)
        {
            // Calls that pass an Array value rather than an out string array of rank one to five
            // bind here and always throw, naming the rank.
            throw new InvalidOperationException($"Arrays of rank {elements.Rank} are not supported");
        }
    }
}
