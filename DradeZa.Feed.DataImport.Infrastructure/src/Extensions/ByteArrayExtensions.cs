/*
 * Copies a slice of a byte array into a new array after checking the arguments, and cuts the slice
 * short at the array's end.
 */
using System;
using EnsureThat;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class ByteArrayExtensions
    {
        public static byte[] GetSubArray(this byte[] b, int index, int length)
        {
            Ensure.That(b, "b").IsNotNull();

            if (index < 0)
                throw new ArgumentException("Index must not be negative.", "index");

            if (length <= 0)
                throw new ArgumentException("Length must not be 0 or negative.", "length");

            var remainingLength = b.Length - index;
            // Clamps the copy to the bytes that remain: for a 10-byte array, index 7 and length 5
            // give remainingLength 3, so 3 bytes are copied.
            var lengthToCopy = length > remainingLength ? remainingLength : length;
            var copyTarget = new byte[lengthToCopy];
            Array.Copy(b, index, copyTarget, 0, lengthToCopy);
            return copyTarget;
        }
    }
}
