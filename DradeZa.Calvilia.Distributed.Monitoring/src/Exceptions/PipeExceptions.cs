using System;
using System.IO;

namespace DradeZa.Calvilia.Distributed.Monitoring.Exceptions
{
    /// <summary>
    /// The pipe did not answer within the send or read timeout.
    /// </summary>
    public class PipeTimeoutException : TimeoutException
    {
        public PipeTimeoutException()
            : base("The pipe operation timed out.")
        {
        }

        public PipeTimeoutException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A reply was longer than the pipe buffer.
    /// </summary>
    public class PipeMessageTooLargeException : IOException
    {
        public PipeMessageTooLargeException()
            : base("The message read from the pipe is too large.")
        {
        }
    }

    /// <summary>
    /// The pipe was closed by the other side.
    /// </summary>
    public class PipeClosedException : IOException
    {
        public PipeClosedException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// A reply did not follow the pipe message protocol (for example an unexpected sequence number).
    /// </summary>
    public class PipeProtocolException : IOException
    {
        public PipeProtocolException()
            : base("The reply read from the pipe does not follow the message protocol.")
        {
        }
    }
}
