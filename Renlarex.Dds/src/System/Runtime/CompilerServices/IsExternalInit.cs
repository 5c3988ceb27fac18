#pragma warning disable 1591

using System.ComponentModel;

#if !NET5_0
namespace System.Runtime.CompilerServices
{
    /// <summary>Reserved to be used by the compiler for tracking metadata.</summary>
    /// <remarks>This class should not be used by developers in source code.</remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
#endif

#if !NETCOREAPP3_0 && !NET5_0
namespace System.Runtime.CompilerServices
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class IsUnmanagedAttribute : Attribute
    {
    }
}
#endif
