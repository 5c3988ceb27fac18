using System;
using System.Collections;
using System.Globalization;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface.Context;
using DradeZa.Calvilia.Base.ExceptionHandling.Model;

namespace DradeZa.Calvilia.Base.ExceptionHandling.Handler
{
    /// <summary>
    /// Builds a <see cref="CalviliaApplicationException"/> for each captured exception. Its data
    /// holds a new handling instance id, the capture time, the original type and message, the
    /// context when one is given, and every entry of the original exception's data that does not
    /// clash with these keys.
    /// </summary>
    public class ExceptionHandler : IExceptionHandler
    {
        public Exception CaptureAsErrorAndShield(string sanitizedMessage, Exception exception)
        {
            return CaptureAsErrorAndShield(sanitizedMessage, exception, null);
        }

        public Exception CaptureAsErrorAndShield(string sanitizedMessage, Exception exception, object context)
        {
            if (string.IsNullOrWhiteSpace(sanitizedMessage))
            {
                throw new ArgumentException("A sanitized message is required.", nameof(sanitizedMessage));
            }

            var handlingInstanceId = Guid.NewGuid();
            var shield = new CalviliaApplicationException(sanitizedMessage, exception, handlingInstanceId);

            shield.Data[ExceptionDataKeys.HandlingInstanceId] = handlingInstanceId.ToString();
            shield.Data[ExceptionDataKeys.CapturedAtUtc] = DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture);
            if (exception != null)
            {
                shield.Data[ExceptionDataKeys.OriginalExceptionType] = exception.GetType().FullName;
                shield.Data[ExceptionDataKeys.OriginalExceptionMessage] = exception.Message;
                foreach (DictionaryEntry entry in exception.Data)
                {
                    if (!shield.Data.Contains(entry.Key))
                    {
                        shield.Data[entry.Key] = entry.Value;
                    }
                }
            }

            if (context != null)
            {
                shield.Data[ExceptionDataKeys.Context] = context;
            }

            return shield;
        }
    }
}
