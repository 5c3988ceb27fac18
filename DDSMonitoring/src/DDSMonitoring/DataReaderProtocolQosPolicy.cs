/*
 * Carries a reader's protocol settings, which are a GUID, an object id, a reliability
 * sub-structure and six flags, as a mutable value object that can be copied, compared and hashed
 * by content. Two of the nine properties are objects: the parameterless constructor creates fresh
 * ones, the full constructor stores the references it is given, and the copy constructor builds
 * new ones through their own copy constructors. Equals and GetHashCode read the nine properties in
 * the same order, and ToString hands formatting to a support singleton.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Omg.Types.Support;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class DataReaderProtocolQosPolicy : IDataTransportType ,ICloneable ,IEquatable<DataReaderProtocolQosPolicy>
    {
        public GUID_t virtual_guid{ get ; set ; }
        public uint rtps_object_id{ get ; set ; }
        public bool expects_inline_qos{ get ; set ; }
        public bool disable_positive_acks{ get ; set ; }
        public bool propagate_dispose_of_unregistered_instances{ get ; set ; }
        public RtpsReliableReaderProtocol_t rtps_reliable_reader{ get ; set ; }
        public bool vendor_specific_entity{ get ; set ; }
        public bool propagate_unregister_of_disposed_instances{ get ; set ; }
        public bool meta_entity{ get ; set ; }


        /// <summary>
        /// Only the two object-typed properties are allocated here. rtps_object_id starts at 0 and
        /// every flag starts at false.
        /// </summary>
        public DataReaderProtocolQosPolicy() {
this.virtual_guid = new GUID_t();
this.rtps_reliable_reader = new RtpsReliableReaderProtocol_t();
        }


        /// <summary>
        /// The GUID_t and RtpsReliableReaderProtocol_t references are kept as given, so the caller
        /// and this object share those two instances. The seven scalar arguments are matched by
        /// position, and swapping two bools compiles without complaint.
        /// </summary>
        public DataReaderProtocolQosPolicy(
            GUID_t virtual_guid, 
            uint rtps_object_id, 
            bool expects_inline_qos, 
            bool disable_positive_acks, 
            bool propagate_dispose_of_unregistered_instances, 
            RtpsReliableReaderProtocol_t rtps_reliable_reader, 
            bool vendor_specific_entity, 
            bool propagate_unregister_of_disposed_instances, 
            bool meta_entity)
        {
            this.virtual_guid = virtual_guid;
            this.rtps_object_id = rtps_object_id;
            this.expects_inline_qos = expects_inline_qos;
            this.disable_positive_acks = disable_positive_acks;
            this.propagate_dispose_of_unregistered_instances = propagate_dispose_of_unregistered_instances;
            this.rtps_reliable_reader = rtps_reliable_reader;
            this.vendor_specific_entity = vendor_specific_entity;
            this.propagate_unregister_of_disposed_instances = propagate_unregister_of_disposed_instances;
            this.meta_entity = meta_entity;
        }

        public DataReaderProtocolQosPolicy(DataReaderProtocolQosPolicy other)
        {
            // With a null source every property keeps its type default, so virtual_guid and
            // rtps_reliable_reader stay null instead of holding fresh objects as they do after the
            // parameterless constructor.
            if (other == null) {
                return;
            }
            
            // New instances are built through the nested copy constructors, so the copy does not
            // share these two objects with the source. The scalars below are copied by value.
            this.virtual_guid = new GUID_t(other.virtual_guid);
            this.rtps_object_id = other.rtps_object_id;
            this.expects_inline_qos = other.expects_inline_qos;
            this.disable_positive_acks = other.disable_positive_acks;
            this.propagate_dispose_of_unregistered_instances = other.propagate_dispose_of_unregistered_instances;
            this.rtps_reliable_reader = new RtpsReliableReaderProtocol_t(other.rtps_reliable_reader);
            this.vendor_specific_entity = other.vendor_specific_entity;
            this.propagate_unregister_of_disposed_instances = other.propagate_unregister_of_disposed_instances;
            this.meta_entity = other.meta_entity;
        }

        /// <summary>
        /// Returns object to satisfy ICloneable, so callers cast the result back to
        /// DataReaderProtocolQosPolicy.
        /// </summary>
        public object Clone() {
            return new DataReaderProtocolQosPolicy(this);
        }

        /// <summary>
        /// Nested objects contribute through their own GetHashCode. Equal policies therefore hash
        /// equal only if GUID_t and RtpsReliableReaderProtocol_t hash by the same content their
        /// Equals compares.
        /// </summary>
        override public int GetHashCode() {
            var _hash = new System.HashCode();
            _hash.Add(virtual_guid);
            _hash.Add(rtps_object_id);
            _hash.Add(expects_inline_qos);
            _hash.Add(disable_positive_acks);
            _hash.Add(propagate_dispose_of_unregistered_instances);
            _hash.Add(rtps_reliable_reader);
            _hash.Add(vendor_specific_entity);
            _hash.Add(propagate_unregister_of_disposed_instances);
            _hash.Add(meta_entity);
            return _hash.ToHashCode();        
        }
        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise the nine properties are
        /// compared in declaration order and the first difference returns false. For example, two
        /// policies that differ only in meta_entity fail at the last check.
        /// </summary>
        public bool Equals(DataReaderProtocolQosPolicy other) {
            if (other == null) {
                return false;
            }

            if ((object)this == (object)other) {
                return true;
            }

            
            if (!this.virtual_guid.Equals(other.virtual_guid)) { return false;}
            if (!this.rtps_object_id.Equals(other.rtps_object_id)) { return false;}
            if (!this.expects_inline_qos.Equals(other.expects_inline_qos)) { return false;}
            if (!this.disable_positive_acks.Equals(other.disable_positive_acks)) { return false;}
            if (!this.propagate_dispose_of_unregistered_instances.Equals(other.propagate_dispose_of_unregistered_instances)) { return false;}
            if (!this.rtps_reliable_reader.Equals(other.rtps_reliable_reader)) { return false;}
            if (!this.vendor_specific_entity.Equals(other.vendor_specific_entity)) { return false;}
            if (!this.propagate_unregister_of_disposed_instances.Equals(other.propagate_unregister_of_disposed_instances)) { return false;}
            if (!this.meta_entity.Equals(other.meta_entity)) { return false;}
            
            return true;
        }

        /// <summary>
        /// An argument of any other type becomes null through the as cast and so compares unequal.
        /// </summary>
        public override bool Equals(Object obj) {
            return Equals(obj as DataReaderProtocolQosPolicy);
        }

        public override string ToString() {
            return DataReaderProtocolQosPolicySupport.Instance.ToString(this);
        }
    }
}                    
