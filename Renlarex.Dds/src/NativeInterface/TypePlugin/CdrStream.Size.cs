// Missing piece of the vendored DDS library: the number of bytes a CdrStream has written so far.
namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    internal partial class CdrStream
    {
        /// <summary>Bytes between the start of the buffer and the current position.</summary>
        internal unsafe int GetCurrentSize()
        {
            return (int)((byte*)nativeStream._currentPosition - (byte*)nativeStream._buffer);
        }
    }
}
