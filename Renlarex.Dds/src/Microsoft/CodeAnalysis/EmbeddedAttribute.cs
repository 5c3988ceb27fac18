using System;
using System.ComponentModel;

#if !NET5_0 && !NETCOREAPP3_1
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Indicates that the compiler can emit the attributed type in an assembly.
    /// </summary>
    /// <remarks>
    /// Don't use this attribute in your code.
    /// </remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
#endif
