using System;
using System.Collections.Generic;
using System.Linq;

using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    /// <summary>
    /// Ext
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    static class RandomExtensions
    {
        public static char NextChar(this Random random, bool lowerCase = true, bool upperCase = true, bool digit = true, bool special = false)
        {
            var charSelections = new List<Char>();
            if (lowerCase)
                charSelections.Add('l');
            if (upperCase)
                charSelections.Add('u');
            if (digit)
                charSelections.Add('d');
            if (special)
                charSelections.Add('s');
            var n = charSelections.Count();
            if (n < 1)
                throw new ArgumentOutOfRangeException(null, "at least one of the following argument must be set to true: lowerCase, lowerCase, digit, special");
            var charSel = n > 1 ? random.Next(1, n + 1) : 1;
            switch (charSelections.ElementAt(charSel - 1))
            {
                case 'l': //lower
                    return (char)('a' + random.Next(0, 26));
                case 'u': //upper
                    return (char)('A' + random.Next(0, 26));
                case 's': //special
                    return (char)(33 + random.Next(0, 15));
                default: //digits
                    return (char)('0' + random.Next(0, 10));
            }
        }

        public static string NextString(this Random random, int minLength = 8, int maxLength = 16, bool lowerCase = true, bool upperCase = true, bool digit = true, bool special = false)
        {
            if (minLength > maxLength)
                throw new ArgumentOutOfRangeException(null, "maxLength must be greater than minLength");
            if (minLength < 0)
                throw new ArgumentOutOfRangeException("minLength", "Must be positive or zero");
            if (maxLength < 1)
                throw new ArgumentOutOfRangeException("maxLength", "Must be positive");

            var charSelections = new List<Char>();
            if (lowerCase)
                charSelections.Add('l');
            if (upperCase)
                charSelections.Add('u');
            if (digit)
                charSelections.Add('d');
            if (special)
                charSelections.Add('s');
            var n = charSelections.Count();
            if (n < 1)
                throw new InvalidOperationException("At least one of the following argument must be set to true: lowerCase, lowerCase, digit, special");

            var result = "";
            var passwordLength = random.Next(minLength, maxLength + 1);
            for (var i = 0; i < passwordLength; i++)
            {
                var charSel = n > 1 ? random.Next(1, n + 1) : 1;
                switch (charSelections.ElementAt(charSel - 1))
                {
                    case 'l': //lower
                        result += ((char)('a' + random.Next(0, 26)));
                        break;
                    case 'u': //upper
                        result += ((char)('A' + random.Next(0, 26)));
                        break;
                    case 's': //special
                        result += ((char)(33 + random.Next(0, 15)));
                        break;
                    case 'd': //digits
                    default:
                        result += ((char)('0' + random.Next(0, 10)));
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Generates a random long between two values.
        /// </summary>
        public static long NextLong(this Random random, long min, long max)
        {
            Guard.ArgumentNotGreaterThan(min, max, nameof(min));
            Guard.ArgumentNotEqualTo(min, max, nameof(min));
            // can't just use (rand.Next() / Int.MaxValue) as the denominator, need something like rand.Next(0,int.maxvalue - 1) / (int.maxvalue - 1.0)
            // another problem is rand.Next() is dependent on max being <= Int.MaxValue, so we need to do this multiple times for a long.

            var range = (ulong)(max - min);
            ulong result;
            do
            {
                byte[] buf = new byte[sizeof(long)]; // 8 bytes
                random.NextBytes(buf);
                result = (ulong)BitConverter.ToInt64(buf, 0);


            } while ((result > (ulong.MaxValue - ((ulong.MaxValue % range) + 1) % range)));
            return (long)(result % range) + min;
        }
        public static long NextLong(this Random random, long max)
        {
            return random.NextLong(0, max);
        }
        public static long NextLong(this Random random)
        {
            return random.NextLong(long.MinValue, long.MaxValue);
        }
    }
}
