using System;
using System.Threading.Tasks;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{

    /// <summary>
    /// Direct listener for incoming data. It will read incoming samples to create the incoming data store.
    /// This has less latency than Onview_Data.
    /// </summary>
    /// <typeparam name="TTransportType"></typeparam>
    internal sealed class GenericDirectDataListener<TTransportType> : IDisposable
        where TTransportType : IDataTransportType, new()
    {
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// FOR UNIT TESTING
        /// Callback method (listener) for DDS Data event
        /// </summary>
        /// <param name="reader">Datareader to read out the samples</param>
        public void OnDataAvailable(AnyDataReader reader)
        {
            // For internal CalviliaSubs, DDS Cpp implementation is called directly and should not be available here!
        }

        /// <summary>
        /// Event Raise for discovered system failure
        /// </summary>
        internal void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            // The handler is copied first so an unsubscribe between the check and the call cannot
            // null it; it runs on the thread pool so the caller is not blocked and handler
            // exceptions do not reach it.
            EventHandler<BusNetworkErrorEventArgs> handler = BusNetworkErrorDetected;
            if (handler != null)
            {
                Task.Run(() => handler.Invoke(this, e));
            }
        }

        public void Dispose()
        {
        }
    }
}
