/*
 * Converts single characters to and from their one-byte native form; reading widens the byte
 * unchanged.
 */
namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    public static class NativeChar
    {
        public static byte ToUtf8(char value)
        {
            return Helpers.StringHelper.ToNativeUtf8(value);
        }
        public static char FromUtf8(byte value)
        {
            return (char)value;
        }
    }
}
