using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class IntExtensions
    {
        /// <summary>Returns the letter at the index - based on a 1-to-26 mapping.</summary>
        public static string ToLetters(this int value)
        {
            if (value <= 0)
                throw new ArgumentOutOfRangeException("value", "Expecting an int greater than 0.");

            char ch = (char)('A' + (value - 1) % 26);
            return ch + (value - 1 >= 26 ? value.ToString() : String.Empty);
        }


        /// <summary>Returns the letter at the index - based on a 1-to-26 mapping.</summary>
        public static string ToLetters(this uint value)
        {
            if (value == 0)
                throw new ArgumentOutOfRangeException("value", "Expecting an int greater than 0.");

            char ch = (char)('A' + (value - 1) % 26);
            return ch + (value - 1 >= 26 ? value.ToString() : String.Empty);
        }
    }
}
