/*
 * Exception type for timecodes, carrying only the message and optional inner exception that
 * Exception itself holds.
 */
using System;
using System.Runtime.Serialization;

namespace DradeZa.Quamemex.Tools.Timecode.Exceptions
{
    [Serializable]
    public class InvalidTimecodeException : Exception
    {
        public InvalidTimecodeException()
        {
        }

        public InvalidTimecodeException(string message)
            : base (message)
        {
        }

        public InvalidTimecodeException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Serialization constructor; without it a serialized instance could not be read back.
        /// </summary>
        protected InvalidTimecodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
