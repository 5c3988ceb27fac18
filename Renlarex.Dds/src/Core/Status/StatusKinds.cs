// Missing pieces of the vendored DDS library: the reasons reported by the sample-lost and
// sample-rejected statuses, with the numeric values of the native enumerations.
namespace Renlarex.Dds.Core.Status
{
    public enum SampleLostStatusKind
    {
        NotLost = 0,
        LostByWriter = 1,
        LostByInstancesLimit = 2,
        LostByRemoteWritersPerInstanceLimit = 3,
        LostByIncompleteCoherentSet = 4,
        LostByLargeCoherentSet = 5,
        LostBySamplesPerRemoteWriterLimit = 6,
        LostByVirtualWritersLimit = 7,
        LostByRemoteWritersPerSampleLimit = 8,
        LostByAvailabilityWaitingTime = 9,
        LostByRemoteWriterSamplesPerVirtualQueueLimit = 10,
    }

    public enum SampleRejectedStatusKind
    {
        NotRejected = 0,
        RejectedByInstancesLimit = 1,
        RejectedBySamplesLimit = 2,
        RejectedBySamplesPerInstanceLimit = 3,
        RejectedBySamplesPerRemoteWriterLimit = 6,
        RejectedByRemoteWriterSamplesPerVirtualQueueLimit = 9,
        RejectedByDecodeFailure = 10,
    }
}
