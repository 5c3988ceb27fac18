using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace DradeZa.Calvilia.Base.Utility
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCode("Utility","1.0")]
    internal static class Fence
    {
        /// <summary>
        /// Check if an Init method has been called.
        /// Could be used by assembly or project
        /// </summary>
        public static void CheckCallerInitialized(bool isCallerInitialized, [CallerMemberName] string callerName = null)
        {
            if (!isCallerInitialized)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, "Call to {0} made prior to initialization.", callerName));
            }
        }

        /// <summary>
        /// Check if an IDisposable has been properly disposed
        /// Could be used by assembly or project
        /// </summary>
        public static void CheckCallerNotDisposed(bool isCallerDisposed, string callerClassName, [CallerMemberName] string callerName = null)
        {
            if (isCallerDisposed)
            {
                throw new ObjectDisposedException(callerClassName, string.Format(CultureInfo.CurrentCulture, "A call to method {0} was made on disposed object {1}", callerName, callerClassName));
            }
        }
    }
}
