#nullable enable

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
	/// <summary>
	/// An attribute that indicates that an annotated argument has been validated
	/// so that it is no longer null by the time it is dereferenced within the
	/// method or object receiving the argument.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter)]
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal sealed class ValidatedNotNullAttribute : Attribute { }
}
