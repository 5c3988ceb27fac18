/*
 * Holds four presentation options, an access scope and three flags, as an immutable value marked
 * changeable until enable. It maps them to and from the native presentation policy struct. Values
 * come from a PresentationBuilder, normally through With, or from a native struct. On the native
 * side the booleans pass through FromNative and ToNative, and the scope is cast between the
 * managed and native enums. The default is read from the publisher QoS default.
 */
namespace Renlarex.Dds.Core.Policy
{
    using System;

    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;
    
    using Omg.Dds.Core.Policy;
    using Omg.Dds.Core;
    using Renlarex.Dds.Publication;

    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Presentation : IEquatable<Presentation>
    {
        #region ValueProperty

        public PresentationAccessScopeKind AccessScope
        {
            get;
        }

        public bool CoherentAccess
        {
            get;
        }

        public bool OrderedAccess
        {
            get;
        }

        public bool DropIncompleteCoherentSet
        {
            get;
        }

        #endregion ValueProperty

        /// <summary>
        /// Evaluated on each access, so it returns whatever PublisherQos.Default holds at that
        /// moment.
        /// </summary>
        public static Presentation Default
            => PublisherQos.Default.Presentation; 

        #region Constructors
        
        internal Presentation(PresentationBuilder data)
        {
            AccessScope = data.AccessScope;
            CoherentAccess = data.CoherentAccess;
            OrderedAccess = data.OrderedAccess;
            DropIncompleteCoherentSet = data.DropIncompleteCoherentSet;
        }

        #endregion Constructors

        /// <summary>
        /// The callback edits a builder copied from this instance. Build then creates a separate
        /// Presentation and leaves this one as it was.
        /// </summary>
        public Presentation With(
            Action<PresentationBuilder> build)
        {
            var builder = new PresentationBuilder(this);

            build(builder);

            return builder.Build();
        }

        #region NativeHandling

        internal Presentation(ref DDS_PresentationQosPolicy native)
        {
            // The cast does not validate, so an unknown native scope is stored as its raw number.
            AccessScope = (PresentationAccessScopeKind)native.access_scope;
            CoherentAccess = native.coherent_access.FromNative();
            OrderedAccess = native.ordered_access.FromNative();
            DropIncompleteCoherentSet = native.drop_incomplete_coherent_set.FromNative();
        }

        internal void ToNative(ref DDS_PresentationQosPolicy native)
        {
            native.access_scope = (DDS_PresentationQosPolicyAccessScopeKind) AccessScope;
            native.coherent_access = CoherentAccess.ToNative();
            native.ordered_access = OrderedAccess.ToNative();
            native.drop_incomplete_coherent_set = DropIncompleteCoherentSet.ToNative();
        }

        #endregion NativeHandling

        #region ObjectOverridables

        /// <summary>
        /// All four fields feed both the hash and Equals. Changing any one of them, for example
        /// OrderedAccess from false to true, gives a value that is not equal and usually hashes
        /// differently.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = default;

            hash = HashCode.Combine(
                    AccessScope,
                    CoherentAccess,
                    OrderedAccess,
                    DropIncompleteCoherentSet);

            return hash;
        }

        public override bool Equals(object? other)
            => Equals(other as Presentation);

        public bool Equals(Presentation? other)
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
                (AccessScope == other.AccessScope) &&
                (CoherentAccess == other.CoherentAccess) &&
                (OrderedAccess == other.OrderedAccess) &&
                (DropIncompleteCoherentSet == other.DropIncompleteCoherentSet);
        }

        #endregion ObjectOverridables
    }
}
