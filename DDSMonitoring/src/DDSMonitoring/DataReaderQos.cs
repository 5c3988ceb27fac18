/*
 * Holds 27 reader policy objects as one comparable, cloneable value. There are three ways to build
 * it: the parameterless constructor gives every policy a fresh default, the long constructor
 * stores the caller's objects, and the copy constructor rebuilds each policy through that policy's
 * own copy constructor. Equals and GetHashCode visit the same properties in declaration order, so
 * the two agree. Clone reuses the copy constructor, and ToString hands formatting to
 * DataReaderQosSupport.Instance.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Annotations = Renlarex.Types.Annotations;
namespace DDSMonitoring
{
    /// <summary>
    /// Every property has a public setter and no validation, so an instance can change after
    /// construction. Equals and GetHashCode read the current values, so changing a property while
    /// the object is a key in a dictionary or hash set leaves it in the wrong bucket.
    /// </summary>
    public class DataReaderQos : IDataTransportType, System.ICloneable, System.IEquatable<DataReaderQos>
    {

        /// <summary>
        /// The declaration order below is the order the constructors, GetHashCode and Equals
        /// follow. A new policy has to be added to all of them, or equality and hashing fall out of
        /// step.
        /// </summary>
        public DurabilityQosPolicy durability { get; set; }

        public DeadlineQosPolicy deadline { get; set; }

        public LatencyBudgetQosPolicy latency_budget { get; set; }

        public LivelinessQosPolicy liveliness { get; set; }

        public ReliabilityQosPolicy reliability { get; set; }

        public DestinationOrderQosPolicy destination_order { get; set; }

        public HistoryQosPolicy history { get; set; }

        public ResourceLimitsQosPolicy resource_limits { get; set; }

        public UserDataQosPolicy user_data { get; set; }

        public OwnershipQosPolicy ownership { get; set; }

        public TimeBasedFilterQosPolicy time_based_filter { get; set; }

        public ReaderDataLifecycleQosPolicy reader_data_lifecycle { get; set; }

        public DataRepresentationQosPolicy data_representation { get; set; }

        public TypeConsistencyEnforcementQosPolicy type_consistency { get; set; }

        public DataTagQosPolicy data_tags { get; set; }

        public DataReaderResourceLimitsQosPolicy reader_resource_limits { get; set; }

        public DataReaderProtocolQosPolicy protocol { get; set; }

        public TransportSelectionQosPolicy transport_selection { get; set; }

        public TransportUnicastQosPolicy unicast { get; set; }

        public TransportMulticastQosPolicy multicast { get; set; }

        public TransportEncapsulationQosPolicy encapsulation { get; set; }

        public PropertyQosPolicy property { get; set; }

        public ServiceQosPolicy service { get; set; }

        public AvailabilityQosPolicy availability { get; set; }

        public EntityNameQosPolicy subscription_name { get; set; }

        public TransportPriorityQosPolicy transport_priority { get; set; }

        public TypeSupportQosPolicy type_support { get; set; }

        /// <summary>
        /// Each property gets its own newly constructed default policy, so an instance built here
        /// has no null property and can be compared or hashed straight away.
        /// </summary>
        public DataReaderQos()
        {

            durability = new DurabilityQosPolicy();

            deadline = new DeadlineQosPolicy();

            latency_budget = new LatencyBudgetQosPolicy();

            liveliness = new LivelinessQosPolicy();

            reliability = new ReliabilityQosPolicy();

            destination_order = new DestinationOrderQosPolicy();

            history = new HistoryQosPolicy();

            resource_limits = new ResourceLimitsQosPolicy();

            user_data = new UserDataQosPolicy();

            ownership = new OwnershipQosPolicy();

            time_based_filter = new TimeBasedFilterQosPolicy();

            reader_data_lifecycle = new ReaderDataLifecycleQosPolicy();

            data_representation = new DataRepresentationQosPolicy();

            type_consistency = new TypeConsistencyEnforcementQosPolicy();

            data_tags = new DataTagQosPolicy();

            reader_resource_limits = new DataReaderResourceLimitsQosPolicy();

            protocol = new DataReaderProtocolQosPolicy();

            transport_selection = new TransportSelectionQosPolicy();

            unicast = new TransportUnicastQosPolicy();

            multicast = new TransportMulticastQosPolicy();

            encapsulation = new TransportEncapsulationQosPolicy();

            property = new PropertyQosPolicy();

            service = new ServiceQosPolicy();

            availability = new AvailabilityQosPolicy();

            subscription_name = new EntityNameQosPolicy();

            transport_priority = new TransportPriorityQosPolicy();

            type_support = new TypeSupportQosPolicy();

        }

        /// <summary>
        /// Each argument is stored as passed, with no null check and none of the per-policy copying
        /// the copy constructor does. A null argument stays null, and that property must be set
        /// before Equals is called on this instance.
        /// </summary>
        public DataReaderQos(
        DurabilityQosPolicy durability, 
        DeadlineQosPolicy deadline, 
        LatencyBudgetQosPolicy latency_budget, 
        LivelinessQosPolicy liveliness, 
        ReliabilityQosPolicy reliability, 
        DestinationOrderQosPolicy destination_order, 
        HistoryQosPolicy history, 
        ResourceLimitsQosPolicy resource_limits, 
        UserDataQosPolicy user_data, 
        OwnershipQosPolicy ownership, 
        TimeBasedFilterQosPolicy time_based_filter, 
        ReaderDataLifecycleQosPolicy reader_data_lifecycle, 
        DataRepresentationQosPolicy data_representation, 
        TypeConsistencyEnforcementQosPolicy type_consistency, 
        DataTagQosPolicy data_tags, 
        DataReaderResourceLimitsQosPolicy reader_resource_limits, 
        DataReaderProtocolQosPolicy protocol, 
        TransportSelectionQosPolicy transport_selection, 
        TransportUnicastQosPolicy unicast, 
        TransportMulticastQosPolicy multicast, 
        TransportEncapsulationQosPolicy encapsulation, 
        PropertyQosPolicy property, 
        ServiceQosPolicy service, 
        AvailabilityQosPolicy availability, 
        EntityNameQosPolicy subscription_name, 
        TransportPriorityQosPolicy transport_priority, 
        TypeSupportQosPolicy type_support)
        {
            this.durability = durability;
            this.deadline = deadline;
            this.latency_budget = latency_budget;
            this.liveliness = liveliness;
            this.reliability = reliability;
            this.destination_order = destination_order;
            this.history = history;
            this.resource_limits = resource_limits;
            this.user_data = user_data;
            this.ownership = ownership;
            this.time_based_filter = time_based_filter;
            this.reader_data_lifecycle = reader_data_lifecycle;
            this.data_representation = data_representation;
            this.type_consistency = type_consistency;
            this.data_tags = data_tags;
            this.reader_resource_limits = reader_resource_limits;
            this.protocol = protocol;
            this.transport_selection = transport_selection;
            this.unicast = unicast;
            this.multicast = multicast;
            this.encapsulation = encapsulation;
            this.property = property;
            this.service = service;
            this.availability = availability;
            this.subscription_name = subscription_name;
            this.transport_priority = transport_priority;
            this.type_support = type_support;
        }

        /// <summary>
        /// Each property is rebuilt with the matching policy's copy constructor, so the new
        /// instance holds newly constructed policy objects rather than the source's. How deep each
        /// copy goes is decided by those constructors.
        /// </summary>
        public DataReaderQos(DataReaderQos other)
        {
            // A null source returns before any assignment, leaving all 27 properties null, unlike
            // the parameterless constructor, which fills them.
            if ( other == null )
            {
                return;
            }
            // The source's property is handed to the policy copy constructor as it is, so a source
            // whose property was set to null passes null on.
            durability = new DurabilityQosPolicy(other.durability);

            deadline = new DeadlineQosPolicy(other.deadline);

            latency_budget = new LatencyBudgetQosPolicy(other.latency_budget);

            liveliness = new LivelinessQosPolicy(other.liveliness);

            reliability = new ReliabilityQosPolicy(other.reliability);

            destination_order = new DestinationOrderQosPolicy(other.destination_order);

            history = new HistoryQosPolicy(other.history);

            resource_limits = new ResourceLimitsQosPolicy(other.resource_limits);

            user_data = new UserDataQosPolicy(other.user_data);

            ownership = new OwnershipQosPolicy(other.ownership);

            time_based_filter = new TimeBasedFilterQosPolicy(other.time_based_filter);

            reader_data_lifecycle = new ReaderDataLifecycleQosPolicy(other.reader_data_lifecycle);

            data_representation = new DataRepresentationQosPolicy(other.data_representation);

            type_consistency = new TypeConsistencyEnforcementQosPolicy(other.type_consistency);

            data_tags = new DataTagQosPolicy(other.data_tags);

            reader_resource_limits = new DataReaderResourceLimitsQosPolicy(other.reader_resource_limits);

            protocol = new DataReaderProtocolQosPolicy(other.protocol);

            transport_selection = new TransportSelectionQosPolicy(other.transport_selection);

            unicast = new TransportUnicastQosPolicy(other.unicast);

            multicast = new TransportMulticastQosPolicy(other.multicast);

            encapsulation = new TransportEncapsulationQosPolicy(other.encapsulation);

            property = new PropertyQosPolicy(other.property);

            service = new ServiceQosPolicy(other.service);

            availability = new AvailabilityQosPolicy(other.availability);

            subscription_name = new EntityNameQosPolicy(other.subscription_name);

            transport_priority = new TransportPriorityQosPolicy(other.transport_priority);

            type_support = new TypeSupportQosPolicy(other.type_support);

        }

        /// <summary>
        /// The as cast turns null, or any object that is not a DataReaderQos, into null, and the
        /// typed overload answers that with false. Subclass instances pass the cast.
        /// </summary>
        public override bool Equals(object val)
        {
            return Equals(val as DataReaderQos);
        }

        /// <summary>
        /// Feeds into System.HashCode the same 27 properties Equals compares. HashCode.Add
        /// contributes 0 for a null property instead of dereferencing it. HashCode uses a
        /// per-process random seed, so these values differ from run to run and must not be stored
        /// or sent elsewhere. Equal instances hash alike only while each policy's GetHashCode
        /// agrees with its own Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode __result = new HashCode();
            __result.Add(durability);
            __result.Add(deadline);
            __result.Add(latency_budget);
            __result.Add(liveliness);
            __result.Add(reliability);
            __result.Add(destination_order);
            __result.Add(history);
            __result.Add(resource_limits);
            __result.Add(user_data);
            __result.Add(ownership);
            __result.Add(time_based_filter);
            __result.Add(reader_data_lifecycle);
            __result.Add(data_representation);
            __result.Add(type_consistency);
            __result.Add(data_tags);
            __result.Add(reader_resource_limits);
            __result.Add(protocol);
            __result.Add(transport_selection);
            __result.Add(unicast);
            __result.Add(multicast);
            __result.Add(encapsulation);
            __result.Add(property);
            __result.Add(service);
            __result.Add(availability);
            __result.Add(subscription_name);
            __result.Add(transport_priority);
            __result.Add(type_support);
            return __result.ToHashCode();
        }

        /// <summary>
        /// The result is typed as object, so callers cast it back to DataReaderQos. Because the
        /// copy constructor builds new policy objects, replacing or changing a policy on the clone
        /// leaves the source's policy objects alone.
        /// </summary>
        public object Clone()
        {
            return new DataReaderQos(this);
        }
        /// <summary>
        /// A null check and an identity shortcut come first, then each policy's own Equals in
        /// declaration order, stopping at the first mismatch. The order affects only how soon a
        /// mismatch is found, never the result. This instance's properties are the receivers, so
        /// all of them must be non-null.
        /// </summary>
        public bool Equals(DataReaderQos other)
        {
            // The class declares no == operator, so this is a reference test against null.
            if (other == null) {
                return false;
            }

            // The same reference is equal without visiting the 27 policies.
            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            // For example, two instances that differ only in type_support pass all 26 earlier
            // checks and return false at the last one.
            if(!durability.Equals(other.durability)) {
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
            if(!destination_order.Equals(other.destination_order)) {
                return false;
            }       
            if(!history.Equals(other.history)) {
                return false;
            }       
            if(!resource_limits.Equals(other.resource_limits)) {
                return false;
            }       
            if(!user_data.Equals(other.user_data)) {
                return false;
            }       
            if(!ownership.Equals(other.ownership)) {
                return false;
            }       
            if(!time_based_filter.Equals(other.time_based_filter)) {
                return false;
            }       
            if(!reader_data_lifecycle.Equals(other.reader_data_lifecycle)) {
                return false;
            }       
            if(!data_representation.Equals(other.data_representation)) {
                return false;
            }       
            if(!type_consistency.Equals(other.type_consistency)) {
                return false;
            }       
            if(!data_tags.Equals(other.data_tags)) {
                return false;
            }       
            if(!reader_resource_limits.Equals(other.reader_resource_limits)) {
                return false;
            }       
            if(!protocol.Equals(other.protocol)) {
                return false;
            }       
            if(!transport_selection.Equals(other.transport_selection)) {
                return false;
            }       
            if(!unicast.Equals(other.unicast)) {
                return false;
            }       
            if(!multicast.Equals(other.multicast)) {
                return false;
            }       
            if(!encapsulation.Equals(other.encapsulation)) {
                return false;
            }       
            if(!property.Equals(other.property)) {
                return false;
            }       
            if(!service.Equals(other.service)) {
                return false;
            }       
            if(!availability.Equals(other.availability)) {
                return false;
            }       
            if(!subscription_name.Equals(other.subscription_name)) {
                return false;
            }       
            if(!transport_priority.Equals(other.transport_priority)) {
                return false;
            }       
            if(!type_support.Equals(other.type_support)) {
                return false;
            }       
            return true;
        }

        /// <summary>
        /// The text layout is defined by the shared DataReaderQosSupport.Instance, not here.
        /// </summary>
        public override string ToString()
        {
            return DataReaderQosSupport.Instance.ToString(this);
        }

    }

}
