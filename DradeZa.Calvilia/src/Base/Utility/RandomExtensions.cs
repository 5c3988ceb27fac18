using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Tracers.Common;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class RandomExtensions
    {
        public static char NextChar(this Random random, bool lowerCase = true, bool upperCase = true, bool digit = true, bool special = false)
        {
            int kindOfChars = (lowerCase ? 1 : 0) + (upperCase ? 1 : 0) + (digit ? 1 : 0) + (special ? 1 : 0);
            int i = random.Next(1, kindOfChars + 1);

            if (lowerCase && i-- == 1) return (char)('a' + random.Next(26));
            if (upperCase && i-- == 1) return (char)('A' + random.Next(26));
            if (digit && i-- == 1) return (char)('0' + random.Next(10));
            if (special && i == 1) return (char)('!' + random.Next(15));

            Tracers.Common.Tracer.WriteTrace(
                SeverityType.High,
                string.Format("should not happen, logic error - param: lowerCase:{0}, upperCase:{1}, digit:{2}, special:{3}", lowerCase,upperCase,digit,special));
            return '_';
        }


        public static string NextString(this Random random, int minLength = 8, int maxLength = 16, bool lowerCase = true, bool upperCase = true, bool digit = true, bool special = false)
        {
            var str = new char[random.Next(minLength, maxLength)];
            for (int i = 0; i < str.Length; i++)
                str[i] = random.NextChar(lowerCase,upperCase,digit,special);

            return new string(str);
        }


        /// <summary>Generates a random long number between the minimum and maximum values.</summary>
        /// <param name="random">The instance of <see cref="Random" />.</param>
        /// <param name="min">The inclusive minimum long number.</param>
        /// <param name="max">The exclusive maximum long number.</param>
        /// <returns>A random long between min and max.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">min;value must be greater or equal to max</exception>
        public static long NextLong(this Random random, long min, long max)
        {
            if (min > max)
                throw new ArgumentOutOfRangeException("min", "value must be greater or equal to max");

            var bytes = new byte[sizeof(long)];
            random.NextBytes(bytes);
            long longValue = BitConverter.ToInt64(bytes, 0);
            return Math.Abs(longValue % (max - min)) + min;
        }


        /// <summary>Generates a random long number between 0 and maximum values.</summary>
        /// <param name="random">The instance of <see cref="Random" />.</param>
        /// <param name="max">The exclusive maximum long number.</param>
        /// <returns>A random long between 0 and max.</returns>
        public static long NextLong(this Random random, long max) =>
            random.NextLong(0, max);


        /// <summary>Generates a random long number.</summary>
        /// <param name="random">The instance of <see cref="Random" />.</param>
        /// <returns>A random long.</returns>
        public static long NextLong(this Random random) =>
            random.NextLong(0, long.MaxValue);
    }
}
