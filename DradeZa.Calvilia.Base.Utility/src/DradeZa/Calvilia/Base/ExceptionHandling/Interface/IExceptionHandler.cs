using System;

namespace DradeZa.Calvilia.Base.ExceptionHandling.Interface
{
    /// <summary>
    /// Turns a technical exception into an application exception that carries only a sanitized
    /// message for the user, while the original exception and its details stay attached for
    /// diagnosis.
    /// </summary>
    public interface IExceptionHandler
    {
        /// <summary>
        /// Returns (does not throw) the shielding exception; callers throw it.
        /// </summary>
        Exception CaptureAsErrorAndShield(string sanitizedMessage, Exception exception);

        /// <summary>
        /// As <see cref="CaptureAsErrorAndShield(string, Exception)"/>, with a context object (for
        /// example the bus entity that failed) stored in the exception data.
        /// </summary>
        Exception CaptureAsErrorAndShield(string sanitizedMessage, Exception exception, object context);
    }
}
