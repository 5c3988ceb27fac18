/*
 * Attaches to one typed DDS reader's DataAvailable event for its lifetime and forwards bus network
 * errors to subscribers of BusNetworkErrorDetected. The constructor records the update callback
 * and the reader's MaxSamplesPerRead limit, and Dispose detaches from the reader.
 */
using System;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    internal sealed partial class GenericDirectDataListener<TTransportType> : IDisposable
        where TTransportType : IDataTransportType, new()
    {

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        private readonly ILoggingManager _loggingManager;
        private readonly Action<CalviliaSampleInfo, TTransportType> _onDataUpdatedAction;
        private readonly DataReader<TTransportType> _reader;
        private readonly int _maxSamplesPerRead;
        private bool _disposed;

        public GenericDirectDataListener(ILoggingManager loggingManager,
            Action<CalviliaSampleInfo, TTransportType> onDataUpdatedAction,
            DataReader<TTransportType> reader)
        {
            _loggingManager = loggingManager;
            _onDataUpdatedAction = onDataUpdatedAction;
            _reader = reader;
            _reader.DataAvailable += OnDataAvailable;
            // Read once at construction, so later changes to the reader QoS are not seen here.
            _maxSamplesPerRead = _reader.Qos.ReaderResourceLimits.MaxSamplesPerRead;
        }

        /// <summary>
        /// Runs handlers on a thread-pool task so they do not block the caller; the delegate is
        /// copied first so an unsubscribe between the check and the call cannot leave it null.
        /// </summary>
        internal void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            EventHandler<BusNetworkErrorEventArgs> handler = BusNetworkErrorDetected;
            if (handler != null)
            {
                System.Threading.Tasks.Task.Run(() => { handler(this, e); });
            }
        }

        /// <summary>
        /// Releases underlying resources.
        /// </summary>
        public void Dispose()
        {
            // Only the first call detaches; the reader that was passed in is not disposed here.
            if (!_disposed)
            {
                _reader.DataAvailable -= OnDataAvailable;
                _disposed = true;
            }
        }
    }
}
