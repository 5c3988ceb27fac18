using System;
using Omg.Dds.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using static Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers;

#pragma warning disable CA1720 // Identifier contains type name

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// <para>
    /// RTPS protocol parameters for reliable <code>DataWriters</code>.
    /// </para>
    /// <para>
    /// This QoS policy controls the behavior of reliable <code>DataWriters</code>.
    /// </para>
    /// <para>
    /// Some of these parameters, such as the heartbeat period and the send window size, are
    /// immutable, meaning you cannot change them once their value has been initialized.
    /// Others are mutable.
    /// Modifying the mutable parameters allows you to change protocol parameters due to changes in application
    /// requirements.
    /// </para>
    /// </summary>
    /// <example>
    /// <para>To modify an RtpsReliableWriter object, you should use
    /// the construct <c>With()</c>.
    /// </para>
    /// <c>
    /// rtpsReliableWriterProtocol = rtpsReliableWriterProtocol.With(
    ///     builder =&gt; builder.LowWatermark = 22);
    /// </c>
    /// </example>
    public sealed class RtpsReliableWriterProtocol : IEquatable<RtpsReliableWriterProtocol>
    {
        /// <summary>
        /// Represents the low watermark value defined for sample ack mechanism.
        /// </summary>
        public int LowWatermark { get; }

        /// <summary>
        /// Represents the high watermark value defined for sample ack mechanism.
        /// </summary>
        public int HighWatermark { get; }

        /// <summary>
        /// Represents the period at which the DataWriter sends periodic heartbeats.
        /// </summary>
        public Duration HeartbeatPeriod { get; }

        /// <summary>
        /// Represents the fast heartbeat period.
        /// </summary>
        public Duration FastHeartbeatPeriod { get; }

        /// <summary>
        /// Represents the heartbeat period used for a late joining reader.
        /// </summary>
        public Duration LateJoinerHeartbeatPeriod { get; }

        /// <summary>
        /// Represents the virtual heartbeat period.
        /// </summary>
        public Duration VirtualHeartbeatPeriod { get; }

        /// <summary>
        /// Represents the number of samples sent between virtual heartbeats.
        /// </summary>
        public int SamplesPerVirtualHeartbeat { get; }

        /// <summary>
        /// Represents the maximum number of times to re-send a heartbeat before marking it as
        /// non-responsive.
        /// </summary>
        public int MaxHeartbeatRetries { get; }

        /// <summary>
        /// Indicates whether or not the <c>DataWriter</c> should treat non-progressing
        /// <c>DataReaders</c> as inactive.
        /// </summary>
        public bool InactivateNonprogressingReaders { get; }

        /// <summary>
        /// Represents the number of HeartBeats messages sent per the maximum number of
        /// samples specified in the send window (<see cref="MaxSendWindowSize"/>).
        /// </summary>
        public int HeartbeatsPerMaxSamples { get; }

        /// <summary>
        /// Represents the minimum time delay allowed for merging NACKs received from different readers.
        /// If there is a very fast reader and/or a lot of readers, this may be used to tune DataWriter
        /// performance and avoid handling lots of NACK requests.
        /// </summary>
        public Duration MinNackResponseDelay { get; }

        /// <summary>
        /// Represents the maximum time delay allowed for merging NACKs received from different readers.
        /// If there is a very fast reader and/or a lot of readers, this may be used to tune DataWriter
        /// performance and avoid handling lots of NACK requests.
        /// </summary>
        public Duration MaxNackResponseDelay { get; }

        /// <summary>
        /// Represents the time delay allowed for suppressing negative acknowledgment (NACK)
        /// responses to requests to re-send individual samples to reliable readers after a
        /// previous request has already been seen. This delay gives the reader a chance to
        /// receive the re-sent sample.
        /// </summary>
        public Duration NackSuppressionDuration { get; }

        /// <summary>
        /// Represents the maximum number of bytes that the <c>DataWriter</c> includes in a
        /// negative acknowledgment (NACK) response.
        /// </summary>
        public int MaxBytesPerNackResponse { get; }

        /// <summary>
        /// Represents the minimum threshold when disabling positive acknowledgments (P-ACKs).
        /// This option is enabled by setting <see cref="DisablePositiveAcksMaxSampleKeepDuration"/> or
        /// <see cref="DisablePositiveAcksMinSampleKeepDuration"/> to non-zero.
        ///
        /// The <c>DataWriter</c> computes how long a sample needs to be retained in its queue
        /// in order to meet the repair requirements of its readers. This is called the
        /// <c>SampleKeepDuration</c>.
        /// </summary>
        public Duration DisablePositiveAcksMinSampleKeepDuration { get; }

        /// <summary>
        /// Represents the maximum threshold when disabling a positive acknowledgments (P-ACKs).
        /// This option is enabled by setting <see cref="DisablePositiveAcksMaxSampleKeepDuration"/>
        /// or <see cref="DisablePositiveAcksMinSampleKeepDuration"/> to non-zero.
        /// </summary>
        public Duration DisablePositiveAcksMaxSampleKeepDuration { get; }

        /// <summary>
        /// Internal, so users cannot set it through the public properties. It is still read from
        /// native form, written back, hashed and compared, so two instances that differ only here
        /// are unequal.
        /// </summary>
        internal Duration DisablePositiveAcksSampleMinSeparation { get; }

        /// <summary>
        /// Indicates whether or not the <c>DataWriter</c> should adjust its sample keep
        /// duration (its computation of how long a sample needs to be retained in its
        /// queue in order to meet the repair requirements of its readers and thus determine when to remove
        /// the sample from the queue) by detecting how many repairs actually occur.
        /// </summary>
        public bool DisablePositiveAcksEnableAdaptiveSampleKeepDuration { get; }

        /// <summary>
        /// Same handling as the separation value above: internal, but still carried through the
        /// builder, the native conversion, hashing and equality.
        /// </summary>
        internal bool DisablePositiveAcksEnableSpinWait { get; }

        /// <summary>
        /// Represents the percentage value that will be used to decrease the sample keep
        /// duration.
        /// </summary>
        public int DisablePositiveAcksDecreaseSampleKeepDurationFactor { get; }

        /// <summary>
        /// Represents the percentage value that will be used to increase the sample keep
        /// duration.
        /// </summary>
        public int DisablePositiveAcksIncreaseSampleKeepDurationFactor { get; }

        /// <summary>
        /// Represents the minimum size of the <c>DataWriter</c>'s send window. This window
        /// is useful for throttling the number of unacknowledged
        /// messages the <c>DataWriter</c> can have in transit.
        /// Setting the properties <see cref="MinSendWindowSize"/> and <see cref="MaxSendWindowSize"/> to
        /// the same value forces the window to be a fixed size.
        /// </summary>
        public int MinSendWindowSize { get; }

        /// <summary>
        /// Represents the maximum size of the <c>DataWriter</c>'s send window. This window
        /// is useful for throttling the number of unacknowledged
        /// messages the <c>DataWriter</c> can have in transit.
        /// Setting both this property and <c>MinSendWindowSize</c> to the same value forces the window
        /// to be a fixed size.
        /// </summary>
        public int MaxSendWindowSize { get; }

        /// <summary>
        /// Represents the interval at which the size of the <c>DataWriter</c>'s send window
        /// is re-evaluated. Ignored if both <c>MaxSendWindowSize</c>
        /// and <c>MinSendWindowSize</c> are set to the same value, indicating a fixed window size.
        /// </summary>
        public Duration SendWindowUpdatePeriod { get; }

        /// <summary>
        /// Represents the percentage value that will be used to increase the send window size.
        /// Ignored if both <c>MaxSendWindowSize</c>
        /// and <c>MinSendWindowSize</c> are set to the same value, indicating a fixed window size.
        /// </summary>
        public int SendWindowIncreaseFactor { get; }

        /// <summary>
        /// Represents the percentage value that will be used to decrease the send window
        /// size. Ignored if both <c>MaxSendWindowSize</c> and <c>MinSendWindowSize</c> are set to
        /// the same value, indicating a fixed window size.
        /// </summary>
        public int SendWindowDecreaseFactor { get; }

        /// <summary>
        /// Indicates whether or not the <c>DataWriter</c> should send periodic heartbeats on
        /// a multicast channel.
        /// </summary>
        public bool EnableMulticastPeriodicHeartbeat { get; }

        /// <summary>
        /// Represents the threshold that defines how many individual sample resends
        /// are allowed before re-sending the sample over a multicast address.
        /// </summary>
        public int MulticastResendThreshold { get; }

        /// <summary>
        /// Indicates whether or not piggyback heartbeats are disabled after sending out
        /// repaired data.
        /// </summary>
        public bool DisableRepairPiggybackHeartbeat { get; }

        /// <summary>
        /// Copies every value from the builder, which holds the mutable working copy; after this
        /// the instance never changes. A new setting must also be added to the native constructor,
        /// ToNative, GetHashCode and Equals, or one of those paths silently drops it.
        /// </summary>
        internal RtpsReliableWriterProtocol(
            RtpsReliableWriterProtocolBuilder data)
        {
            // Values are stored as given. This type never compares LowWatermark with HighWatermark
            // or MinSendWindowSize with MaxSendWindowSize.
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
            DisablePositiveAcksMinSampleKeepDuration = data.DisablePositiveAcksMinSampleKeepDuration;
            DisablePositiveAcksMaxSampleKeepDuration = data.DisablePositiveAcksMaxSampleKeepDuration;
            DisablePositiveAcksSampleMinSeparation = data.DisablePositiveAcksSampleMinSeparation;
            DisablePositiveAcksEnableAdaptiveSampleKeepDuration = data.DisablePositiveAcksEnableAdaptiveSampleKeepDuration;
            DisablePositiveAcksEnableSpinWait = data.DisablePositiveAcksEnableSpinWait;
            DisablePositiveAcksDecreaseSampleKeepDurationFactor = data.DisablePositiveAcksDecreaseSampleKeepDurationFactor;
            DisablePositiveAcksIncreaseSampleKeepDurationFactor = data.DisablePositiveAcksIncreaseSampleKeepDurationFactor;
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
        /// Builds from the native struct, taken by ref so it is read in place rather than copied;
        /// it is not modified. Integers are copied straight across, while durations and booleans go
        /// through the FromNative helpers to convert from their native representations.
        /// </summary>
        internal RtpsReliableWriterProtocol(ref NativeInterface.Generated.DDS_RtpsReliableWriterProtocol_t native)
        {
            LowWatermark = native.low_watermark;
            HighWatermark = native.high_watermark;
            // The assignments are independent, so their order has no effect. They follow the same
            // order as ToNative so the two lists can be checked side by side.
            HeartbeatPeriod = GlobalHelpers.FromNative(native.heartbeat_period);
            FastHeartbeatPeriod = GlobalHelpers.FromNative(native.fast_heartbeat_period);
            LateJoinerHeartbeatPeriod = GlobalHelpers.FromNative(native.late_joiner_heartbeat_period);
            VirtualHeartbeatPeriod = GlobalHelpers.FromNative(native.virtual_heartbeat_period);
            SamplesPerVirtualHeartbeat = native.samples_per_virtual_heartbeat;
            MaxHeartbeatRetries = native.max_heartbeat_retries;
            InactivateNonprogressingReaders = GlobalHelpers.FromNative(native.inactivate_nonprogressing_readers);
            HeartbeatsPerMaxSamples = native.heartbeats_per_max_samples;
            MinNackResponseDelay = GlobalHelpers.FromNative(native.min_nack_response_delay);
            MaxNackResponseDelay = GlobalHelpers.FromNative(native.max_nack_response_delay);
            NackSuppressionDuration = GlobalHelpers.FromNative(native.nack_suppression_duration);
            MaxBytesPerNackResponse = native.max_bytes_per_nack_response;
            DisablePositiveAcksMinSampleKeepDuration = GlobalHelpers.FromNative(native.disable_positive_acks_min_sample_keep_duration);
            DisablePositiveAcksMaxSampleKeepDuration = GlobalHelpers.FromNative(native.disable_positive_acks_max_sample_keep_duration);
            DisablePositiveAcksSampleMinSeparation = GlobalHelpers.FromNative(native.disable_positive_acks_sample_min_separation);
            DisablePositiveAcksEnableAdaptiveSampleKeepDuration = GlobalHelpers.FromNative(native.disable_positive_acks_enable_adaptive_sample_keep_duration);
            DisablePositiveAcksEnableSpinWait = GlobalHelpers.FromNative(native.disable_positive_acks_enable_spin_wait);
            DisablePositiveAcksDecreaseSampleKeepDurationFactor = native.disable_positive_acks_decrease_sample_keep_duration_factor;
            DisablePositiveAcksIncreaseSampleKeepDurationFactor = native.disable_positive_acks_increase_sample_keep_duration_factor;
            MinSendWindowSize = native.min_send_window_size;
            MaxSendWindowSize = native.max_send_window_size;
            SendWindowUpdatePeriod = GlobalHelpers.FromNative(native.send_window_update_period);
            SendWindowIncreaseFactor = native.send_window_increase_factor;
            SendWindowDecreaseFactor = native.send_window_decrease_factor;
            EnableMulticastPeriodicHeartbeat = GlobalHelpers.FromNative(native.enable_multicast_periodic_heartbeat);
            MulticastResendThreshold = native.multicast_resend_threshold;
            DisableRepairPiggybackHeartbeat = GlobalHelpers.FromNative(native.disable_repair_piggyback_heartbeat);
        }

        /// <summary>
        /// <para>Gets the default state for an <c>RtpsReliableWriterProtocol</c> object.
        /// </para>
        /// </summary>
        public static RtpsReliableWriterProtocol Default => Publication.DataWriterQos.Default.Protocol.RtpsReliableWriter;

        /// <summary>
        /// <para>Create a new instance from the existing instance that is a mutated representation based on the builder.
        /// </para>
        /// <para>Copy the existing instance and modify the RTPS reliable writer protocol parameters for reliable <c>DataWriters</c> using
        /// <see cref="RtpsReliableWriterProtocolBuilder"/> to change the value of the individual parameters. </para>
        /// <example>
        /// <c>
        /// rtpsReliableWriterProtocol = rtpsReliableWriterProtocol.With(
        ///     builder =&gt; builder.LowWatermark = 22);
        /// </c>
        /// </example>
        /// </summary>
        /// <param name="build">The lambda to use to construct the new instance.</param>
        /// <returns>The new instance filled using the current values of this instance and
        /// the builder.</returns>
        public RtpsReliableWriterProtocol With(Action<RtpsReliableWriterProtocolBuilder> build)
        {
            // Seeds the builder with this instance's values, so any setting the lambda leaves
            // alone keeps its current value. This instance is never modified; the caller must
            // assign the result back, as the example shows.
            var builder = new RtpsReliableWriterProtocolBuilder(this);
            // Invoking a null delegate throws NullReferenceException. If the lambda throws,
            // nothing is built and the current instance is unchanged.
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes every listed value into a struct owned by the caller. Native fields not listed
        /// here are left as they were, so the caller sets their starting state.
        /// </summary>
        internal void ToNative(ref NativeInterface.Generated.DDS_RtpsReliableWriterProtocol_t native)
        {
            native.low_watermark = LowWatermark;
            native.high_watermark = HighWatermark;
            // Durations are written through ref into the nested native fields. Booleans are
            // instead returned by the helper and assigned.
            GlobalHelpers.ToNative(HeartbeatPeriod, ref native.heartbeat_period);
            GlobalHelpers.ToNative(FastHeartbeatPeriod, ref native.fast_heartbeat_period);
            GlobalHelpers.ToNative(LateJoinerHeartbeatPeriod, ref native.late_joiner_heartbeat_period);
            GlobalHelpers.ToNative(VirtualHeartbeatPeriod, ref native.virtual_heartbeat_period);
            native.samples_per_virtual_heartbeat = SamplesPerVirtualHeartbeat;
            native.max_heartbeat_retries = MaxHeartbeatRetries;
            native.inactivate_nonprogressing_readers = GlobalHelpers.ToNative(InactivateNonprogressingReaders);
            native.heartbeats_per_max_samples = HeartbeatsPerMaxSamples;
            GlobalHelpers.ToNative(MinNackResponseDelay, ref native.min_nack_response_delay);
            GlobalHelpers.ToNative(MaxNackResponseDelay, ref native.max_nack_response_delay);
            GlobalHelpers.ToNative(NackSuppressionDuration, ref native.nack_suppression_duration);
            native.max_bytes_per_nack_response = MaxBytesPerNackResponse;
            GlobalHelpers.ToNative(DisablePositiveAcksMinSampleKeepDuration, ref native.disable_positive_acks_min_sample_keep_duration);
            GlobalHelpers.ToNative(DisablePositiveAcksMaxSampleKeepDuration, ref native.disable_positive_acks_max_sample_keep_duration);
            GlobalHelpers.ToNative(DisablePositiveAcksSampleMinSeparation, ref native.disable_positive_acks_sample_min_separation);
            native.disable_positive_acks_enable_adaptive_sample_keep_duration = GlobalHelpers.ToNative(DisablePositiveAcksEnableAdaptiveSampleKeepDuration);
            native.disable_positive_acks_enable_spin_wait = GlobalHelpers.ToNative(DisablePositiveAcksEnableSpinWait);
            native.disable_positive_acks_decrease_sample_keep_duration_factor = DisablePositiveAcksDecreaseSampleKeepDurationFactor;
            native.disable_positive_acks_increase_sample_keep_duration_factor = DisablePositiveAcksIncreaseSampleKeepDurationFactor;
            native.min_send_window_size = MinSendWindowSize;
            native.max_send_window_size = MaxSendWindowSize;
            GlobalHelpers.ToNative(SendWindowUpdatePeriod, ref native.send_window_update_period);
            native.send_window_increase_factor = SendWindowIncreaseFactor;
            native.send_window_decrease_factor = SendWindowDecreaseFactor;
            native.enable_multicast_periodic_heartbeat = GlobalHelpers.ToNative(EnableMulticastPeriodicHeartbeat);
            native.multicast_resend_threshold = MulticastResendThreshold;
            native.disable_repair_piggyback_heartbeat = GlobalHelpers.ToNative(DisableRepairPiggybackHeartbeat);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // HashCode from Microsoft.Bcl.HashCode is seeded per process, so the result differs
            // between runs and must not be persisted or sent elsewhere.
            var hash = new HashCode();

            // Hashes exactly the fields Equals compares, including the two internal ones, so equal
            // instances always hash alike. A field compared in Equals but left out here keeps that
            // rule intact. A field hashed here but not compared in Equals breaks it.
            hash.Add(LowWatermark);
            hash.Add(HighWatermark);
            // Durations are hashed with their own GetHashCode, which has to agree with the
            // Duration.Equals used in Equals.
            hash.Add(HeartbeatPeriod);
            hash.Add(FastHeartbeatPeriod);
            hash.Add(LateJoinerHeartbeatPeriod);
            hash.Add(VirtualHeartbeatPeriod);
            hash.Add(SamplesPerVirtualHeartbeat);
            hash.Add(MaxHeartbeatRetries);
            hash.Add(InactivateNonprogressingReaders);
            hash.Add(HeartbeatsPerMaxSamples);
            hash.Add(MinNackResponseDelay);
            hash.Add(MaxNackResponseDelay);
            hash.Add(NackSuppressionDuration);
            hash.Add(MaxBytesPerNackResponse);
            hash.Add(DisablePositiveAcksMinSampleKeepDuration);
            hash.Add(DisablePositiveAcksMaxSampleKeepDuration);
            hash.Add(DisablePositiveAcksSampleMinSeparation);
            hash.Add(DisablePositiveAcksEnableAdaptiveSampleKeepDuration);
            hash.Add(DisablePositiveAcksEnableSpinWait);
            hash.Add(DisablePositiveAcksDecreaseSampleKeepDurationFactor);
            hash.Add(DisablePositiveAcksIncreaseSampleKeepDurationFactor);
            hash.Add(MinSendWindowSize);
            hash.Add(MaxSendWindowSize);
            hash.Add(SendWindowUpdatePeriod);
            hash.Add(SendWindowIncreaseFactor);
            hash.Add(SendWindowDecreaseFactor);
            hash.Add(EnableMulticastPeriodicHeartbeat);
            hash.Add(MulticastResendThreshold);
            hash.Add(DisableRepairPiggybackHeartbeat);

            return hash.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other)
        {
            // The as-cast gives null for a null argument or for any other type, so both compare
            // unequal. Because the class is sealed, no subclass can make the comparison
            // asymmetric.
            return this.Equals(other as RtpsReliableWriterProtocol);
        }

        /// <inheritdoc />
        public bool Equals(RtpsReliableWriterProtocol other)
        {
            // The class defines no == operator, so this is a reference check against null.
            if (other == null)
            {
                return false;
            }
            // The same reference is equal without comparing any fields.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Durations are compared with Equals, integers and booleans with ==. This field list
            // has to stay in step with GetHashCode.
            return this.LowWatermark == other.LowWatermark &&
                this.HighWatermark == other.HighWatermark &&
                this.HeartbeatPeriod.Equals(other.HeartbeatPeriod) &&
                this.FastHeartbeatPeriod.Equals(other.FastHeartbeatPeriod) &&
                this.LateJoinerHeartbeatPeriod.Equals(other.LateJoinerHeartbeatPeriod) &&
                this.VirtualHeartbeatPeriod.Equals(other.VirtualHeartbeatPeriod) &&
                this.SamplesPerVirtualHeartbeat == other.SamplesPerVirtualHeartbeat &&
                this.MaxHeartbeatRetries == other.MaxHeartbeatRetries &&
                this.InactivateNonprogressingReaders == other.InactivateNonprogressingReaders &&
                this.HeartbeatsPerMaxSamples == other.HeartbeatsPerMaxSamples &&
                this.MinNackResponseDelay.Equals(other.MinNackResponseDelay) &&
                this.MaxNackResponseDelay.Equals(other.MaxNackResponseDelay) &&
                this.NackSuppressionDuration.Equals(other.NackSuppressionDuration) &&
                this.MaxBytesPerNackResponse == other.MaxBytesPerNackResponse &&
                this.DisablePositiveAcksMinSampleKeepDuration.Equals(other.DisablePositiveAcksMinSampleKeepDuration) &&
                this.DisablePositiveAcksMaxSampleKeepDuration.Equals(other.DisablePositiveAcksMaxSampleKeepDuration) &&
                this.DisablePositiveAcksSampleMinSeparation.Equals(other.DisablePositiveAcksSampleMinSeparation) &&
                this.DisablePositiveAcksEnableAdaptiveSampleKeepDuration == other.DisablePositiveAcksEnableAdaptiveSampleKeepDuration &&
                this.DisablePositiveAcksEnableSpinWait == other.DisablePositiveAcksEnableSpinWait &&
                this.DisablePositiveAcksDecreaseSampleKeepDurationFactor == other.DisablePositiveAcksDecreaseSampleKeepDurationFactor &&
                this.DisablePositiveAcksIncreaseSampleKeepDurationFactor == other.DisablePositiveAcksIncreaseSampleKeepDurationFactor &&
                this.MinSendWindowSize == other.MinSendWindowSize &&
                this.MaxSendWindowSize == other.MaxSendWindowSize &&
                this.SendWindowUpdatePeriod.Equals(other.SendWindowUpdatePeriod) &&
                this.SendWindowIncreaseFactor == other.SendWindowIncreaseFactor &&
                this.SendWindowDecreaseFactor == other.SendWindowDecreaseFactor &&
                this.EnableMulticastPeriodicHeartbeat == other.EnableMulticastPeriodicHeartbeat &&
                this.MulticastResendThreshold == other.MulticastResendThreshold &&
                this.DisableRepairPiggybackHeartbeat == other.DisableRepairPiggybackHeartbeat;
        }
    }
}
