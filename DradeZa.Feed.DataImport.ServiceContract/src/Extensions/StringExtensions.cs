/*
 * Turns a string into bytes using a given encoding or UTF-8. Null or empty input gives an empty
 * array without using the encoding.
 */
using System.Text;

namespace DradeZa.Feed.DataImport.ServiceContract.Extensions
{
    public static class StringExtensions
    {
        public static byte[] ToByteArray(this string value, Encoding encoding)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new byte[0];
            }

            return encoding.GetBytes(value);
        }

        public static byte[] ToUtf8ByteArray(this string value)
        {
            return value.ToByteArray(Encoding.UTF8);
        }
    }
}
