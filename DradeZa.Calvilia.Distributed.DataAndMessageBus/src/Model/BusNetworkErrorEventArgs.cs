using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using Exception = System.Exception;

    /// <summary>
    /// event argument for reporting errors and communicating with application
    /// </summary>
    public class BusNetworkErrorEventArgs : EventArgs
    {
        /// <summary>
        /// the message to display
        /// </summary>
        public string Message
        {
            get;
        }

        /// <summary>
        /// contains the original exception. can be null
        /// </summary>
        public Exception OriginalException
        {
            get;
        }

        /// <summary>
        /// ctor without exception
        /// </summary>
        public BusNetworkErrorEventArgs(string message) : this(message, null)
        {
        }

        /// <summary>
        /// ctor with exception
        /// </summary>
        public BusNetworkErrorEventArgs(string message, Exception originalException)
        {
            // Both values are set only here and cannot change afterwards; the message is stored as
            // given, null included.
            Message = message;
            // Stays null when the single-argument constructor was used.
            OriginalException = originalException;
        }
    }
}
