// Missing piece of the vendored DDS library: the communication statuses as bit flags, with the
// bit values of the native status mask (the entity listener masks are cast to uint directly).
using System;

namespace Renlarex.Dds.Core.Status
{
    [Flags]
    public enum StatusMask : uint
    {
        None = 0,
        InconsistentTopic = 1u << 0,
        OfferedDeadlineMissed = 1u << 1,
        RequestedDeadlineMissed = 1u << 2,
        OfferedIncompatibleQos = 1u << 5,
        RequestedIncompatibleQos = 1u << 6,
        SampleLost = 1u << 7,
        SampleRejected = 1u << 8,
        DataOnReaders = 1u << 9,
        DataAvailable = 1u << 10,
        LivelinessLost = 1u << 11,
        LivelinessChanged = 1u << 12,
        PublicationMatched = 1u << 13,
        SubscriptionMatched = 1u << 14,
        ServiceRequestAccepted = 1u << 15,
        DataWriterApplicationAcknowledgementReceived = 1u << 22,
        DataWriterInstanceReplaced = 1u << 23,
        ReliableWriterCacheChanged = 1u << 24,
        ReliableReaderActivityChanged = 1u << 25,
        DataWriterSampleRemoved = 1u << 30,
        InvalidLocalIdentityAdvanceNotice = 1u << 31,
        All = 0xFFFFFFFFu,
    }
}
