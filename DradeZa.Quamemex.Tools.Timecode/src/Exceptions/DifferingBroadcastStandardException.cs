/*
 * Exception type that adds no data of its own: the message and inner exception are kept by
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace DradeZa.Quamemex.Tools.Timecode.Exceptions
{
    [Serializable]
    public class DifferingBroadcastStandardException : Exception
    {
        public DifferingBroadcastStandardException()
        {
        }

        public DifferingBroadcastStandardException(string message)
            : base (message)
        {
        }

        public DifferingBroadcastStandardException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Needed by [Serializable]: the runtime calls it to restore the base fields when
        /// deserializing.
        /// </summary>
        protected DifferingBroadcastStandardException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
