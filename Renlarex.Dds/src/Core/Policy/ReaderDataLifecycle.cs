using System;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;
using NativeReaderDataLifecycle = Renlarex.Dds.NativeInterface.Generated.DDS_ReaderDataLifecycleQosPolicy;

namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Controls the behavior of the <see cref="DataReader"/> with regards to how
	/// it treats volatile data.
	/// </summary>
	/// <remarks>
	/// <para>This class corresponds to the DDS standard class named:
	/// <c>DDS::ReaderDataLifecyclePolicy</c>.</para>
	/// </remarks>
	[Changeable(ChangeableWhen.AnyTime)]
	public sealed class ReaderDataLifecycle : IEquatable<ReaderDataLifecycle>
	{
		/// <summary>
		/// Duration from instance becomes <c>NotAlive_NoWriters</c> to
		/// automatically purge all volatile data for that instance. Must be
		/// non-negative. The special value <see cref="Duration.Zero"/>
		/// indicates that the <see cref="DataReader"/> will not automatically purge
		/// any volatile data for instances with <c>NotAlive_NoWriters</c> state.
		/// </summary>
		/// <value>The instances NotAlive_NoWriters delay of samples to purge.
		/// The default value is <see cref="Duration.Infinite"/>.</value>
		public Duration AutopurgeNowriterSamplesDelay { get; }
		/// <summary>
		/// Duration from sample is disposed
		/// to automatically purge the sample. Must be non-negative. The special value
		/// <see cref="Duration.Zero"/> indicates that the <see cref="DataReader"/>
		/// will not automatically purge any disposed data.
		/// </summary>
		/// <value>The disposed delay of samples to purge. The default value
		/// is <see cref="Duration.Infinite"/>.</value>
		public Duration AutopurgeDisposedSamplesDelay { get; }
		/// <summary>
		/// Duration from instance state
		/// becomes <c>NotAlive_Disposed</c> to automatically purge all volatile data
		/// for that instance. Must be non-negative. The special value
		/// <see cref="Duration.Zero"/> indicates that the <see cref="DataReader"/>
		/// will not automatically purge any volatile data for instances with
		/// <c>NotAlive_Disposed</c> instance state.
		/// </summary>
		/// <value>The disposed instance delay to use before purging data.
		/// The default value is <see cref="Duration.Infinite"/>.</value>
		public Duration AutopurgeDisposedInstancesDelay { get; }
		/// <summary>
		/// Duration from instance state becomes <c>NotAlive_NoWriters</c>
		/// to automatically purge all volatile data for that instance. Must be
		/// non-negative. The special value <see cref="Duration.Zero"/> indicates that
		/// the <see cref="DataReader"/> will not automatically purge any volatile
		/// data for instances with <c>NotAlive_NoWriters</c> instance state.
		/// </summary>
		/// <value>The delay to start purging instances with no writers.
		/// The default value is <see cref="Duration.Infinite"/>.</value>
		public Duration AutopurgeNowriterInstancesDelay { get; }

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <value>The default <see cref="ReaderDataLifecycle"/>.</value>
		public static ReaderDataLifecycle Default => DataReaderQos.Default.ReaderDataLifecycle;

		/// <summary>
		/// Copies the four delays as given. The non-negative rule in the property docs is not
		/// checked here.
		/// </summary>
		internal ReaderDataLifecycle(ReaderDataLifecycleBuilder data)
		{
			AutopurgeNowriterSamplesDelay = data.AutopurgeNowriterSamplesDelay;
			AutopurgeDisposedSamplesDelay = data.AutopurgeDisposedSamplesDelay;
			AutopurgeDisposedInstancesDelay = data.AutopurgeDisposedInstancesDelay;
			AutopurgeNowriterInstancesDelay = data.AutopurgeNowriterInstancesDelay;
		}

		/// <summary>
		/// Each native duration goes through GlobalHelpers.FromNative, so the Zero and Infinite
		/// special values come out as that helper maps them.
		/// </summary>
		internal ReaderDataLifecycle(ref NativeReaderDataLifecycle native)
		{
			AutopurgeNowriterSamplesDelay = GlobalHelpers.FromNative(native.autopurge_nowriter_samples_delay);
			AutopurgeDisposedSamplesDelay = GlobalHelpers.FromNative(native.autopurge_disposed_samples_delay);
			AutopurgeDisposedInstancesDelay = GlobalHelpers.FromNative(native.autopurge_disposed_instances_delay);
			AutopurgeNowriterInstancesDelay = GlobalHelpers.FromNative(native.autopurge_nowriter_instances_delay);
		}

		/// <summary>
		/// Creates a new <see cref="ReaderDataLifecycle"/> based on the
		/// current instance and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="ReaderDataLifecycle"/> with the changed data.</returns>
		public ReaderDataLifecycle With(Action<ReaderDataLifecycleBuilder> build)
		{
			// The builder starts as a copy of this instance. Only what the action sets differs in
			// the result, and this instance keeps its values.
			var builder = new ReaderDataLifecycleBuilder(this);

			// A null build throws NullReferenceException.
			build.Invoke(builder);

			return builder.Build();
		}

		/// <summary>
		/// Mirrors the native constructor field for field. A delay added to the class must be added
		/// to both of them, to GetHashCode and to Equals.
		/// </summary>
		internal void ToNative(ref NativeReaderDataLifecycle native)
		{
			GlobalHelpers.ToNative(
				AutopurgeNowriterSamplesDelay,
				ref native.autopurge_nowriter_samples_delay);
			GlobalHelpers.ToNative(AutopurgeDisposedSamplesDelay, ref native.autopurge_disposed_samples_delay);
			GlobalHelpers.ToNative(AutopurgeDisposedInstancesDelay, ref native.autopurge_disposed_instances_delay);
			GlobalHelpers.ToNative(
				AutopurgeNowriterInstancesDelay,
				ref native.autopurge_nowriter_instances_delay);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes the same four delays Equals compares, so equal instances hash equally.
			var hash = new HashCode();

			hash.Add(AutopurgeNowriterSamplesDelay);
			hash.Add(AutopurgeDisposedSamplesDelay);
			hash.Add(AutopurgeDisposedInstancesDelay);
			hash.Add(AutopurgeNowriterInstancesDelay);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			// Objects of other types become null through the as-cast and compare unequal.
			return Equals(other as ReaderDataLifecycle);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(ReaderDataLifecycle other)
		{
			// Reference null check, since the class does not overload ==.
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Delays are compared with Duration.Equals, so two delays count as equal exactly when
			// Duration says so.
			return
				AutopurgeNowriterSamplesDelay.Equals(other.AutopurgeNowriterSamplesDelay) &&
				AutopurgeDisposedSamplesDelay.Equals(other.AutopurgeDisposedSamplesDelay) &&
				AutopurgeDisposedInstancesDelay.Equals(other.AutopurgeDisposedInstancesDelay) &&
				AutopurgeNowriterInstancesDelay.Equals(other.AutopurgeNowriterInstancesDelay);
		}
	}
}
