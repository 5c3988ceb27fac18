using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;
using NativeRtpsReliableReaderProtocol = Renlarex.Dds.NativeInterface.Generated.DDS_RtpsReliableReaderProtocol_t;

namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Specifies how the <see cref="DataReader"/> reacts to the loss of
	/// certain messages when communicating with RTPS reliable
	/// <see cref="DataWriter"/>s.
	/// </summary>
	/// <remarks>
	/// <para>This class corresponds to the DDS standard class named:
	/// <c>DDS::RtpsReliableReaderProtocol_t</c>.</para>
	/// </remarks>
	public sealed class RtpsReliableReaderProtocol :
		IEquatable<RtpsReliableReaderProtocol>
	{
		/// <summary>
		/// Minimum time the reader will wait between sending acknowledgments.
		/// </summary>
		/// <remarks>
		/// <para>Limits the packet rate of ACK and NACK_FRAG messages. This delay
		/// allows the sender to reply with just a Heartbeat. This value should be a
		/// large enough fraction of the sample rate to avoid extraneous messages and
		/// avoid too much RTPS overhead. If you have a fast sample rate, should have
		/// a larger value. Value cannot be negative or zero.</para>
		///
		/// <para>Must be less than or equal to
		/// <see cref="MaxHeartbeatResponseDelay" />.</para>
		/// </remarks>
		public Duration MinHeartbeatResponseDelay { get; }
		/// <summary>
		/// Maximum time the reader will wait between sending acknowledgments.
		/// </summary>
		/// <remarks>
		/// <para>Limits the packet rate of ACK and NACK_FRAG messages. If
		/// <see cref="MaxHeartbeatResponseDelay" /> is greater than
		/// <see cref="Reliability.MaxBlockingTime" />,
		/// <see cref="Reliability.MaxBlockingTime" /> may not be respected. Must be
		/// greater or equal than <see cref="MinHeartbeatResponseDelay" />. Value
		/// cannot be negative or zero.</para>
		/// </remarks>
		public Duration MaxHeartbeatResponseDelay { get; }
		/// <summary>
		/// Amount of time the reader suppresses Heartbeats after it receives one,
		/// allowing time for an overlapping Gap or Data reply to arrive.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <see cref="Duration.Zero" /> disables the heartbeat suppression
		/// feature; in this case, the reader will send an acknowledgment or
		/// negative acknowledgment each time it receives a new Heartbeat.
		/// <para />Value cannot be negative.</para>
		/// </remarks>
		public Duration HeartbeatSuppressionDuration { get; }
		/// <summary>
		/// Minimum time the reader will wait before sending an acknowledgment and a
		/// negative liveness message.
		/// </summary>
		/// <remarks>
		/// <para>This time is the portion of the
		/// <see cref="MaxHeartbeatResponseDelay" /> which can be overwritten by the
		/// application, and if it is zero the reader is still constrained by
		/// <see cref="MaxHeartbeatResponseDelay" />.</para>
		///
		/// <para>Must be less than or equal to
		/// <see cref="MaxHeartbeatResponseDelay" />.</para>
		/// </remarks>
		public Duration NackPeriod { get; }
		/// <summary>
		/// Number of samples for which the reader has storage.
		/// </summary>
		/// <remarks>
		/// <para>Must be greater than 0 and small enough that not too many
		/// lost samples are NACKed at one time. Generally the receive window size
		/// should be less than or equal to the GAP handling thresholds in
		/// <c>DDS::ResourceLimitsQosPolicy.MaxSamplesPerInstance</c>.</para>
		/// </remarks>
		public int ReceiveWindowSize { get; }
		/// <summary>
		/// Called the round trip time in the RTPS Interoperability Wire Protocol
		/// specification, this value is initially assumed for determining the
		/// maximum delay before the first Acknowledgment.
		/// </summary>
		/// <remarks>
		/// <para>DDS assumes this interval of time to send the initial
		/// acknowledgment response to a writer following the first HEARTBEAT
		/// response. This interval is known as <em>round-trip time.</em> Must be
		/// greater than <see cref="Duration.Zero" />.</para>
		/// </remarks>
		public Duration RoundTripTime { get; }
		/// <summary>
		/// Period for sending AckNacks in which the ack bit is set.
		/// </summary>
		/// <remarks>
		/// <para>This period controls how often the <see cref="DataReader" /> sends
		/// AckNack messages to the <see cref="DataWriter" /> informing it of the
		/// <see cref="DataWriter" />'s factually acknowledged samples. For
		/// <see cref="ReliabilityKind.Reliable" />
		/// <see cref="DataWriter" />s, acknowledgement is required by
		/// <see cref="DataWriter.WaitForAcks"/> and
		/// <c>DDS::WriterHistoryQosPolicy</c>.
		/// Increasing the value of <see cref="AppAckPeriod" />, will reduce the
		/// number of acknowledgments sent so will certainly increase performance
		/// (although may consume more memory), but will increase the amount of time
		/// that the DataWriter needs to wait to know that it has received an
		/// acknowledgment to the fact that it has received all of the acks.
		/// <see cref="Duration.Infinite" /> disables the feature. Value cannot be
		/// negative or zero. This parameter only applies when the
		/// <c>RTIEDDS_MAX_NONSTRICT_RELIABLE_DR_LISTENING_OBJECTS</c> environment
		/// variable is set. Otherwise, the ack bit is set in every ACKNACK.</para>
		/// </remarks>
		public Duration AppAckPeriod { get; }
		/// <summary>
		/// Minimum amount of time that the datareader will keep a sample's sequence
		/// number after the sample has been acknowledged.
		/// </summary>
		/// <remarks>
		/// <para>The DataReader will keep sequence number information for samples
		/// that have been acknowledged for a minimum amount of time, as specified by
		/// <see cref="MinAppAckResponseKeepDuration" />, to ensure that heartbeats
		/// crossing with acknowledgments do not cause more information to be sent
		/// (and therefore burden the network) than is necessary.
		/// <para /><see cref="Duration.Zero" /> extends the duration to infinity.
		/// Value cannot be negative.</para>
		///
		/// <para>Timestamps are compared so duration must not be too short. Avoid
		/// local wraparound. This threshold must be at least triple the sum of
		/// reader <see cref="MaxHeartbeatResponseDelay" /> and
		/// <see cref="AppAckPeriod" />. The reader may drop an ack if the
		/// sample has already been acked, so if
		/// <see cref="MinAppAckResponseKeepDuration" /> is set too low,
		/// <see cref="DataWriter.WaitForAcks" /> may fail when
		/// a reasonable timeout is used (for example
		/// Reliability.max_blocking_time). With zero
		/// (infinite) configuration any problem with mechanisms to clear acked
		/// sequence number records (app ack period too long or never) may result in
		/// the receiver using an unlimited amount of memory.</para>
		/// </remarks>
		public Duration MinAppAckResponseKeepDuration { get; }
		/// <summary>
		/// For <see cref="ReliabilityKind.Reliable" /> DataReaders, controls how
		/// often the DataReader should send an ack by indicating the number of
		/// samples that should be received before an ack must be sent. Resource
		/// limits in the DataReader are overridden by setting this property, such
		/// that this many samples may be received and acked at one time.
		/// </summary>
		/// <remarks>
		/// <para>If the reliable DataReader receives more than the specified number
		/// of samples before it receives a heartbeat requiring acknowledgment, it
		/// will still send the ack, despite the AckPeriod.</para>
		/// </remarks>
		public int SamplesPerAppAck { get; }

		/// <summary>
		/// Expression-bodied, so each access reads DataReaderQos.Default again rather than keeping
		/// a value in this class.
		/// </summary>
		public static RtpsReliableReaderProtocol Default =>
			DataReaderQos.Default.Protocol.RtpsReliableReader;

		
		/// <summary>
		/// Copies all nine values as given, and none of the documented relations is checked here.
		/// MinHeartbeatResponseDelay and NackPeriod should be at most MaxHeartbeatResponseDelay,
		/// and ReceiveWindowSize should be above 0. MinAppAckResponseKeepDuration should be at
		/// least three times MaxHeartbeatResponseDelay plus AppAckPeriod. For example, with
		/// MaxHeartbeatResponseDelay 1 s and AppAckPeriod 0.5 s the keep duration should be at
		/// least 4.5 s, unless it is Zero, which means infinite.
		/// </summary>
		internal RtpsReliableReaderProtocol(RtpsReliableReaderProtocolBuilder data)
		{
			MinHeartbeatResponseDelay = data.MinHeartbeatResponseDelay;
			MaxHeartbeatResponseDelay = data.MaxHeartbeatResponseDelay;
			HeartbeatSuppressionDuration = data.HeartbeatSuppressionDuration;
			NackPeriod = data.NackPeriod;
			ReceiveWindowSize = data.ReceiveWindowSize;
			RoundTripTime = data.RoundTripTime;
			AppAckPeriod = data.AppAckPeriod;
			MinAppAckResponseKeepDuration = data.MinAppAckResponseKeepDuration;
			SamplesPerAppAck = data.SamplesPerAppAck;
		}

		/// <summary>
		/// Durations go through GlobalHelpers.FromNative, and the two integer counts are copied
		/// directly.
		/// </summary>
		internal RtpsReliableReaderProtocol(ref NativeRtpsReliableReaderProtocol native)
		{
			MinHeartbeatResponseDelay = GlobalHelpers.FromNative(native.min_heartbeat_response_delay);
			MaxHeartbeatResponseDelay = GlobalHelpers.FromNative(native.max_heartbeat_response_delay);
			// Zero here turns suppression off, so the reader answers every new Heartbeat. The
			// value is taken as the helper returns it.
			HeartbeatSuppressionDuration =
				GlobalHelpers.FromNative(native.heartbeat_suppression_duration);
			NackPeriod = GlobalHelpers.FromNative(native.nack_period);
			ReceiveWindowSize = native.receive_window_size;
			RoundTripTime = GlobalHelpers.FromNative(native.round_trip_time);
			AppAckPeriod = GlobalHelpers.FromNative(native.app_ack_period);
			// Per the property docs, Zero means an infinite keep time, not no retention, so code
			// reading this value must not treat Zero as short.
			MinAppAckResponseKeepDuration =
				GlobalHelpers.FromNative(native.min_app_ack_response_keep_duration);
			SamplesPerAppAck = native.samples_per_app_ack;
		}

		/// <summary>
		/// Creates a new <see cref="RtpsReliableReaderProtocol"/> based on the
		/// current instance and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="RtpsReliableReaderProtocol"/> with the changed data.</returns>
		public RtpsReliableReaderProtocol With(Action<RtpsReliableReaderProtocolBuilder> build)
		{
			// The builder starts as a copy of this instance, and only fields the action sets
			// differ. This instance keeps its values, and a null build throws
			// NullReferenceException.
			var builder = new RtpsReliableReaderProtocolBuilder(this);

			build.Invoke(builder);

			return builder.Build();
		}

		/// <summary>
		/// Inverse of the native constructor, with one write per field. A new field must be added
		/// here, in both constructors, in GetHashCode and in Equals, or round trips and comparisons
		/// drop it without error.
		/// </summary>
		internal void ToNative(ref NativeRtpsReliableReaderProtocol native)
		{
			GlobalHelpers.ToNative(MinHeartbeatResponseDelay, ref native.min_heartbeat_response_delay);
			GlobalHelpers.ToNative(MaxHeartbeatResponseDelay, ref native.max_heartbeat_response_delay);
			GlobalHelpers.ToNative(HeartbeatSuppressionDuration, ref native.heartbeat_suppression_duration);
			GlobalHelpers.ToNative(NackPeriod, ref native.nack_period);
			native.receive_window_size = ReceiveWindowSize;
			GlobalHelpers.ToNative(RoundTripTime, ref native.round_trip_time);
			GlobalHelpers.ToNative(AppAckPeriod, ref native.app_ack_period);
			GlobalHelpers.ToNative(MinAppAckResponseKeepDuration, ref native.min_app_ack_response_keep_duration);
			native.samples_per_app_ack = SamplesPerAppAck;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes the same nine fields Equals compares, so equal instances hash equally.
			var hash = new HashCode();

			hash.Add(MinHeartbeatResponseDelay);
			hash.Add(MaxHeartbeatResponseDelay);
			hash.Add(HeartbeatSuppressionDuration);
			hash.Add(NackPeriod);
			hash.Add(ReceiveWindowSize);
			hash.Add(RoundTripTime);
			hash.Add(AppAckPeriod);
			hash.Add(MinAppAckResponseKeepDuration);
			hash.Add(SamplesPerAppAck);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			// Objects of other types become null through the as-cast and compare unequal.
			return Equals(other as RtpsReliableReaderProtocol);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(RtpsReliableReaderProtocol other)
		{
			// Reference null check, since == is not overloaded.
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Durations compare by Duration.Equals and the two counts by value. All nine must
			// match for the instances to be equal.
			return
				MinHeartbeatResponseDelay.Equals(other.MinHeartbeatResponseDelay) &&
				MaxHeartbeatResponseDelay.Equals(other.MaxHeartbeatResponseDelay) &&
				HeartbeatSuppressionDuration.Equals(
					other.HeartbeatSuppressionDuration) &&
				NackPeriod.Equals(other.NackPeriod) &&
				ReceiveWindowSize == other.ReceiveWindowSize &&
				RoundTripTime.Equals(other.RoundTripTime) &&
				AppAckPeriod.Equals(other.AppAckPeriod) &&
				MinAppAckResponseKeepDuration.Equals(
					other.MinAppAckResponseKeepDuration) &&
				SamplesPerAppAck == other.SamplesPerAppAck;
		}
	}
}
