/*
 * Groups seven subscriber-level policy objects into one comparable, cloneable value. The
 * parameterless constructor gives each policy a fresh default, the seven-argument constructor
 * stores the given objects, and the copy constructor rebuilds each through its type's copy
 * constructor. Equals and GetHashCode visit the same seven properties in declaration order, Clone
 * goes through the copy constructor, and ToString is left to SubscriberQosSupport.Instance.
 */
using System;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Annotations = Renlarex.Types.Annotations;
namespace DDSMonitoring
{
    public class SubscriberQos : IDataTransportType, System.ICloneable, System.IEquatable<SubscriberQos>
    {

        public PresentationQosPolicy presentation { get; set; }

        public PartitionQosPolicy partition { get; set; }

        public GroupDataQosPolicy group_data { get; set; }

        public EntityFactoryQosPolicy entity_factory { get; set; }

        public ExclusiveAreaQosPolicy exclusive_area { get; set; }

        /// <summary>
        /// Its type holds only one flag, so this property's part in equality and hashing comes down
        /// to vendor_specific_entity alone.
        /// </summary>
        public SubscriberProtocolQosPolicy protocol { get; set; }

        public EntityNameQosPolicy subscriber_name { get; set; }

        public SubscriberQos()
        {

            presentation = new PresentationQosPolicy();

            partition = new PartitionQosPolicy();

            group_data = new GroupDataQosPolicy();

            entity_factory = new EntityFactoryQosPolicy();

            exclusive_area = new ExclusiveAreaQosPolicy();

            protocol = new SubscriberProtocolQosPolicy();

            subscriber_name = new EntityNameQosPolicy();

        }

        /// <summary>
        /// Arguments are stored as given, with no copying or null check.
        /// SubscriberProtocolQosPolicy is a class, so the caller and this instance share that
        /// protocol object, and a later change to its flag through either reference shows in both.
        /// </summary>
        public SubscriberQos(
        PresentationQosPolicy presentation, 
        PartitionQosPolicy partition, 
        GroupDataQosPolicy group_data, 
        EntityFactoryQosPolicy entity_factory, 
        ExclusiveAreaQosPolicy exclusive_area, 
        SubscriberProtocolQosPolicy protocol, 
        EntityNameQosPolicy subscriber_name)
        {
            this.presentation = presentation;
            this.partition = partition;
            this.group_data = group_data;
            this.entity_factory = entity_factory;
            this.exclusive_area = exclusive_area;
            this.protocol = protocol;
            this.subscriber_name = subscriber_name;
        }

        public SubscriberQos(SubscriberQos other)
        {
            // A null source leaves all seven properties null, unlike the parameterless
            // constructor.
            if ( other == null )
            {
                return;
            }
            presentation = new PresentationQosPolicy(other.presentation);

            partition = new PartitionQosPolicy(other.partition);

            group_data = new GroupDataQosPolicy(other.group_data);

            entity_factory = new EntityFactoryQosPolicy(other.entity_factory);

            exclusive_area = new ExclusiveAreaQosPolicy(other.exclusive_area);

            // The copy constructor shown above copies the flag, so the new instance owns a
            // separate protocol object with the same value.
            protocol = new SubscriberProtocolQosPolicy(other.protocol);

            subscriber_name = new EntityNameQosPolicy(other.subscriber_name);

        }

        public override bool Equals(object val)
        {
            return Equals(val as SubscriberQos);
        }

        public override int GetHashCode()
        {
            HashCode __result = new HashCode();
            __result.Add(presentation);
            __result.Add(partition);
            __result.Add(group_data);
            __result.Add(entity_factory);
            __result.Add(exclusive_area);
            // Uses the same seven properties as Equals, in the same order. A null property adds 0
            // through HashCode.Add.
            __result.Add(protocol);
            __result.Add(subscriber_name);
            return __result.ToHashCode();
        }

        public object Clone()
        {
            return new SubscriberQos(this);
        }
        /// <summary>
        /// After the null and identity checks, the policies are compared in order. For example, two
        /// instances differing only in protocol.vendor_specific_entity, true against false, pass
        /// five comparisons and return false at protocol.
        /// </summary>
        public bool Equals(SubscriberQos other)
        {
            if (other == null) {
                return false;
            }

            if (object.ReferenceEquals(this, other)) {
                return true;
            }
            if(!presentation.Equals(other.presentation)) {
                return false;
            }       
            if(!partition.Equals(other.partition)) {
                return false;
            }       
            if(!group_data.Equals(other.group_data)) {
                return false;
            }       
            if(!entity_factory.Equals(other.entity_factory)) {
                return false;
            }       
            if(!exclusive_area.Equals(other.exclusive_area)) {
                return false;
            }       
            if(!protocol.Equals(other.protocol)) {
                return false;
            }       
            if(!subscriber_name.Equals(other.subscriber_name)) {
                return false;
            }       
            return true;
        }

        public override string ToString()
        {
            return SubscriberQosSupport.Instance.ToString(this);
        }

    }

}
