using System;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Built-in topic that describes a <see cref="Topic"/>.
    /// </summary>
    public sealed class TopicBuiltinTopicData : IEquatable<TopicBuiltinTopicData>
    {
        /// <summary>
        /// Gets the <see cref="BuiltinTopicKey"/> of the described <see cref=
        /// "Topic"/>.
        /// </summary>
        /// <remarks>
        /// The <see cref="BuiltinTopicKey"/> is a value assigned by the
        /// middleware that uniquely identifies the topic inside the domain.
        /// </remarks>
        public BuiltinTopicKey Key { get; }

        /// <summary>
        /// Gets the topic name.
        /// </summary>
        /// <remarks>
        /// For information on the restrictions of topic names, see
        /// <see cref="DomainParticipant.CreateTopic"/>.
        /// </remarks>
        public string Name { get; }

        /// <summary>
        /// Gets the name of the type attached to the <see cref="Topic"/>.
        /// </summary>
        public string TypeName { get; }

        /// <summary>
        /// Gets the Durability Quality of Service policy.
        /// </summary>
        public Durability Durability { get; }

        /// <summary>
        /// Gets the DurabilityService Quality of Service policy.
        /// </summary>
        public DurabilityService DurabilityService { get; }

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
        /// Gets the TransportPriority Quality of Service policy.
        /// </summary>
        public TransportPriority TransportPriority { get; }

        /// <summary>
        /// Gets the Lifespan Quality of Service policy.
        /// </summary>
        public Lifespan Lifespan { get; }

        /// <summary>
        /// Gets the DestinationOrder Quality of Service policy.
        /// </summary>
        public DestinationOrder DestinationOrder { get; }

        /// <summary>
        /// Gets the History Quality of Service policy.
        /// </summary>
        public History History { get; }

        /// <summary>
        /// Gets the ResourceLimits Quality of Service policy.
        /// </summary>
        public ResourceLimits ResourceLimits { get; }

        /// <summary>
        /// Gets the Ownership Quality of Service policy.
        /// </summary>
        public Ownership Ownership { get; }

        /// <summary>
        /// Gets the TopicData Quality of Service policy.
        /// </summary>
        public TopicData TopicData { get; }

        /// <summary>
        /// Gets the Representation Quality of Service policy.
        /// </summary>
        public DataRepresentation Representation { get; }

        /// <summary>
        /// Creates a new empty TopicBuiltinTopicData with the given key.
        /// </summary>
        public TopicBuiltinTopicData(in BuiltinTopicKey key)
        {
            // Only the key is set. Name, TypeName and any reference-typed policy properties stay
            // at their defaults.
            Key = key;
        }

        /// <summary>
        /// The native topic sample is taken by reference to avoid copying the struct. Each field is
        /// converted into its managed counterpart.
        /// </summary>
        internal TopicBuiltinTopicData(
            ref DDS_TopicBuiltinTopicData native)
        {
            Key = new BuiltinTopicKey(ref native.key);
            Name = native.name.FromNative();
            TypeName = native.type_name.FromNative();
            Durability = new Durability(ref native.durability);
            DurabilityService = new DurabilityService(ref native.durability_service);
            Deadline = new Deadline(ref native.deadline);
            LatencyBudget = new LatencyBudget(ref native.latency_budget);
            Liveliness = new Liveliness(ref native.liveliness);
            Reliability = new Reliability(ref native.reliability);
            TransportPriority = new TransportPriority(ref native.transport_priority);
            Lifespan = new Lifespan(ref native.lifespan);
            DestinationOrder = new DestinationOrder(ref native.destination_order);
            History = new History(ref native.history);
            ResourceLimits = new ResourceLimits(ref native.resource_limits);
            Ownership = new Ownership(ref native.ownership);
            TopicData = new TopicData(ref native.topic_data);
            Representation = new DataRepresentation(ref native.representation);
        }

        /// <inheritdoc cref="object.GetHashCode"/>
        public override int GetHashCode()
        {
            // The key alone is hashed. Equals requires equal keys, so equal instances always share
            // a hash code, and records that differ only in QoS settings collide.
            return Key.GetHashCode();
        }

        /// <inheritdoc cref="object.Equals(object)"/>
        public override bool Equals(object other)
        {
            // Null and other types yield false. The class is sealed, so no derived type can match
            // the pattern.
            return (other is TopicBuiltinTopicData data) ? Equals(data) : false;
        }

        /// <inheritdoc cref="IEquatable{T}.Equals(T)"/>
        public bool Equals(TopicBuiltinTopicData other)
        {
            // This is a reference check, and it returns false before any member of other is
            // touched.
            if (other == null)
            {
                return false;
            }
            else if (object.ReferenceEquals(this, other))
            {
                // For the same instance, the field-by-field comparison below is skipped.
                return true;
            }

            // Key is compared first, so records for different topics are rejected without walking
            // the QoS policies. Name and TypeName compare by ordinal value.
            return this.Key.Equals(other.Key)
                && this.Name == other.Name
                && this.TypeName == other.TypeName
                && object.Equals(this.Durability, other.Durability)
                && object.Equals(this.DurabilityService, other.DurabilityService)
                && object.Equals(this.Deadline, other.Deadline)
                && object.Equals(this.LatencyBudget, other.LatencyBudget)
                && object.Equals(this.Liveliness, other.Liveliness)
                && object.Equals(this.Reliability, other.Reliability)
                && object.Equals(this.TransportPriority, other.TransportPriority)
                && object.Equals(this.Lifespan, other.Lifespan)
                && object.Equals(this.DestinationOrder, other.DestinationOrder)
                && object.Equals(this.History, other.History)
                && object.Equals(this.ResourceLimits, other.ResourceLimits)
                && object.Equals(this.Ownership, other.Ownership)
                && object.Equals(this.TopicData, other.TopicData)
                && object.Equals(this.Representation, other.Representation);
        }

        /// <inheritdoc cref="object.ToString"/>
        public override string ToString()
        {
            var buf = new StringBuilder();
            // Only Name, TypeName and Key are printed, and ", ...]" marks the omitted QoS
            // policies. Example: "[Name = t, TypeName = T, Key = k, ...]".
            buf.Append("[Name = ").Append(Name)
                .Append(", TypeName = ").Append(TypeName)
                .Append(", Key = ").Append(Key)
                .Append(", ...]");
            return buf.ToString();
        }
    }
}
