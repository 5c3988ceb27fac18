/*
 * Bundles fifteen QoS policy objects for a topic, covering topic data, durability, reliability and
 * history through to data representation and TopicProtocolQosPolicy. The parameterless constructor
 * gives every policy a fresh default instance, and the copy constructor, which Clone uses,
 * rebuilds each policy with that policy's own copy constructor. Equals and GetHashCode walk the
 * fifteen policies in the same declaration order and rely on each policy's own Equals and
 * GetHashCode, so changing how one policy compares changes how TopicQos compares. ToString
 * delegates to TopicQosSupport.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class TopicQos : IDataTransportType ,System.ICloneable,System.IEquatable<TopicQos>
    {
        /// <summary>
        /// Each property has a setter, so it can be replaced; it then holds whatever object was
        /// assigned, shared with the code that assigned it.
        /// </summary>
        public TopicDataQosPolicy topic_data { get; set; }

        public DurabilityQosPolicy durability { get; set; }

        public DurabilityServiceQosPolicy durability_service { get; set; }

        public DeadlineQosPolicy deadline { get; set; }

        public LatencyBudgetQosPolicy latency_budget { get; set; }

        public LivelinessQosPolicy liveliness { get; set; }

        public ReliabilityQosPolicy reliability { get; set; }

        public DestinationOrderQosPolicy destination_order { get; set; }

        public HistoryQosPolicy history { get; set; }

        public ResourceLimitsQosPolicy resource_limits { get; set; }

        public TransportPriorityQosPolicy transport_priority { get; set; }

        public LifespanQosPolicy lifespan { get; set; }

        public OwnershipQosPolicy ownership { get; set; }

        public DataRepresentationQosPolicy data_representation { get; set; }

        public TopicProtocolQosPolicy protocol { get; set; }

        /// <summary>
        /// Creating all fifteen policies up front means that Equals, GetHashCode and the copy
        /// constructor find no null property on a TopicQos built with this constructor.
        /// </summary>
        public TopicQos() {
            topic_data = new TopicDataQosPolicy();
            durability = new DurabilityQosPolicy();
            durability_service = new DurabilityServiceQosPolicy();
            deadline = new DeadlineQosPolicy();
            latency_budget = new LatencyBudgetQosPolicy();
            liveliness = new LivelinessQosPolicy();
            reliability = new ReliabilityQosPolicy();
            destination_order = new DestinationOrderQosPolicy();
            history = new HistoryQosPolicy();
            resource_limits = new ResourceLimitsQosPolicy();
            transport_priority = new TransportPriorityQosPolicy();
            lifespan = new LifespanQosPolicy();
            ownership = new OwnershipQosPolicy();
            data_representation = new DataRepresentationQosPolicy();
            protocol = new TopicProtocolQosPolicy();
        }

        /// <summary>
        /// Stores all fifteen references as given without copying anything, so the caller and this
        /// object share the same policy objects.
        /// </summary>
        public TopicQos(
            TopicDataQosPolicy topic_data,
            DurabilityQosPolicy durability,
            DurabilityServiceQosPolicy durability_service,
            DeadlineQosPolicy deadline,
            LatencyBudgetQosPolicy latency_budget,
            LivelinessQosPolicy liveliness,
            ReliabilityQosPolicy reliability,
            DestinationOrderQosPolicy destination_order,
            HistoryQosPolicy history,
            ResourceLimitsQosPolicy resource_limits,
            TransportPriorityQosPolicy transport_priority,
            LifespanQosPolicy lifespan,
            OwnershipQosPolicy ownership,
            DataRepresentationQosPolicy data_representation,
            TopicProtocolQosPolicy protocol) {
            this.topic_data = topic_data;
            this.durability = durability;
            this.durability_service = durability_service;
            this.deadline = deadline;
            this.latency_budget = latency_budget;
            this.liveliness = liveliness;
            this.reliability = reliability;
            this.destination_order = destination_order;
            this.history = history;
            this.resource_limits = resource_limits;
            this.transport_priority = transport_priority;
            this.lifespan = lifespan;
            this.ownership = ownership;
            this.data_representation = data_representation;
            this.protocol = protocol;
        }

        /// <summary>
        /// Duplicates each policy through its own copy constructor; for protocol that is
        /// TopicProtocolQosPolicy's, which copies its single flag. A null source returns early and
        /// leaves all fifteen properties null.
        /// </summary>
        public TopicQos(TopicQos other) {
            if (other == null) {
                return;
            }
            topic_data = new TopicDataQosPolicy(other.topic_data);
            durability = new DurabilityQosPolicy(other.durability);
            durability_service = new DurabilityServiceQosPolicy(other.durability_service);
            deadline = new DeadlineQosPolicy(other.deadline);
            latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);
            liveliness = new LivelinessQosPolicy(other.liveliness);
            reliability = new ReliabilityQosPolicy(other.reliability);
            destination_order = new DestinationOrderQosPolicy(other.destination_order);
            history = new HistoryQosPolicy(other.history);
            resource_limits = new ResourceLimitsQosPolicy(other.resource_limits);
            transport_priority = new TransportPriorityQosPolicy(other.transport_priority);
            lifespan = new LifespanQosPolicy(other.lifespan);
            ownership = new OwnershipQosPolicy(other.ownership);
            data_representation = new DataRepresentationQosPolicy(other.data_representation);
            protocol = new TopicProtocolQosPolicy(other.protocol);
        }

        public object Clone() {
            return new TopicQos(this);
        }

        /// <summary>
        /// System.HashCode combines each policy's own GetHashCode in declaration order. Two
        /// TopicQos objects built from equal policies therefore hash alike, as long as each policy
        /// keeps its hash consistent with its Equals.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(topic_data);
            __h.Add(durability);
            __h.Add(durability_service);
            __h.Add(deadline);
            __h.Add(latency_budget);
            __h.Add(liveliness);
            __h.Add(reliability);
            __h.Add(destination_order);
            __h.Add(history);
            __h.Add(resource_limits);
            __h.Add(transport_priority);
            __h.Add(lifespan);
            __h.Add(ownership);
            __h.Add(data_representation);
            __h.Add(protocol);
            return __h.ToHashCode();
        }

        public bool Equals(TopicQos other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // Evaluates left to right and stops at the first policy that differs. For example, if
            // every earlier policy compares equal and only protocol.vendor_specific_entity
            // differs, all fifteen comparisons run and the last one returns false.
            return 
                topic_data.Equals(other.topic_data) &&
                durability.Equals(other.durability) &&
                durability_service.Equals(other.durability_service) &&
                deadline.Equals(other.deadline) &&
                latency_budget.Equals(other.latency_budget) &&
                liveliness.Equals(other.liveliness) &&
                reliability.Equals(other.reliability) &&
                destination_order.Equals(other.destination_order) &&
                history.Equals(other.history) &&
                resource_limits.Equals(other.resource_limits) &&
                transport_priority.Equals(other.transport_priority) &&
                lifespan.Equals(other.lifespan) &&
                ownership.Equals(other.ownership) &&
                data_representation.Equals(other.data_representation) &&
                protocol.Equals(other.protocol);
        }

        /// <summary>
        /// The "as" cast yields null for an object of any other type, and the typed overload
        /// answers null with false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as TopicQos);
        }

        public override string ToString() {
            return TopicQosSupport.Instance.ToString(this);
        }
    }
}
