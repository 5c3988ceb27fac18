using System;
using Omg.Dds.Core.Policy;
using NativeResourceLimits = Renlarex.Dds.NativeInterface.Generated.DDS_ResourceLimitsQosPolicy;

namespace Renlarex.Dds.Core.Policy
{
	/// <summary>
	/// Controls the amount of memory that a data reader or data writer can
	/// allocate.
	/// </summary>
	/// <remarks>
	/// <para>This class corresponds to the DDS standard class named:
	/// <c>DDS::ResourceLimitsPolicy</c>.</para>
	/// </remarks>
	[Changeable(ChangeableWhen.UntilEnable)]
	public sealed class ResourceLimits : IEquatable<ResourceLimits>
	{
		/// <summary>
		/// Sentinel meaning no limit for MaxSamples, MaxInstances and MaxSamplesPerInstance. It is
		/// stored and sent to native as -1, so arithmetic on these limits must test for it first.
		/// For example, MaxInstances 10 times MaxSamplesPerInstance -1 gives -10, which is not a
		/// limit.
		/// </summary>
		public const int LengthUnlimited = -1;


		/// <summary>
		/// Controls the maximum number of data samples a data reader or
		/// data writer can manage across all the instances associated with it.
		/// </summary>
		/// <remarks>
		/// <para>The value <see cref="LengthUnlimited"/> indicates no limit.</para>
		/// </remarks>
		public int MaxSamples { get; }
		/// <summary>
		/// Controls the maximum number of instances a data reader or data writer
		/// can manage.
		/// </summary>
		/// <remarks>
		/// <para>The value <see cref="LengthUnlimited"/> indicates no limit.</para>
		/// </remarks>
		public int MaxInstances { get; }
		/// <summary>
		/// Controls the maximum number of samples of any one instance a data
		/// reader or data writer can manage.
		/// </summary>
		/// <remarks>
		/// <para>The value <see cref="LengthUnlimited"/> indicates no limit.</para>
		/// </remarks>
		public int MaxSamplesPerInstance { get; }
		/// <summary>
		/// Initial number of samples.
		/// </summary>
		/// <remarks>
		/// <para>This value controls the initial size of internal data structures.
		/// Setting this value too low could slow down the system while internal
		/// structures are resized.</para>
		/// </remarks>
		public int InitialSamples { get; }
		/// <summary>
		/// Initial number of instances.
		/// </summary>
		/// <remarks>
		/// <para>This parameter controls the initial size of internal data structures.
		/// Setting this value too low could slow down the system while internal
		/// structures are resized.</para>
		/// </remarks>
		public int InitialInstances { get; }
		/// <summary>
		/// Controls the size of the hash table used for instance lookup.
		/// </summary>
		/// <remarks>
		/// <para>Max instances are distributed in this many buckets. If this
		/// value is too low, performance will degrade. The optimal configuration
		/// for this value is to be equal to or greater than
		/// <see cref="MaxInstances"/>.</para>
		/// </remarks>
		public int InstanceHashBuckets { get; }

		/// <summary>
		/// Gets the default value.
		/// </summary>
		/// <value>The default <see cref="ResourceLimits"/>.</value>
		public static ResourceLimits Default => Topics.TopicQos.Default.ResourceLimits;

		/// <summary>
		/// Copies all six counts as given. Nothing here checks that InitialSamples stays within
		/// MaxSamples or that InstanceHashBuckets is positive.
		/// </summary>
		internal ResourceLimits(ResourceLimitsBuilder data)
		{
			MaxSamples = data.MaxSamples;
			MaxInstances = data.MaxInstances;
			MaxSamplesPerInstance = data.MaxSamplesPerInstance;
			InitialSamples = data.InitialSamples;
			InitialInstances = data.InitialInstances;
			InstanceHashBuckets = data.InstanceHashBuckets;
		}

		/// <summary>
		/// These are plain integer copies, so LengthUnlimited arrives from native as -1 with no
		/// translation.
		/// </summary>
		internal ResourceLimits(ref NativeResourceLimits native)
		{
			MaxSamples = native.max_samples;
			MaxInstances = native.max_instances;
			MaxSamplesPerInstance = native.max_samples_per_instance;
			InitialSamples = native.initial_samples;
			InitialInstances = native.initial_instances;
			InstanceHashBuckets = native.instance_hash_buckets;
		}

		/// <summary>
		/// Creates a new <see cref="ResourceLimits"/> based on the current
		/// instance and allows modification through the builder pattern.
		///
		/// <example>
		/// <code language="cs">
		/// var otherValue = value.With(builder => { builder.Description = ...; });
		/// </code>
		/// </example>
		/// </summary>
		/// <param name="build">The action to perform on the builder.</param>
		/// <returns>A new <see cref="ResourceLimits"/> with the changed data.</returns>
		public ResourceLimits With(Action<ResourceLimitsBuilder> build)
		{
			// The builder starts as a copy of this instance, and only fields the action sets
			// change. A null build throws NullReferenceException.
			var builder = new ResourceLimitsBuilder(this);

			build.Invoke(builder);

			return builder.Build();
		}

		/// <summary>
		/// Inverse of the native constructor, field for field. A new limit must be added to both of
		/// them, to GetHashCode and to Equals.
		/// </summary>
		internal void ToNative(ref NativeResourceLimits native)
		{
			native.max_samples = MaxSamples;
			native.max_instances = MaxInstances;
			native.max_samples_per_instance = MaxSamplesPerInstance;
			native.initial_samples = InitialSamples;
			native.initial_instances = InitialInstances;
			native.instance_hash_buckets = InstanceHashBuckets;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Hashes the same six counts Equals compares.
			var hash = new HashCode();

			hash.Add(MaxSamples);
			hash.Add(MaxInstances);
			hash.Add(MaxSamplesPerInstance);
			hash.Add(InitialSamples);
			hash.Add(InitialInstances);
			hash.Add(InstanceHashBuckets);

			return hash.ToHashCode();
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			// Objects of other types become null through the as-cast and compare unequal.
			return Equals(other as ResourceLimits);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">The <see cref="object"/> to compare with this
		/// instance.</param>
		/// <returns><c>true</c> if the specified <see cref="object"/> is equal to
		/// this instance; otherwise, <c>false</c>.</returns>
		public bool Equals(ResourceLimits other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Compares all six counts by value. Since -1 equals only -1, two unlimited settings
			// are equal.
			return
				MaxSamples == other.MaxSamples &&
				MaxInstances == other.MaxInstances &&
				MaxSamplesPerInstance == other.MaxSamplesPerInstance &&
				InitialSamples == other.InitialSamples &&
				InitialInstances == other.InitialInstances &&
				InstanceHashBuckets == other.InstanceHashBuckets;
		}
	}
}
