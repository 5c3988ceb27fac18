using System;

namespace DradeZa.Calvilia.Base.ExceptionHandling.Interface
{
    /// <summary>
    /// An exception whose message is safe to show to a user. The handling instance id is also in
    /// the exception data, so it survives when the data is copied to another exception.
    /// </summary>
    public interface ICalviliaApplicationException
    {
        Guid HandlingInstanceId { get; }

        string SanitizedMessage { get; }
    }
}
