using System;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility.Attributes;

/// <summary>
/// Annotates a parameter as non-null.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
[GeneratedCode("Utility", "1.0")]
[ExcludeFromCodeCoverage]
internal sealed class NotNullAttribute : Attribute
{
}
