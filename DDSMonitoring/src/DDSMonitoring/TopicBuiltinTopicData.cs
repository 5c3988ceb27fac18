/*
 * Describes a topic as a comparable, cloneable value: a builtin topic key, two strings for the
 * topic and type names, and fifteen policy objects. The parameterless constructor fills the key
 * and every policy with fresh defaults, while the strings start empty from their initializers. The
 * full constructor stores its 18 arguments as given. The copy constructor rebuilds the key and
 * policies through their own copy constructors and reuses the immutable strings. Equals and
 * GetHashCode walk the same 18 properties in declaration order, and ToString is left to
 * TopicBuiltinTopicDataSupport.Instance.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Annotations = Renlarex.Types.Annotations;
namespace DDSMonitoring
{
    public class TopicBuiltinTopicData : IDataTransportType, System.ICloneable, System.IEquatable<TopicBuiltinTopicData>
    {

        public BuiltinTopicKey_t key { get; set; }

        /// <summary>
        /// No code in this class reads Bound(255), so a longer name is stored, copied and compared
        /// as it is. Any length check would depend on other code reading the attribute.
        /// </summary>
        [Omg.Types.Bound(255)]
        public string name { get; set; } = string.Empty;

        /// <summary>
        /// Both strings start as empty strings from their initializers, which run before every
        /// constructor body. The parameterless and null-source paths therefore leave them empty
        /// rather than null. Only the full constructor, or copying an instance whose string was set
        /// to null, can make them null.
        /// </summary>
        [Omg.Types.Bound(255)]
        public string type_name { get; set; } = string.Empty;

        public DurabilityQosPolicy durability { get; set; }

        public DurabilityServiceQosPolicy durability_service { get; set; }

        public DeadlineQosPolicy deadline { get; set; }

        public LatencyBudgetQosPolicy latency_budget { get; set; }

        public LivelinessQosPolicy liveliness { get; set; }

        public ReliabilityQosPolicy reliability { get; set; }

        public TransportPriorityQosPolicy transport_priority { get; set; }

        public LifespanQosPolicy lifespan { get; set; }

        public DestinationOrderQosPolicy destination_order { get; set; }

        public HistoryQosPolicy history { get; set; }

        public ResourceLimitsQosPolicy resource_limits { get; set; }

        public OwnershipQosPolicy ownership { get; set; }

        public TopicDataQosPolicy topic_data { get; set; }

        public TypeConsistencyEnforcementQosPolicy type_consistency { get; set; }

        public DataRepresentationQosPolicy data_representation { get; set; }

        /// <summary>
        /// The key and all fifteen policies get fresh default objects. name and type_name are not
        /// touched here and keep their empty initial values.
        /// </summary>
        public TopicBuiltinTopicData()
        {

            key = new BuiltinTopicKey_t();

            durability = new DurabilityQosPolicy();

            durability_service = new DurabilityServiceQosPolicy();

            deadline = new DeadlineQosPolicy();

            latency_budget = new LatencyBudgetQosPolicy();

            liveliness = new LivelinessQosPolicy();

            reliability = new ReliabilityQosPolicy();

            transport_priority = new TransportPriorityQosPolicy();

            lifespan = new LifespanQosPolicy();

            destination_order = new DestinationOrderQosPolicy();

            history = new HistoryQosPolicy();

            resource_limits = new ResourceLimitsQosPolicy();

            ownership = new OwnershipQosPolicy();

            topic_data = new TopicDataQosPolicy();

            type_consistency = new TypeConsistencyEnforcementQosPolicy();

            data_representation = new DataRepresentationQosPolicy();

        }

        /// <summary>
        /// All 18 arguments are stored as given. Null strings replace the empty initial values, and
        /// no policy is copied, so the instance uses whatever objects the caller passed.
        /// </summary>
        public TopicBuiltinTopicData(
        BuiltinTopicKey_t key, 
            string 
        name,         string 
        type_name, 
        DurabilityQosPolicy durability, 
        DurabilityServiceQosPolicy durability_service, 
        DeadlineQosPolicy deadline, 
        LatencyBudgetQosPolicy latency_budget, 
        LivelinessQosPolicy liveliness, 
        ReliabilityQosPolicy reliability, 
        TransportPriorityQosPolicy transport_priority, 
        LifespanQosPolicy lifespan, 
        DestinationOrderQosPolicy destination_order, 
        HistoryQosPolicy history, 
        ResourceLimitsQosPolicy resource_limits, 
        OwnershipQosPolicy ownership, 
        TopicDataQosPolicy topic_data, 
        TypeConsistencyEnforcementQosPolicy type_consistency, 
        DataRepresentationQosPolicy data_representation)
        {
            this.key = key;
            this.name = name;
            this.type_name = type_name;
            this.durability = durability;
            this.durability_service = durability_service;
            this.deadline = deadline;
            this.latency_budget = latency_budget;
            this.liveliness = liveliness;
            this.reliability = reliability;
            this.transport_priority = transport_priority;
            this.lifespan = lifespan;
            this.destination_order = destination_order;
            this.history = history;
            this.resource_limits = resource_limits;
            this.ownership = ownership;
            this.topic_data = topic_data;
            this.type_consistency = type_consistency;
            this.data_representation = data_representation;
        }

        public TopicBuiltinTopicData(TopicBuiltinTopicData other)
        {
            // Returns after only the initializers have run, so name and type_name are empty
            // strings while the key and all fifteen policies are null.
            if ( other == null )
            {
                return;
            }
            key = new BuiltinTopicKey_t(other.key);
            // Strings are immutable, so reusing the source's references gives the same result as
            // copying them.
            name = other.name; 
            type_name = other.type_name; 
            durability = new DurabilityQosPolicy(other.durability);

            durability_service = new DurabilityServiceQosPolicy(other.durability_service);

            deadline = new DeadlineQosPolicy(other.deadline);

            latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);

            liveliness = new LivelinessQosPolicy(other.liveliness);

            reliability = new ReliabilityQosPolicy(other.reliability);

            transport_priority = new TransportPriorityQosPolicy(other.transport_priority);

            lifespan = new LifespanQosPolicy(other.lifespan);

            destination_order = new DestinationOrderQosPolicy(other.destination_order);

            history = new HistoryQosPolicy(other.history);

            resource_limits = new ResourceLimitsQosPolicy(other.resource_limits);

            ownership = new OwnershipQosPolicy(other.ownership);

            topic_data = new TopicDataQosPolicy(other.topic_data);

            type_consistency = new TypeConsistencyEnforcementQosPolicy(other.type_consistency);

            data_representation = new DataRepresentationQosPolicy(other.data_representation);

        }

        public override bool Equals(object val)
        {
            return Equals(val as TopicBuiltinTopicData);
        }

        /// <summary>
        /// Hashes the same 18 properties Equals compares, in the same order, and a null property
        /// contributes 0. String hashes in .NET are randomized per process, and System.HashCode
        /// adds its own per-process seed, so values differ from run to run and must not be stored
        /// or sent between processes.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode __result = new HashCode();
            __result.Add(key);
            __result.Add(name);
            __result.Add(type_name);
            __result.Add(durability);
            __result.Add(durability_service);
            __result.Add(deadline);
            __result.Add(latency_budget);
            __result.Add(liveliness);
            __result.Add(reliability);
            __result.Add(transport_priority);
            __result.Add(lifespan);
            __result.Add(destination_order);
            __result.Add(history);
            __result.Add(resource_limits);
            __result.Add(ownership);
            __result.Add(topic_data);
            __result.Add(type_consistency);
            __result.Add(data_representation);
            return __result.ToHashCode();
        }

        public object Clone()
        {
            return new TopicBuiltinTopicData(this);
        }
        /// <summary>
        /// After the null and identity checks, compares the key, then the two strings, then the
        /// policies, stopping at the first mismatch. Every property of this instance must be
        /// non-null, because each is the receiver of an Equals call.
        /// </summary>
        public bool Equals(TopicBuiltinTopicData other)
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            if(!key.Equals(other.key)) {
                return false;
            }       
            // string.Equals(string) is ordinal and case-sensitive, so "Temp" and "temp" differ. A
            // null name on the other instance compares unequal.
            if(!name.Equals(other.name)) {
                return false;
            }
            if(!type_name.Equals(other.type_name)) {
                return false;
            }
            // For example, two topics with the same key and names but different durability
            // policies return false here, before the remaining fourteen policies are looked at.
            if(!durability.Equals(other.durability)) {
                return false;
            }       
            if(!durability_service.Equals(other.durability_service)) {
                return false;
            }       
            if(!deadline.Equals(other.deadline)) {
                return false;
            }       
            if(!latency_budget.Equals(other.latency_budget)) {
                return false;
            }       
            if(!liveliness.Equals(other.liveliness)) {
                return false;
            }       
            if(!reliability.Equals(other.reliability)) {
                return false;
            }       
            if(!transport_priority.Equals(other.transport_priority)) {
                return false;
            }       
            if(!lifespan.Equals(other.lifespan)) {
                return false;
            }       
            if(!destination_order.Equals(other.destination_order)) {
                return false;
            }       
            if(!history.Equals(other.history)) {
                return false;
            }       
            if(!resource_limits.Equals(other.resource_limits)) {
                return false;
            }       
            if(!ownership.Equals(other.ownership)) {
                return false;
            }       
            if(!topic_data.Equals(other.topic_data)) {
                return false;
            }       
            if(!type_consistency.Equals(other.type_consistency)) {
                return false;
            }       
            if(!data_representation.Equals(other.data_representation)) {
                return false;
            }       
            return true;
        }

        /// <summary>
        /// The text form comes entirely from TopicBuiltinTopicDataSupport.Instance; this class adds
        /// no formatting of its own.
        /// </summary>
        public override string ToString()
        {
            return TopicBuiltinTopicDataSupport.Instance.ToString(this);
        }

    }

}
