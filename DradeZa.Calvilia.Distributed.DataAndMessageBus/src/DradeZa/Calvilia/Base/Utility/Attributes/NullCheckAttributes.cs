using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
    /// <summary>
    /// Marks a non-null parameter (outgoing null check). Method might be used in core as after
    /// compilation they are analyzed by Code Contract Checker.
    /// </summary>
    /// <example>
    /// void MyMethod([NotNull] parameter1, [NotNull, ValidatedNotNull] parameter2)
    /// {
    ///     //Code here runtime check paramter1 and parameter2 for null and throws ArgumentNullException.
    /// }
    /// </example>
    [AttributeUsage(AttributeTargets.Parameter)]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal sealed class NotNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks incoming parameters to be already validated for null. You don't need to check them in code anymore and
    /// the null precondition is guaranteed.
    /// </summary>
    /// <example>
    /// private void MyMethod([ValidatedNonNull] string parameter)
    /// {
    ///     //Do something here where no check for null is necessary as its guaranteed that parameter
    ///     //cannot be null.
    /// }
    /// </example>
    /// <remarks>This attribute is used by the extended code contract checker from the Utility.</remarks>
    [AttributeUsage(AttributeTargets.Parameter)]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
