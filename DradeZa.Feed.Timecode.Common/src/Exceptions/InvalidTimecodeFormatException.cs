/*
 * Provides another Exception subclass with constructors that only pass values to the base. It
 * shares no base type with the sibling exceptions, so a catch for one does not catch the others.
 */
using System;
using System.Runtime.Serialization;

namespace DradeZa.Feed.Timecode.Common.Exceptions
{
    [Serializable]
    public class InvalidTimecodeFormatException : Exception
    {
        public InvalidTimecodeFormatException()
        {
        }

        public InvalidTimecodeFormatException(string message)
            : base(message)
        {
        }

        public InvalidTimecodeFormatException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Base restores the serialized state; there is no extra state to read here.
        /// </summary>
        protected InvalidTimecodeFormatException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
