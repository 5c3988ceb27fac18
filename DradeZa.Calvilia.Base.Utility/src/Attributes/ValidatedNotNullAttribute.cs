using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
    /// <summary>
    /// This remains internal because the class itself is an implementation feature and not part of the generated metadata.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [GeneratedCode("Utility", "1.0")]
    [ExcludeFromCodeCoverage]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
