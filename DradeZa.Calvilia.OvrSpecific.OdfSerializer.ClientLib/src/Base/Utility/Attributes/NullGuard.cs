#region Resharper (Directives)
// ReSharper disable once RedundantUsingDirective
using System;
#endregion

namespace DradeZa.Calvilia.Base.Utility.Attributes
{
  #region NotNull / ValidatedNotNull Attributes



  
  [AttributeUsage(AttributeTargets.Parameter)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
  internal sealed class NotNullAttribute : Attribute
  {
  }



  
  [AttributeUsage(AttributeTargets.Parameter)]
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
  internal sealed class ValidatedNotNullAttribute : Attribute
  {
  }



  #endregion
}
