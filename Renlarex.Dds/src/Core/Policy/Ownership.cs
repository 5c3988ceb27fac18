/*
 * Wraps a single ownership kind as an immutable value and maps it to and from the native ownership
 * policy struct. Instances come from the public constructor, from an OwnershipBuilder through
 * With, or from a native struct. The attribute marks the policy as changeable until enable.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.Topics;

    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Ownership : IEquatable<Ownership>
    {
        #region ValueProperty

        public OwnershipKind Kind
        {
            get;
        }

        #endregion ValueProperty

        public static Ownership Default
            => TopicQos.Default.Ownership; 

        public Ownership(OwnershipKind kind)
        {
            Kind = kind;
        }

        #region Constructors

        internal Ownership(OwnershipBuilder data)
        {
            Kind = data.Kind;
        }

        #endregion Constructors

        /// <summary>
        /// Leaves this instance unchanged: the builder starts from its kind, the callback edits it,
        /// and Build returns a new object.
        /// </summary>
        public Ownership With(
            Action<OwnershipBuilder> build)
        {
            var builder = new OwnershipBuilder(this);

            build(builder);

            return builder.Build();
        }

        #region NativeHandling

        internal Ownership(ref DDS_OwnershipQosPolicy native)
        {
            // The enum cast is unchecked, so a native kind with no matching OwnershipKind member
            // is kept as its raw number rather than rejected.
            Kind = (OwnershipKind)native.kind;
        }

        internal void ToNative(ref DDS_OwnershipQosPolicy native)
        {
            native.kind = (DDS_OwnershipQosPolicyKind) Kind;
        }

        #endregion NativeHandling

        #region ObjectOverridables

        public override int GetHashCode()
        {
            int hash = default;

            hash = HashCode.Combine(
                Kind);

            return hash;
        }

        public override bool Equals(object? other)
            => Equals(other as Ownership);

        public bool Equals(Ownership? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return 
                Kind == other.Kind;
        }

        #endregion ObjectOverridables
    }
}
