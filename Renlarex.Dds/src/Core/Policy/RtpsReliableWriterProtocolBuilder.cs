using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Builder type for the <see cref="RtpsReliableWriterProtocol"/> class.
    /// </summary>
    public sealed class RtpsReliableWriterProtocolBuilder
    {
        /// <summary>
        /// Copies every value from an existing policy so a caller can change only the fields it
        /// needs and build a new policy from the rest. Each value that is not changed reaches the
        /// built policy as it was in the source.
        /// </summary>
        public RtpsReliableWriterProtocolBuilder(
            RtpsReliableWriterProtocol data)
        {
            // The order of these assignments carries no meaning, since each reads one property of
            // the source and writes one property of the builder. A property added to the policy
            // must also be copied here, or it silently falls back to its default in every policy
            // rebuilt from a copy.
            LowWatermark = data.LowWatermark;
            HighWatermark = data.HighWatermark;
            HeartbeatPeriod = data.HeartbeatPeriod;
            FastHeartbeatPeriod = data.FastHeartbeatPeriod;
            LateJoinerHeartbeatPeriod = data.LateJoinerHeartbeatPeriod;
            VirtualHeartbeatPeriod = data.VirtualHeartbeatPeriod;
            SamplesPerVirtualHeartbeat = data.SamplesPerVirtualHeartbeat;
            MaxHeartbeatRetries = data.MaxHeartbeatRetries;
            InactivateNonprogressingReaders = data.InactivateNonprogressingReaders;
            HeartbeatsPerMaxSamples = data.HeartbeatsPerMaxSamples;
            MinNackResponseDelay = data.MinNackResponseDelay;
            MaxNackResponseDelay = data.MaxNackResponseDelay;
            NackSuppressionDuration = data.NackSuppressionDuration;
            MaxBytesPerNackResponse = data.MaxBytesPerNackResponse;
            // The DisablePositiveAcks values are copied as a set with the rest, whether or not the
            // source policy uses that mode.
            DisablePositiveAcksMinSampleKeepDuration = data.DisablePositiveAcksMinSampleKeepDuration;
            DisablePositiveAcksMaxSampleKeepDuration = data.DisablePositiveAcksMaxSampleKeepDuration;
            // Internal properties such as this one and the spin wait flag are copied too, so a
            // rebuild from a public copy keeps settings that outside callers cannot set.
            DisablePositiveAcksSampleMinSeparation = data.DisablePositiveAcksSampleMinSeparation;
            DisablePositiveAcksEnableAdaptiveSampleKeepDuration = data.DisablePositiveAcksEnableAdaptiveSampleKeepDuration;
            DisablePositiveAcksEnableSpinWait = data.DisablePositiveAcksEnableSpinWait;
            DisablePositiveAcksDecreaseSampleKeepDurationFactor = data.DisablePositiveAcksDecreaseSampleKeepDurationFactor;
            DisablePositiveAcksIncreaseSampleKeepDurationFactor = data.DisablePositiveAcksIncreaseSampleKeepDurationFactor;
            // The builder does not check that the minimum send window is at most the maximum, or
            // that the low watermark is at most the high one. Any check on such pairs is left to
            // the policy that Build creates.
            MinSendWindowSize = data.MinSendWindowSize;
            MaxSendWindowSize = data.MaxSendWindowSize;
            SendWindowUpdatePeriod = data.SendWindowUpdatePeriod;
            SendWindowIncreaseFactor = data.SendWindowIncreaseFactor;
            SendWindowDecreaseFactor = data.SendWindowDecreaseFactor;
            EnableMulticastPeriodicHeartbeat = data.EnableMulticastPeriodicHeartbeat;
            MulticastResendThreshold = data.MulticastResendThreshold;
            DisableRepairPiggybackHeartbeat = data.DisableRepairPiggybackHeartbeat;
        }

        /// <summary>
        /// Leaves every value at its type default: zero for ints, false for bools and the default
        /// Duration. It is only reachable from inside this assembly.
        /// </summary>
        internal RtpsReliableWriterProtocolBuilder()
        {
        }

        /// <summary>
        /// Low watermark.
        /// </summary>
        public int LowWatermark { get; set; }

        /// <summary>
        /// High watermark.
        /// </summary>
        public int HighWatermark { get; set; }

        /// <summary>
        /// The period to send Heartbeats.
        /// </summary>
        public Omg.Dds.Core.Duration HeartbeatPeriod { get; set; }

        /// <summary>
        /// The period to send Heartbeats when unacknowledged data exists.
        /// </summary>
        public Omg.Dds.Core.Duration FastHeartbeatPeriod { get; set; }

        /// <summary>
        /// The period to re-send Heartbeats for new readers added to an
        /// already matched writer.
        /// </summary>
        public Omg.Dds.Core.Duration LateJoinerHeartbeatPeriod { get; set; }

        /// <summary>
        /// The heartbeat interval.
        /// </summary>
        public Omg.Dds.Core.Duration VirtualHeartbeatPeriod { get; set; }

        /// <summary>
        /// Controls the frequency of when the virtual Heartbeat is sent.
        /// </summary>
        public int SamplesPerVirtualHeartbeat { get; set; }

        /// <summary>
        /// The maximum number of times that a Writer will send a Heartbeat.
        /// </summary>
        public int MaxHeartbeatRetries { get; set; }

        /// <summary>
        /// Whether to inactivate non-responsive Readers.
        /// </summary>
        public bool InactivateNonprogressingReaders { get; set; }

        /// <summary>
        /// The frequency of Heartbeats with respect to the number of DataWriter
        /// resource limits (resource_limits.max_samples).
        /// </summary>
        public int HeartbeatsPerMaxSamples { get; set; }

        /// <summary>
        /// The minimum amount of time that a DataWriter waits before
        /// repairing data as a result of receiving a negative acknowledgment
        /// (NACK) from a DataReader.
        /// </summary>
        public Omg.Dds.Core.Duration MinNackResponseDelay { get; set; }

        /// <summary>
        /// The maximum amount of time that a DataWriter waits before
        /// repairing data as a result of receiving a negative acknowledgment
        /// (NACK) from a DataReader.
        /// </summary>
        public Omg.Dds.Core.Duration MaxNackResponseDelay { get; set; }

        /// <summary>
        /// The amount of time after a RENLAREX DDS Writer sends a sample and ignores
        /// NACKs that request the sample.
        /// </summary>
        public Omg.Dds.Core.Duration NackSuppressionDuration { get; set; }

        /// <summary>
        /// The number of bytes that RENLAREX Data Distribution Service will send
        /// when the writer is repairing NACK samples.
        /// </summary>
        public int MaxBytesPerNackResponse { get; set; }

        /// <summary>
        /// The minimum amount of time that a DataWriter will wait before removing a
        /// sample for which it has received positive ack, but not all expected
        /// positive acks.
        /// </summary>
        public Omg.Dds.Core.Duration DisablePositiveAcksMinSampleKeepDuration { get; set; }

        /// <summary>
        /// The maximum amount of time a DataWriter can keep a sample for which
        /// it has received a positive ack, but not some expected positive acks.
        /// </summary>
        public Omg.Dds.Core.Duration DisablePositiveAcksMaxSampleKeepDuration { get; set; }

        /// <summary>
        /// The minimum amount of time between DataWriters re-sends acknowledged
        /// sample keep durations.
        /// </summary>
        internal Omg.Dds.Core.Duration DisablePositiveAcksSampleMinSeparation { get; set; }

        /// <summary>
        /// Whether data are removed from the send queue based on static or
        /// adaptive intervals.
        /// </summary>
        public bool DisablePositiveAcksEnableAdaptiveSampleKeepDuration { get; set; }

        /// <summary>
        /// Whether DataWriters and DataReaders operating in
        /// DisablePositiveAcksQos mode should spin waiting for a signal that a
        /// history keep duration has been exceeded.
        /// </summary>
        internal bool DisablePositiveAcksEnableSpinWait { get; set; }

        /// <summary>
        /// Specifies how much to decrease the keep duration, if possible, in
        /// the presence of duplicate data.
        /// </summary>
        public int DisablePositiveAcksDecreaseSampleKeepDurationFactor { get; set; }

        /// <summary>
        /// Specifies how much to increase the keep duration, if possible, in
        /// the presence of duplicate data.
        /// </summary>
        public int DisablePositiveAcksIncreaseSampleKeepDurationFactor { get; set; }

        /// <summary>
        /// The minimum send window size the datawriter throttles to due to
        /// congestion control.
        /// </summary>
        public int MinSendWindowSize { get; set; }

        /// <summary>
        /// The maximum send window size the datawriter expands to.
        /// </summary>
        public int MaxSendWindowSize { get; set; }

        /// <summary>
        /// The send window size update period at which window size checks occur.
        /// </summary>
        public Omg.Dds.Core.Duration SendWindowUpdatePeriod { get; set; }

        /// <summary>
        /// The factor by which the datawriter increases its send window size
        /// if congestion control recovers from transient congestion.
        /// </summary>
        public int SendWindowIncreaseFactor { get; set; }

        /// <summary>
        /// The factor by which the datawriter decreases its send window size
        /// if congestion control detects transient congestion.
        /// </summary>
        public int SendWindowDecreaseFactor { get; set; }

        /// <summary>
        /// If a DataWriter should send periodic Heartbeats when sending to multicast address.
        /// </summary>
        public bool EnableMulticastPeriodicHeartbeat { get; set; }

        /// <summary>
        /// Threshold for switching between unicast and multicast.
        /// </summary>
        public int MulticastResendThreshold { get; set; }

        /// <summary>
        /// Whether a DataWriter should disable piggybacking heartbeats onto repair packets.
        /// </summary>
        public bool DisableRepairPiggybackHeartbeat { get; set; }

        /// <summary>
        /// Builds a new <see cref="RtpsReliableWriterProtocol"/>
        /// object using the values from this builder.
        /// </summary>
        public RtpsReliableWriterProtocol Build()
        {
            // Passes the builder itself, so the policy reads the current values at this moment.
            // Later changes to the builder do not reach a policy that was already built, unless
            // that constructor keeps the builder.
            return new RtpsReliableWriterProtocol(this);
        }
    }
}
