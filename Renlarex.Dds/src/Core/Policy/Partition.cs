/*
 * Stores an immutable list of partition names and converts it to and from the string sequence of
 * the native partition policy. Unlike the builder-based policies, With hands the caller an
 * ImmutableList builder seeded from Name and wraps the result in a new Partition. Equality depends
 * on order, so the names A then B and the names B then A make different partitions.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Renlarex.Utility;
    using Renlarex.Utility.EnumerableExtensions;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;

    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class Partition : IEquatable<Partition>
    {
        #region ValueProperty

        public ImmutableList<string> Name
        {
            get;
        }

        #endregion ValueProperty

        #region Constructors

        /// <summary>
        /// The enumerable is copied into a new immutable list, so later changes to the source
        /// sequence do not affect the partition.
        /// </summary>
        public Partition(IEnumerable<string> value)
            : this(ImmutableList<string>.Empty.AddRange(value.NotNull()))
        {
            /* Delegate construction */
        }

        public Partition(ImmutableList<string> value)
        {
            Name = value.NotNull();
        }

        #endregion Constructors

        public Partition With(
            Action<ImmutableList<string>.Builder> build)
        {
            var builder = Name.ToBuilder();

            build(builder);

            return new Partition(builder.ToImmutable());
        }

        #region NativeHandling

        internal Partition(ref DDS_PartitionQosPolicy native)
        {
            // ToImmutableList copies the names out of the native sequence into a managed list that
            // this instance owns.
            Name = CStringSeq.FromNative(ref native.name).ToImmutableList();
        }

        internal void ToNative(ref DDS_PartitionQosPolicy native)
        {
            CStringSeq.ToNative(Name, ref native.name);
        }

        #endregion NativeHandling

        #region ObjectOverridables

        public override int GetHashCode()
        {
            return Name.SequenceHashCode();
        }

        public override bool Equals(object? other)
            => Equals(other as Partition);

        public bool Equals(Partition? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Name.SequenceEqual(other.Name);
        }

        /// <summary>
        /// Created once with an empty list; each access returns this same instance.
        /// </summary>
        public static Partition Default
        {
            get;
        } = new Partition(ImmutableList<string>.Empty);

        #endregion ObjectOverridables
    }
}
