using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    /// <summary>
    /// Ext
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    static class IntExtensions
    {
        /// <summary>
        /// Convert an integer into the equivalent alphabetic string
        /// <see cref="http://stackoverflow.com/questions/181596/how-to-convert-a-column-number-eg-127-into-an-excel-column-eg-aa/181636#181636"/>
        /// </summary>
        /// <remarks>
        /// 1: 'A' | 2: 'B' | ... | 27: 'AA' | 28: 'AB'
        /// </remarks>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToLetters(this int value)
        {
            Guard.ArgumentNotLowerThan(value, 1, "value");
            var sb = new System.Text.StringBuilder(value / 26 + 1);
            while ((value = value - 1) >= 0)
            {
                // Remember value needs to be at least 1
                sb.Insert(0, (char)('A' + value % 26));
                value /= 26;
            }

            return sb.ToString();
        }


        public static string ToLetters(this uint value)
        {
            Guard.ArgumentNotLowerThan(value, 1u, "value");
            var sb = new System.Text.StringBuilder((int)value / 26 + 1);
            do
            {
                // Remember value needs to be at least 1
                value--;
                sb.Insert(0, (char)('A' + value % 26));
                value /= 26;
            } while (value > 0);

            return sb.ToString();
        }





    }
}
