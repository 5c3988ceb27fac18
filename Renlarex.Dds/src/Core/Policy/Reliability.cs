using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;
using NativeReliability = Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicy;

namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Specifies the reliability of the <see cref="IDataReader{T}" /> and
	/// <see cref="IDataWriter{T}" /> objects.
	/// </summary>
	/// <remarks>
	/// <para>This class corresponds to the DDS standard class named:
	/// <c>DDS::ReliabilityPolicy</c>.</para>
	/// </remarks>
	[Changeable(ChangeableWhen.UntilEnable)]
	public sealed class Reliability : IEquatable<Reliability>
	{
		/// <summary>
		/// Specifies the kind of <c>ReliabilityKindQosPolicy</c>.
		/// </summary>
		/// <remarks>
		/// <para><see cref="ReliabilityKind.BestEffort" /> - Indicates that it is
		/// acceptable to not
		/// retry propagation of any samples. Presumably new values for the samples
		/// are generated often enough that it is not necessary to re-send or
		/// acknowledge any samples.
		/// <para /><see cref="ReliabilityKind.Reliable" /> - Specifies the
		/// <see cref="IDataWriter{T}" /> will attempt to deliver all samples in its history.
		/// Missed samples may be resent. The
		/// <see cref="IDataReader{T}" /> requests that the missing samples be resent.</para>
		/// </remarks>
		public ReliabilityKind Kind { get; }
		/// <summary>
		/// Indicates duration the <see cref="IDataWriter{T}" /> will block for when
		/// sending a sample when its <c>ResourceLimitsQosPolicy</c> would be
		/// exceeded.
		/// </summary>
		/// <remarks>
		/// <para>Must be non-negative.</para>
		/// </remarks>
		public Duration MaxBlockingTime { get; }
		/// <summary>
		/// Specifies in what cases the <see cref="IDataReader{T}" /> should send
		/// Acks and NackFragments to the <see cref="IDataWriter{T}" />.
		/// </summary>
		public AcknowledgmentModeKind AcknowledgmentKind { get; }
		/// <summary>
		/// Specifies the consistency of an instance's state.
		/// </summary>
		public InstanceStateConsistencyKind InstanceStateConsistencyKind { get; }

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <value>The default <see cref="Reliability"/>.</value>
		public static Reliability Default => Topics.TopicQos.Default.Reliability;

		/// <summary>
		/// Copies the values as given. A negative MaxBlockingTime is not rejected here.
		/// </summary>
		internal Reliability(ReliabilityBuilder data)
		{
			Kind = data.Kind;
			MaxBlockingTime = data.MaxBlockingTime;
			AcknowledgmentKind = data.AcknowledgmentKind;
			InstanceStateConsistencyKind = data.InstanceStateConsistencyKind;
		}

		/// <summary>
		/// The three enums are cast by number, so ReliabilityKind, AcknowledgmentModeKind and
		/// InstanceStateConsistencyKind must keep the native numeric values. An unknown native
		/// value is kept without error.
		/// </summary>
		internal Reliability(ref NativeReliability native)
		{
			Kind = (ReliabilityKind)native.kind;
			MaxBlockingTime = GlobalHelpers.FromNative(native.max_blocking_time);
			AcknowledgmentKind = (AcknowledgmentModeKind)native.acknowledgment_kind;
			InstanceStateConsistencyKind = (InstanceStateConsistencyKind)native.instance_state_consistency_kind;
		}

		/// <summary>
		/// Creates a new <see cref="Reliability"/> based on the current
		/// instance and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="Reliability"/> with the changed data.</returns>
		public Reliability With(Action<ReliabilityBuilder> build)
		{
			// The builder starts as a copy of this instance, and this instance keeps its values. A
			// null build throws NullReferenceException.
			var builder = new ReliabilityBuilder(this);

			build.Invoke(builder);

			return builder.Build();
		}

		internal void ToNative(ref NativeReliability native)
		{
			// Each cast here is the inverse of one in the native constructor. Change them together
			// so a round trip keeps every kind.
			native.kind = (Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicyKind)Kind;
			GlobalHelpers.ToNative(MaxBlockingTime, ref native.max_blocking_time);
			native.acknowledgment_kind =
				(Renlarex.Dds.NativeInterface.Generated.DDS_ReliabilityQosPolicyAcknowledgmentModeKind)
				AcknowledgmentKind;
			native.instance_state_consistency_kind =
				(Renlarex.Dds.NativeInterface.Generated.DDS_InstanceStateConsistencyKind)
				InstanceStateConsistencyKind;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes the same four fields Equals compares. MaxBlockingTime contributes through
			// Duration's own hash.
			var hash = new HashCode();

			hash.Add(Kind);
			hash.Add(MaxBlockingTime);
			hash.Add(AcknowledgmentKind);
			hash.Add(InstanceStateConsistencyKind);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			// Objects of other types become null through the as-cast and compare unequal.
			return Equals(other as Reliability);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(Reliability other)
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

			// Enums compare by value, and MaxBlockingTime compares by Duration.Equals.
			return
				Kind == other.Kind &&
				MaxBlockingTime.Equals(other.MaxBlockingTime) &&
				AcknowledgmentKind == other.AcknowledgmentKind &&
				InstanceStateConsistencyKind == other.InstanceStateConsistencyKind;
		}
	}
}
