using System.Linq;

namespace DradeZa.Feed.Infrastructure.Extensions
{
    public static class OperationExtensions
    {
        /// <summary>
        /// Checks if the value is contained within the specified enumeration
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <param name="inValues"></param>
        /// <returns></returns>
        public static bool In<T>(this T value, params T[] inValues)
        {
            // Uses default equality; a null inValues array throws.
            return inValues.Contains(value);
        }
    }
}
