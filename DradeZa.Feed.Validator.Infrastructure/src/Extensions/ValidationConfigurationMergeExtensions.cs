/*
 * Helpers for merging validator configurations: appending only items not yet present, parsing
 * validator names that may carry a leading tilde as a deletion mark, comparing such names, and
 * turning a string into a stable Guid through an MD5 hash.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DradeZa.Feed.Validator.Infrastructure.Model;

namespace DradeZa.Feed.Validator.Infrastructure.Extensions
{
    public static class ValidationConfigurationMergeExtensions
    {
        /// <summary>
        /// Concatenate 2 arrays but ignore duplicates/"mentioned" items
        /// </summary>
        /// <param name="sourceArray">The baseline array</param>
        /// <param name="appendArray">The array whose items shall be appended to the baseline array</param>
        /// <param name="equalityComparer">How to determine that an item from appendArray is already mentioned in the baseline array</param>
        public static IEnumerable<T> ConcatUnmentioned<T>(this IEnumerable<T> sourceArray, IEnumerable<T> appendArray, Func<T, T, bool> equalityComparer)
        {
            var output = sourceArray.ToList();

            // Each candidate is checked against output, which grows, so repeats within appendArray
            // are added once while repeats already in sourceArray stay; comparing values, [1,2]
            // plus [2,3,3] gives [1,2,3].
            foreach (var candidateArrayItem in appendArray)
            {
                var isAlreadyInBaseline = output.Any(p=> equalityComparer(p, candidateArrayItem));
                if (!isAlreadyInBaseline)
                {
                    output.Add(candidateArrayItem);
                }
            }

            return output;
        }


        public static ValidatorNameInfo GetValidatorNameInfo(this string validatorName)
        {
            if (string.IsNullOrEmpty(validatorName))
                return null;

            var index = 0;
            var output = new ValidatorNameInfo();

            // Only one tilde is stripped: "~Foo" gives IsDeleted with Name Foo, "~~Foo" gives Name
            // ~Foo, and "~" gives an empty Name.
            if (validatorName[0] == '~')
            {
                output.IsDeleted = true;
                index = 1;
            }

            output.Name = validatorName.Substring(index);

            return output;
        }
        public static bool IsSameValidator(this string validatorNameA, string validatorNameB)
        {
            var infoA = validatorNameA.GetValidatorNameInfo();
            if (string.IsNullOrEmpty(infoA?.Name))
                return false;
            var infoB = validatorNameB.GetValidatorNameInfo();
            if (string.IsNullOrEmpty(infoB?.Name))
                return false;
            
            // The deletion mark is ignored, so "~Foo" and "foo" count as the same validator; empty
            // names never match.
            return infoA.Name.Equals(infoB.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        public static Guid GetMd5HashCode(this string s)
        {
            using (var md5 = MD5.Create())
            {
                var hashStrBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(s ?? string.Empty));
                // MD5 yields 16 bytes, exactly what this Guid constructor needs; null hashes like
                // an empty string.
                return new Guid(hashStrBytes);
            }
        }
    }
}
