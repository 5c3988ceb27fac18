using System.Collections.Immutable;
using System.Linq;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Built-in topic that describes a <see cref="DataReader"/>.
    /// </summary>
    public class SubscriptionBuiltinTopicData : System.IEquatable<SubscriptionBuiltinTopicData>
    {
        /// <summary>
        /// Gets the <see cref="BuiltinTopicKey"/> of the <see cref=
        /// "DataReader"/> being described.
        /// </summary>
        public BuiltinTopicKey Key { get; }

        /// <summary>
        /// Gets the <see cref="BuiltinTopicKey"/> of the participant that
        /// contains the <see cref="DataReader"/> being described.
        /// </summary>
        public BuiltinTopicKey ParticipantKey { get; }

        /// <summary>
        /// Gets the name of the <see cref="Topic"/> associated with the
        /// described <see cref="DataReader"/>.
        /// </summary>
        public string TopicName { get; }

        /// <summary>
        /// Gets the name of the associated <see cref="Topic"/>'s type.
        /// </summary>
        public string TypeName { get; }

        /// <summary>
        /// Gets the Durability Quality of Service policy.
        /// </summary>
        public Durability Durability { get; }

        /// <summary>
        /// Gets the Deadline Quality of Service policy.
        /// </summary>
        public Deadline Deadline { get; }

        /// <summary>
        /// Gets the LatencyBudget Quality of Service policy.
        /// </summary>
        public LatencyBudget LatencyBudget { get; }

        /// <summary>
        /// Gets the Liveliness Quality of Service policy.
        /// </summary>
        public Liveliness Liveliness { get; }

        /// <summary>
        /// Gets the Reliability Quality of Service policy.
        /// </summary>
        public Reliability Reliability { get; }

        /// <summary>
        /// Gets the Ownership Quality of Service policy.
        /// </summary>
        public Ownership Ownership { get; }

        /// <summary>
        /// Gets the DestinationOrder Quality of Service policy.
        /// </summary>
        public DestinationOrder DestinationOrder { get; }

        /// <summary>
        /// Gets the UserData Quality of Service policy.
        /// </summary>
        public UserData UserData { get; }

        /// <summary>
        /// Gets the TimeBasedFilter Quality of Service policy.
        /// </summary>
        public TimeBasedFilter TimeBasedFilter { get; }

        /// <summary>
        /// Gets the Presentation Quality of Service policy.
        /// </summary>
        public Presentation Presentation { get; }

        /// <summary>
        /// Gets the Partition Quality of Service policy.
        /// </summary>
        public Partition Partition { get; }

        /// <summary>
        /// Gets the TopicData Quality of Service policy.
        /// </summary>
        public TopicData TopicData { get; }

        /// <summary>
        /// Gets the GroupData Quality of Service policy.
        /// </summary>
        public GroupData GroupData { get; }

        /// <summary>
        /// Gets the TypeConsistency Quality of Service policy.
        /// </summary>
        public TypeConsistencyEnforcement TypeConsistency { get; }

        /// <summary>
        /// Gets the Representation Quality of Service policy.
        /// </summary>
        public DataRepresentation Representation { get; }

        /// <summary>
        /// Gets the DataTags Quality of Service policy.
        /// </summary>
        public DataTags DataTags { get; }

        /// <summary>
        /// Gets the type that this <see cref="DataReader"/> supports.
        /// </summary>
        public DynamicType DynamicType { get; }

        /// <summary>
        /// Gets the <see cref="BuiltinTopicKey"/> of the <see cref=
        /// "Subscriber"/> that contains the <see cref="DataReader"/> being
        /// described.
        /// </summary>
        public BuiltinTopicKey SubscriberKey { get; }

        /// <summary>
        /// Gets the Property Quality of Service policy.
        /// </summary>
        public Property Property { get; }

        /// <summary>
        /// Gets the unicast locators for this <see cref="DataReader"/>.
        /// </summary>
        public ImmutableList<Locator> UnicastLocators { get; }

        /// <summary>
        /// Gets the multicast locators for this <see cref="DataReader"/>.
        /// </summary>
        public ImmutableList<Locator> MulticastLocators { get; }

        /// <summary>
        /// Gets the ContentFilterProperty for this <see cref="DataReader"/>.
        /// </summary>
        public ContentFilterProperty ContentFilterProperty { get; }

        /// <summary>
        /// If this reader is associated with a virtual writer, gets the
        /// virtual writer's GUID.
        /// </summary>
        public Guid VirtualGuid { get; }

        /// <summary>
        /// Gets the Service Quality of Service policy.
        /// </summary>
        public Service Service { get; }

        /// <summary>
        /// Gets the RTPS version this DataReader expects data to be published
        /// with.
        /// </summary>
        /// <remarks>
        /// This version is used by the RTPS write protocol.
        /// </remarks>
        public System.Version RtpsProtocolVersion { get; }

        /// <summary>
        /// Gets the VendorId_t that this DataReader expects the data to be
        /// published with.
        /// </summary>
        /// <remarks>
        /// This vendorId is used by the RTPS write protocol.
        /// </remarks>
        public VendorId RtpsVendorId { get; }

        /// <summary>
        /// Gets the product version of the remote DataReader.
        /// </summary>
        public System.Version ProductVersion { get; }

        /// <summary>
        /// Returns if this DataReader requires valid ACKs to be sent for
        /// published data.
        /// </summary>
        public bool DisablePositiveAcks { get; }

        /// <summary>
        /// Gets the EntityName for this <see cref="DataReader"/>.
        /// </summary>
        public EntityName SubscriptionName { get; }

        /// <summary>
        /// Creates a new empty SubscriptionBuiltinTopicData with the given key.
        /// </summary>
        public SubscriptionBuiltinTopicData(in BuiltinTopicKey key)
        {
            // Only the key is set. Every other property keeps its default, so reference-typed ones
            // such as TopicName, TypeName and the locator lists stay null.
            Key = key;
        }

        /// <summary>
        /// The native sample is taken by reference, so the large struct is not copied. Each field
        /// is converted into its managed counterpart in turn.
        /// </summary>
        internal SubscriptionBuiltinTopicData(
            ref DDS_SubscriptionBuiltinTopicData native)
        {
            Key = new BuiltinTopicKey(ref native.key);
            ParticipantKey = new BuiltinTopicKey(ref native.participant_key);
            TopicName = native.topic_name.FromNative();
            TypeName = native.type_name.FromNative();
            Durability = new Durability(ref native.durability);
            Deadline = new Deadline(ref native.deadline);
            LatencyBudget = new LatencyBudget(ref native.latency_budget);
            Liveliness = new Liveliness(ref native.liveliness);
            Reliability = new Reliability(ref native.reliability);
            Ownership = new Ownership(ref native.ownership);
            DestinationOrder = new DestinationOrder(ref native.destination_order);
            UserData = new UserData(ref native.user_data);
            TimeBasedFilter = new TimeBasedFilter(ref native.time_based_filter);
            Presentation = new Presentation(ref native.presentation);
            Partition = new Partition(ref native.partition);
            TopicData = new TopicData(ref native.topic_data);
            GroupData = new GroupData(ref native.group_data);
            TypeConsistency = new TypeConsistencyEnforcement(ref native.type_consistency);
            Representation = new DataRepresentation(ref native.representation);
            DataTags = DataTags.FromNative(ref native.data_tags);
            DynamicType = DynamicType.CreateFromBuiltinTopicData(
                native.type_code,
                native.type);
            SubscriberKey = new BuiltinTopicKey(ref native.subscriber_key);
            Property = Property.FromNative(ref native.property);
            // The locators go into immutable lists in the order the native sequence holds them.
            // Equals depends on that order.
            UnicastLocators = native.unicast_locators
                .FromNative(Locator.FromNativeDelegate)
                .ToImmutableList();
            MulticastLocators = native.multicast_locators
                .FromNative(Locator.FromNativeDelegate)
                .ToImmutableList();
            ContentFilterProperty = new ContentFilterProperty(ref native.content_filter_property);
            VirtualGuid = new Guid(native.virtual_guid);
            Service = new Service(ref native.service);
            RtpsProtocolVersion = native.rtps_protocol_version.FromNative();
            RtpsVendorId = new VendorId(ref native.rtps_vendor_id);
            ProductVersion = native.product_version.FromNative();
            DisablePositiveAcks = native.disable_positive_acks.FromNative();
            SubscriptionName = new EntityName(ref native.subscription_name);
        }

        /// <inheritdoc cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // Only the two keys are hashed. Equals requires both keys to match, so any two equal
            // instances get the same hash. Records with the same keys but different QoS settings
            // simply collide.
            return System.HashCode.Combine(Key, ParticipantKey);
        }

        /// <inheritdoc cref="object.Equals(object)"/>
        public override bool Equals(object other)
        {
            // Null and objects of any other type fail the pattern and yield false.
            return (other is SubscriptionBuiltinTopicData data) ? Equals(data) : false;
        }

        /// <inheritdoc cref="System.IEquatable{T}.Equals(T)"/>
        public bool Equals(SubscriptionBuiltinTopicData other)
        {
            // No == operator is defined on this class, so this is a reference check. It returns
            // false before any property of other is read.
            if (other == null)
            {
                return false;
            }
            else if (object.ReferenceEquals(this, other))
            {
                // For the same instance, the field-by-field comparison below is skipped.
                return true;
            }

            // The && chain stops at the first mismatch, so the two key checks can reject a
            // different reader before any QoS policy is compared. Strings compare by ordinal
            // value. The locator lists use SequenceEqual because ImmutableList compares by
            // reference. Element order counts, so the same locators in a different order make two
            // records unequal.
            return Key.Equals(other.Key)
                && object.Equals(ParticipantKey, other.ParticipantKey)
                && TopicName == other.TopicName
                && TypeName == other.TypeName
                && object.Equals(Durability, other.Durability)
                && object.Equals(Deadline, other.Deadline)
                && object.Equals(LatencyBudget, other.LatencyBudget)
                && object.Equals(Liveliness, other.Liveliness)
                && object.Equals(Reliability, other.Reliability)
                && object.Equals(Ownership, other.Ownership)
                && object.Equals(DestinationOrder, other.DestinationOrder)
                && object.Equals(UserData, other.UserData)
                && object.Equals(TimeBasedFilter, other.TimeBasedFilter)
                && object.Equals(Presentation, other.Presentation)
                && object.Equals(Partition, other.Partition)
                && object.Equals(TopicData, other.TopicData)
                && object.Equals(GroupData, other.GroupData)
                && object.Equals(TypeConsistency, other.TypeConsistency)
                && object.Equals(Representation, other.Representation)
                && object.Equals(DataTags, other.DataTags)
                && object.Equals(DynamicType, other.DynamicType)
                && object.Equals(SubscriberKey, other.SubscriberKey)
                && object.Equals(Property, other.Property)
                && (UnicastLocators == null ? other.UnicastLocators == null
                    : other.UnicastLocators != null && UnicastLocators.SequenceEqual(other.UnicastLocators))
                && (MulticastLocators == null ? other.MulticastLocators == null
                    : other.MulticastLocators != null && MulticastLocators.SequenceEqual(other.MulticastLocators))
                && object.Equals(ContentFilterProperty, other.ContentFilterProperty)
                && object.Equals(VirtualGuid, other.VirtualGuid)
                && object.Equals(Service, other.Service)
                && object.Equals(RtpsProtocolVersion, other.RtpsProtocolVersion)
                && object.Equals(RtpsVendorId, other.RtpsVendorId)
                && object.Equals(ProductVersion, other.ProductVersion)
                && DisablePositiveAcks == other.DisablePositiveAcks
                && object.Equals(SubscriptionName, other.SubscriptionName);
        }

        /// <inheritdoc cref="object.ToString"/>
        public override string ToString()
        {
            var buf = new StringBuilder();

            buf.Append("[");

            // When the entity name is absent, the SubscriptionName entry is left out entirely.
            // Example: "[Key = k, ParticipantKey = p, TopicName = t, TypeName = T, ...]".
            if (SubscriptionName.Name != null)
            {
                buf.Append("SubscriptionName = ").Append(SubscriptionName.Name).Append(", ");
            }

            // Only the identifying fields are printed, and the closing ", ...]" marks the omitted
            // QoS settings and other properties. A null TopicName or TypeName prints as nothing
            // after the "= ".
            buf.Append("Key = ").Append(Key)
                .Append(", ParticipantKey = ").Append(ParticipantKey)
                .Append(", TopicName = ").Append(TopicName)
                .Append(", TypeName = ").Append(TypeName)
                .Append(", ...]");

            return buf.ToString();
        }
    }
}
