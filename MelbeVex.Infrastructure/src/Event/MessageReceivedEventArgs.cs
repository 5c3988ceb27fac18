/*
 * Standard .NET event argument that carries one received string, set at construction and read-only
 * afterwards.
 */
using System;

namespace MelbeVex.Infrastructure.Event
{
    public class MessageReceivedEventArgs : EventArgs
    {
        public MessageReceivedEventArgs(string myString)
        {
            ReceivedMessage = myString;
        }

        public string ReceivedMessage { get; }
    }
}
