#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
    /// <summary>
    /// Indicates that the marked parameter will never be null.
    /// <para>
    /// The null value will never be passed to the method for the marked parameter.
    /// </para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [SuppressMessage("", "CommentTypo")]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    // ReSharper disable UnusedMember.Global
    // ReSharper disable once UnusedType.Global
    internal sealed class NotNullAttribute : Attribute
    {

    }
}
