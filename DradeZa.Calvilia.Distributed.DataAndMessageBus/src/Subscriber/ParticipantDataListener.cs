/*
 * Delivers participant discovery data to a callback through the reader's DataAvailable event
 * instead of a dedicated thread. Each time the event fires, samples are taken in batches and each
 * one is wrapped in a CalviliaSampleInfo before the callback is called. An exception from the
 * callback is only logged. An exception while taking samples is logged and also raised as
 * BusNetworkErrorDetected on a thread-pool task. Dispose unhooks the event handler, which stops
 * further deliveries.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    internal sealed class ParticipantDataListener : IDisposable
    {
        private readonly ILoggingManager _loggingManager;
        private readonly Action<CalviliaSampleInfo, ParticipantBuiltinTopicData> _onDataUpdatedAction;
        private readonly DataReader<ParticipantBuiltinTopicData> _reader;
        private readonly int _maxSamplesPerRead;
        private bool _disposed;
        public ParticipantDataListener(ILoggingManager loggingManager,
            Action<CalviliaSampleInfo, ParticipantBuiltinTopicData> onDataUpdatedAction, DataReader<ParticipantBuiltinTopicData> reader)
        {
            _loggingManager = loggingManager;
            _onDataUpdatedAction = onDataUpdatedAction;
            _reader = reader;
            // The handler is attached during construction, so it can fire as soon as the reader
            // reports data.
            _reader.DataAvailable += OnDataAvailable;
            _maxSamplesPerRead = _reader.Qos.ReaderResourceLimits.MaxSamplesPerRead;
        }

        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// The reader argument is only type-checked and used for its topic name; samples are always
        /// taken from _reader. Calls that arrive after disposal or from another reader type are
        /// ignored.
        /// </summary>
        public void OnDataAvailable(AnyDataReader reader)
        {
            if (_disposed)
            {
                return;
            }

            if (reader is not DataReader<ParticipantBuiltinTopicData> participantReader)
            {
                return;
            }
            
            int sampleCount = 0;
            do
            {
                // Reset at the start of each pass, so the loop condition compares only the latest
                // batch with the limit.
                sampleCount = 0;
                try
                {
                    using var samples = _reader.Select().Take();
                    foreach (var oneSample in samples)
                    {
                        sampleCount++;
                        // A sample without valid data reaches the callback as the Default value
                        // rather than as partial data.
                        var dataSample = ParticipantBuiltinTopicData.Default;

                        if (oneSample.Info.ValidData)
                        {
                            dataSample = oneSample.Data;
                        }

                        try
                        {
                            // Unlike the wait-set listener, the callback runs inside the using
                            // block, before the taken collection is disposed.
                            _onDataUpdatedAction(new CalviliaSampleInfo(dataSample, oneSample.Info, _reader),
                                dataSample);
                        }
                        catch (System.Exception e)
                        {
                            var topicDescription = participantReader.TopicDescription;
                            var topicName = "unknown topic";
                            if (topicDescription != null)
                            {
                                topicName = topicDescription.Name;
                            }

                            _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(e,
                                "User action on topic {0} update threw an exception. See inner Exception.",
                                topicName);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    var topicDescription = reader.TopicDescription;
                    var topicName = "unknown topic";
                    if (topicDescription != null)
                    {
                        topicName = topicDescription.Name;
                    }

                    _loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Warn(e,
                        "Message of topic {0} was not handled correctly. See inner Exception.", topicName);

                    OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(string.Format(
                        CultureInfo.InvariantCulture, "Message of topic {0} was not handle correctly.",
                        topicName)));
                }
            } while (sampleCount == _maxSamplesPerRead && !_disposed);
        }

        /// <summary>
        /// Handlers run on a thread-pool task. Unlike the other listener, no disposal check is made
        /// here.
        /// </summary>
        internal void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            var handler = BusNetworkErrorDetected;
            if (handler != null)
            {
                Task.Run(() => handler(this, e));
            }
        }

        /// <summary>
        /// Only unhooks the event and sets the flag; the reader itself is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _reader.DataAvailable -= OnDataAvailable;
            _disposed = true;
        }
    }
}
