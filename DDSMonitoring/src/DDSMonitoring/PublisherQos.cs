/*
 * Groups eight publisher QoS policy objects into one mutable value object that can be copied,
 * compared and hashed by content. The parameterless constructor allocates a fresh default instance
 * of each policy, and the full constructor stores the eight references it is given. The copy
 * constructor, used by Clone, rebuilds each policy through that policy's own copy constructor.
 * Equals and GetHashCode delegate to the nested policies in the same order, so equal objects hash
 * equal only if each policy type keeps that rule.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Omg.Types.Support;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class PublisherQos : IDataTransportType ,ICloneable ,IEquatable<PublisherQos>
    {
        public PresentationQosPolicy presentation{ get ; set ; }
        public PartitionQosPolicy partition{ get ; set ; }
        public GroupDataQosPolicy group_data{ get ; set ; }
        public EntityFactoryQosPolicy entity_factory{ get ; set ; }
        public AsynchronousPublisherQosPolicy asynchronous_publisher{ get ; set ; }
        public ExclusiveAreaQosPolicy exclusive_area{ get ; set ; }
        public PublisherProtocolQosPolicy protocol{ get ; set ; }
        public EntityNameQosPolicy publisher_name{ get ; set ; }


        /// <summary>
        /// Every property is allocated here, so a PublisherQos built this way has no null members.
        /// </summary>
        public PublisherQos() {
this.presentation = new PresentationQosPolicy();
this.partition = new PartitionQosPolicy();
this.group_data = new GroupDataQosPolicy();
this.entity_factory = new EntityFactoryQosPolicy();
this.asynchronous_publisher = new AsynchronousPublisherQosPolicy();
this.exclusive_area = new ExclusiveAreaQosPolicy();
this.protocol = new PublisherProtocolQosPolicy();
this.publisher_name = new EntityNameQosPolicy();
        }


        /// <summary>
        /// References are stored without copying, so the caller and this object share all eight
        /// policies.
        /// </summary>
        public PublisherQos(
            PresentationQosPolicy presentation, 
            PartitionQosPolicy partition, 
            GroupDataQosPolicy group_data, 
            EntityFactoryQosPolicy entity_factory, 
            AsynchronousPublisherQosPolicy asynchronous_publisher, 
            ExclusiveAreaQosPolicy exclusive_area, 
            PublisherProtocolQosPolicy protocol, 
            EntityNameQosPolicy publisher_name)
        {
            this.presentation = presentation;
            this.partition = partition;
            this.group_data = group_data;
            this.entity_factory = entity_factory;
            this.asynchronous_publisher = asynchronous_publisher;
            this.exclusive_area = exclusive_area;
            this.protocol = protocol;
            this.publisher_name = publisher_name;
        }

        public PublisherQos(PublisherQos other)
        {
            // A null source returns early and leaves all eight properties null, unlike the
            // parameterless constructor.
            if (other == null) {
                return;
            }
            
            // Each policy is rebuilt with its own copy constructor, so a clone shares no policy
            // object with its source.
            this.presentation = new PresentationQosPolicy(other.presentation);
            this.partition = new PartitionQosPolicy(other.partition);
            this.group_data = new GroupDataQosPolicy(other.group_data);
            this.entity_factory = new EntityFactoryQosPolicy(other.entity_factory);
            this.asynchronous_publisher = new AsynchronousPublisherQosPolicy(other.asynchronous_publisher);
            this.exclusive_area = new ExclusiveAreaQosPolicy(other.exclusive_area);
            this.protocol = new PublisherProtocolQosPolicy(other.protocol);
            this.publisher_name = new EntityNameQosPolicy(other.publisher_name);
        }

        public object Clone() {
            return new PublisherQos(this);
        }

        /// <summary>
        /// The hash combines each nested policy's own hash, in the same order that Equals compares
        /// them.
        /// </summary>
        override public int GetHashCode() {
            var _hash = new System.HashCode();
            _hash.Add(presentation);
            _hash.Add(partition);
            _hash.Add(group_data);
            _hash.Add(entity_factory);
            _hash.Add(asynchronous_publisher);
            _hash.Add(exclusive_area);
            _hash.Add(protocol);
            _hash.Add(publisher_name);
            return _hash.ToHashCode();        
        }
        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise the comparison ends at the
        /// first nested policy whose Equals returns false.
        /// </summary>
        public bool Equals(PublisherQos other) {
            if (other == null) {
                return false;
            }

            if ((object)this == (object)other) {
                return true;
            }

            
            if (!this.presentation.Equals(other.presentation)) { return false;}
            if (!this.partition.Equals(other.partition)) { return false;}
            if (!this.group_data.Equals(other.group_data)) { return false;}
            if (!this.entity_factory.Equals(other.entity_factory)) { return false;}
            if (!this.asynchronous_publisher.Equals(other.asynchronous_publisher)) { return false;}
            if (!this.exclusive_area.Equals(other.exclusive_area)) { return false;}
            if (!this.protocol.Equals(other.protocol)) { return false;}
            if (!this.publisher_name.Equals(other.publisher_name)) { return false;}
            
            return true;
        }

        /// <summary>
        /// The as cast turns any other type into null, which compares unequal.
        /// </summary>
        public override bool Equals(Object obj) {
            return Equals(obj as PublisherQos);
        }

        public override string ToString() {
            return PublisherQosSupport.Instance.ToString(this);
        }
    }
}                    
