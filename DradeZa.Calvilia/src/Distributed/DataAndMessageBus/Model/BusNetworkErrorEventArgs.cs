/*
 * Event data for a bus network error: a message plus the exception behind it, both settable only
 * inside this class.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class BusNetworkErrorEventArgs : EventArgs
    {
        public string Message { get; private set; }
        public Exception OriginalException { get; private set; }
    }
}
