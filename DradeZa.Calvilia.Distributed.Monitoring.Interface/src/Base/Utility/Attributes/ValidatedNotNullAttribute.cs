#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
    /// <summary>
    /// Indicates that the marked parameter is validated as not being <c>null</c> by the method it
    /// is passed to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [SuppressMessage("", "CommentTypo")]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    // ReSharper disable UnusedMember.Global
    // ReSharper disable once UnusedType.Global
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
