using System;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;

namespace DradeZa.Calvilia.Base.ExceptionHandling.Model
{
    /// <summary>
    /// The shielding exception built by the exception handler: the message is the sanitized
    /// message, the inner exception is the original one.
    /// </summary>
    [Serializable]
    public class CalviliaApplicationException : Exception, ICalviliaApplicationException
    {
        public CalviliaApplicationException(string sanitizedMessage, Exception innerException, Guid handlingInstanceId)
            : base(sanitizedMessage, innerException)
        {
            HandlingInstanceId = handlingInstanceId;
        }

        public Guid HandlingInstanceId { get; }

        public string SanitizedMessage => Message;
    }
}
