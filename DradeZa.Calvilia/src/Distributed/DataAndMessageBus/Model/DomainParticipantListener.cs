/*
 * Receives status callbacks from the DDS library for topics, data readers and data writers:
 * inconsistent topics, liveliness, missed deadlines, incompatible QoS, lost or rejected samples
 * and reliable-reader activity. Every handler in this class returns without doing anything, so
 * these statuses have no effect here, and Dispose holds no resources. BusNetworkErrorDetected lets
 * callers subscribe to bus errors.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Required by framework")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Ok")]
    internal sealed class DomainParticipantListener : IDisposable 
    {
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;        
        /// <summary>
        /// Topic-level callback; it has an empty body, like every handler below.
        /// </summary>
        public void OnInconsistentTopic(IAnyTopic topic, ref InconsistentTopicStatus status)
        {
        }

        /// <summary>
        /// Most handlers take the status by ref, which would let them change the library's status
        /// struct; none of them do.
        /// </summary>
        public void OnLivelinessChanged(AnyDataReader reader, ref LivelinessChangedStatus status)
        {
        }

        public void OnLivelinessLost(AnyDataWriter writer, ref LivelinessLostStatus status)
        {
        }

        public void OnOfferedDeadlineMissed(AnyDataWriter writer, ref OfferedDeadlineMissedStatus status)
        {
        }

        public void OnReliableReaderActivityChanged(AnyDataWriter writer, ref ReliableReaderActivityChangedStatus status)
        {
        }

        /// <summary>
        /// This handler and OnRequestedIncompatibleQos take the status by value, unlike the other
        /// handlers.
        /// </summary>
        public void OnOfferedIncompatibleQos(AnyDataWriter writer, OfferedIncompatibleQosStatus status)
        {
        }

        public void OnRequestedDeadlineMissed(AnyDataReader reader, ref RequestedDeadlineMissedStatus status)
        {
        }

        public void OnRequestedIncompatibleQos(AnyDataReader reader, RequestedIncompatibleQosStatus status)
        {
        }

        public void OnSampleLost(AnyDataReader reader, ref SampleLostStatus status)
        {
        }

        public void OnSampleRejected(AnyDataReader reader, ref SampleRejectedStatus status)
        {
        }

        public void Dispose()
        {
        }
    }
}
