using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// This policy holds the discovery information for a discovered Publication for the discovered Topic originally
    /// assigned to the contained DataWriter
    /// </summary>
    public sealed class PublicationBuiltinTopicData : IEquatable<PublicationBuiltinTopicData>
    {
        /// <summary>
        /// The DDS key from DDS_SampleInfo_t returned in the SampleInfo with this topic
        /// </summary>
        public BuiltinTopicKey Key { get; }

        /// <summary>
        /// The key for the DomainParticipant to which the Publication belongs.
        /// </summary>
        public BuiltinTopicKey ParticipantKey { get; }

        /// <summary>
        /// <see cref="TopicName"/>
        /// </summary>
        public string TopicName { get; }

        /// <summary>
        /// <see cref="TypeName"/>
        /// </summary>
        public string TypeName { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Durability"/>
        /// </summary>
        public Durability Durability { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.DurabilityService"/>
        /// </summary>
        public DurabilityService DurabilityService { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Deadline"/>
        /// </summary>
        public Deadline Deadline { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.LatencyBudget"/>
        /// </summary>
        public LatencyBudget LatencyBudget { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Liveliness"/>
        /// </summary>
        public Liveliness Liveliness { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Reliability"/>
        /// </summary>
        public Reliability Reliability { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Lifespan"/>
        /// </summary>
        public Lifespan Lifespan { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.UserData"/>
        /// </summary>
        public UserData UserData { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Ownership"/>
        /// </summary>
        public Ownership Ownership { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.OwnershipStrength"/>
        /// </summary>
        public OwnershipStrength OwnershipStrength { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.DestinationOrder"/>
        /// </summary>
        public DestinationOrder DestinationOrder { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Presentation"/>
        /// </summary>
        public Presentation Presentation { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.Partition"/>
        /// </summary>
        public Partition Partition { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.TopicData"/>
        /// </summary>
        public TopicData TopicData { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.GroupData"/>
        /// </summary>
        public GroupData GroupData { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.DataRepresentation"/>
        /// </summary>
        public DataRepresentation Representation { get; }

        /// <summary>
        /// <see cref="Renlarex.Dds.Core.Policy.DataTags"/>
        /// </summary>
        public DataTags DataTags { get; }

        /// <summary>
        /// Returns <code>null</code> for NDDS 4.3 or earlier, because the PublicationBuiltinTopicData
        /// sent over the wire does not have the TypeCode. If TypeCode is not available, it returns
        /// <code>null</code>.
        /// </summary>
        public DynamicType DynamicType { get; }

        /// <summary>
        /// <see cref="PublisherKey"/>
        /// </summary>
        public BuiltinTopicKey PublisherKey { get; }

        /// <summary>
        /// <see cref="Property"/>
        /// </summary>
        public Property Property { get; }

        /// <summary>
        /// <see cref="UnicastLocators"/>
        /// </summary>
        public ImmutableList<Locator> UnicastLocators { get; }

        /// <summary>
        /// <see cref="VirtualGuid"/>
        /// </summary>
        public Core.Guid VirtualGuid { get; }

        /// <summary>
        /// <see cref="Service"/>
        /// </summary>
        public Service Service { get; }

        /// <summary>
        /// <see cref="RtpsProtocolVersion"/>
        /// </summary>
        public Version RtpsProtocolVersion { get; }

        /// <summary>
        /// <see cref="RtpsVendorId"/>
        /// </summary>
        public VendorId RtpsVendorId { get; }

        /// <summary>
        /// <see cref="ProductVersion"/>
        /// </summary>
        public Version ProductVersion { get; }

        /// <summary>
        /// <see cref="LocatorFilter"/>
        /// </summary>
        public LocatorFilters LocatorFilter { get; }

        /// <summary>
        /// <see cref="DisablePositiveAcks"/>
        /// </summary>
        public bool DisablePositiveAcks { get; }

        /// <summary>
        /// <see cref="PublicationName"/>
        /// </summary>
        public EntityName PublicationName { get; }

        /// <summary>
        /// Constructors to Create PublicationBuiltinTopicData for testing purpose only
        /// </summary>
        /// <param name="key"> </param>
        public PublicationBuiltinTopicData(in BuiltinTopicKey key)
        {
            // Only Key is set. ParticipantKey and PublisherKey keep their default, and TopicName,
            // TypeName, DynamicType and UnicastLocators stay null.
            Key = key;
        }

        /// <summary>
        /// Reads the native struct by ref and does not finalize it; the caller keeps ownership of
        /// the native memory.
        /// </summary>
        internal PublicationBuiltinTopicData(ref NativeInterface.Generated.DDS_PublicationBuiltinTopicData native)
        {
            // The three keys name different entities: this publication, its participant and its
            // publisher. A swapped native field here would still compile.
            Key = new BuiltinTopicKey(ref native.key);
            ParticipantKey = new BuiltinTopicKey(ref native.participant_key);
            TopicName = native.topic_name.FromNative();
            TypeName = native.type_name.FromNative();
            Durability = new Durability(ref native.durability);
            DurabilityService = new DurabilityService(ref native.durability_service);
            Deadline = new Deadline(ref native.deadline);
            LatencyBudget = new LatencyBudget(ref native.latency_budget);
            Liveliness = new Liveliness(ref native.liveliness);
            Reliability = new Reliability(ref native.reliability);
            Lifespan = new Lifespan(ref native.lifespan);
            UserData = new UserData(ref native.user_data);
            Ownership = new Ownership(ref native.ownership);
            OwnershipStrength = new OwnershipStrength(ref native.ownership_strength);
            DestinationOrder = new DestinationOrder(ref native.destination_order);
            Presentation = new Presentation(ref native.presentation);
            Partition = new Partition(ref native.partition);
            TopicData = new TopicData(ref native.topic_data);
            GroupData = new GroupData(ref native.group_data);
            Representation = new DataRepresentation(ref native.representation);
            DataTags = DataTags.FromNative(ref native.data_tags);
            // The type code and the type object are passed together. The result can be null, which
            // is why Equals compares it with object.Equals.
            DynamicType = Types.Dynamic.DynamicType.CreateFromBuiltinTopicData(native.type_code, native.type);
            PublisherKey = new BuiltinTopicKey(ref native.publisher_key);
            Property = Property.FromNative(ref native.property);
            // The native locator sequence becomes an ImmutableList, so it cannot be changed after
            // construction.
            UnicastLocators = native.unicast_locators.FromNative(Locator.FromNativeDelegate).ToImmutableList();
            // The native GUID is passed with in, so the Guid constructor cannot modify it.
            VirtualGuid = new Core.Guid(in native.virtual_guid);
            Service = new Service(ref native.service);
            RtpsProtocolVersion = VersionHelper.FromNative(native.rtps_protocol_version);
            RtpsVendorId = new VendorId(ref native.rtps_vendor_id);
            ProductVersion = VersionHelper.FromNative(native.product_version);
            LocatorFilter = new LocatorFilters(ref native.locator_filter);
            DisablePositiveAcks = native.disable_positive_acks.FromNative();
            PublicationName = new EntityName(ref native.publication_name);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
            => HashCode.Combine(Key, ParticipantKey);

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="other">The object with which to compare the current object.</param>
        /// <returns>true if obj and this instance are equal; otherwise false </returns>
        public override bool Equals(object other)
            => Equals(other as PublicationBuiltinTopicData);

        /// <summary>
        /// Determines whether the <see cref="PublicationBuiltinTopicData"/> object is equal to the current object.
        /// </summary>
        /// <param name="other">The object with which to compare the current object.</param>
        /// <returns>true if obj and this instance are equal; otherwise false </returns>
        public bool Equals(PublicationBuiltinTopicData other)
        {
            // A null argument is never equal. Equals(object) relies on this when the as cast
            // yields null for another type.
            if (other == null)
            {
                return false;
            }
            // The same reference returns early and skips the field-by-field comparison.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every field must match. GetHashCode combines only Key and ParticipantKey, which
            // equal instances always share, so hashing stays consistent with this. Strings compare
            // by ordinal value, and two null names count as equal. object.Equals treats two null
            // DynamicTypes as equal and a single null as unequal. UnicastLocators compare in
            // order, so [A, B] differs from [B, A].
            return
                Key.Equals(other.Key)
                &&
                ParticipantKey.Equals(other.ParticipantKey)
                &&
                TopicName == other.TopicName
                &&
                TypeName == other.TypeName
                &&
                object.Equals(Durability, other.Durability)
                &&
                object.Equals(DurabilityService, other.DurabilityService)
                &&
                object.Equals(Deadline, other.Deadline)
                &&
                object.Equals(LatencyBudget, other.LatencyBudget)
                &&
                object.Equals(Liveliness, other.Liveliness)
                &&
                object.Equals(Reliability, other.Reliability)
                &&
                object.Equals(Lifespan, other.Lifespan)
                &&
                object.Equals(UserData, other.UserData)
                &&
                object.Equals(Ownership, other.Ownership)
                &&
                object.Equals(OwnershipStrength, other.OwnershipStrength)
                &&
                object.Equals(DestinationOrder, other.DestinationOrder)
                &&
                object.Equals(Presentation, other.Presentation)
                &&
                object.Equals(Partition, other.Partition)
                &&
                object.Equals(TopicData, other.TopicData)
                &&
                object.Equals(GroupData, other.GroupData)
                &&
                object.Equals(Representation, other.Representation)
                &&
                object.Equals(DataTags, other.DataTags)
                &&
                object.Equals(DynamicType, other.DynamicType)
                &&
                PublisherKey.Equals(other.PublisherKey)
                &&
                object.Equals(Property, other.Property)
                &&
                (UnicastLocators == null ? other.UnicastLocators == null
                    : other.UnicastLocators != null && UnicastLocators.SequenceEqual(other.UnicastLocators))
                &&
                VirtualGuid.Equals(other.VirtualGuid)
                &&
                object.Equals(Service, other.Service)
                &&
                object.Equals(RtpsProtocolVersion, other.RtpsProtocolVersion)
                &&
                RtpsVendorId.Equals(other.RtpsVendorId)
                &&
                object.Equals(ProductVersion, other.ProductVersion)
                &&
                object.Equals(LocatorFilter, other.LocatorFilter)
                &&
                DisablePositiveAcks == other.DisablePositiveAcks
                &&
                object.Equals(PublicationName, other.PublicationName);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns> A string that represents the current object. </returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append('[');
            // A null PublicationName is left out rather than printed empty.
            if (PublicationName.Name != null)
            {
                sb.Append("PublicationName = ").Append(PublicationName.Name).Append(", ");
            }
            // A null TopicName or TypeName appends nothing, for example [Key = K, ParticipantKey =
            // P, TopicName = , TypeName = T, ...].
            sb.Append("Key = ").Append(Key).Append(", ParticipantKey = ").Append(ParticipantKey)
              .Append(", TopicName = ").Append(TopicName).Append(", TypeName = ").Append(TypeName).Append(", ...]");
            return sb.ToString();
        }
    }
}
