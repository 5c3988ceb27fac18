/*
 * Groups the writer protocol settings: a GUID_t, an unsigned object id, seven flags, an
 * RtpsReliableWriterProtocol_t and a SequenceNumber_t. The three object-valued members get fresh
 * objects in the parameterless constructor, and the copy constructor rebuilds them through their
 * own copy constructors, which is also how Clone copies them. Equals and GetHashCode cover the
 * same eleven properties in the same order. ToString delegates to
 * DataWriterProtocolQosPolicySupport.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class DataWriterProtocolQosPolicy : IDataTransportType ,System.ICloneable,System.IEquatable<DataWriterProtocolQosPolicy>
    {
        /// <summary>
        /// GUID_t.Equals compares this value by the bytes it holds, using SequenceEqual, and not by
        /// reference.
        /// </summary>
        public GUID_t virtual_guid { get; set; }

        public uint rtps_object_id { get; set; }

        public bool push_on_write { get; set; }

        public bool disable_positive_acks { get; set; }

        public bool disable_inline_keyhash { get; set; }

        public bool serialize_key_with_dispose { get; set; }

        public bool propagate_app_ack_with_no_response { get; set; }

        public RtpsReliableWriterProtocol_t rtps_reliable_writer { get; set; }

        public SequenceNumber_t initial_virtual_sequence_number { get; set; }

        public bool vendor_specific_entity { get; set; }

        public bool meta_entity { get; set; }

        /// <summary>
        /// Only the three object-valued properties need creating here, because the uint and bool
        /// ones start at 0 and false. Without these instances, Equals and the copy constructor
        /// would throw on their first dereference.
        /// </summary>
        public DataWriterProtocolQosPolicy() {
            virtual_guid = new GUID_t();
            rtps_reliable_writer = new RtpsReliableWriterProtocol_t();
            initial_virtual_sequence_number = new SequenceNumber_t();
        }

        /// <summary>
        /// Stores all eleven values as given, so the three objects are shared with the caller and
        /// not copied.
        /// </summary>
        public DataWriterProtocolQosPolicy(
            GUID_t virtual_guid,
            uint rtps_object_id,
            bool push_on_write,
            bool disable_positive_acks,
            bool disable_inline_keyhash,
            bool serialize_key_with_dispose,
            bool propagate_app_ack_with_no_response,
            RtpsReliableWriterProtocol_t rtps_reliable_writer,
            SequenceNumber_t initial_virtual_sequence_number,
            bool vendor_specific_entity,
            bool meta_entity) {
            this.virtual_guid = virtual_guid;
            this.rtps_object_id = rtps_object_id;
            this.push_on_write = push_on_write;
            this.disable_positive_acks = disable_positive_acks;
            this.disable_inline_keyhash = disable_inline_keyhash;
            this.serialize_key_with_dispose = serialize_key_with_dispose;
            this.propagate_app_ack_with_no_response = propagate_app_ack_with_no_response;
            this.rtps_reliable_writer = rtps_reliable_writer;
            this.initial_virtual_sequence_number = initial_virtual_sequence_number;
            this.vendor_specific_entity = vendor_specific_entity;
            this.meta_entity = meta_entity;
        }

        /// <summary>
        /// A null source returns early with every property at its default, so the three
        /// object-valued properties stay null.
        /// </summary>
        public DataWriterProtocolQosPolicy(DataWriterProtocolQosPolicy other) {
            if (other == null) {
                return;
            }
            // Builds a new GUID_t that holds a fresh 16-byte array, so later changes to the
            // source's bytes do not reach this copy.
            virtual_guid = new GUID_t(other.virtual_guid);
            rtps_object_id = other.rtps_object_id;
            push_on_write = other.push_on_write;
            disable_positive_acks = other.disable_positive_acks;
            disable_inline_keyhash = other.disable_inline_keyhash;
            serialize_key_with_dispose = other.serialize_key_with_dispose;
            propagate_app_ack_with_no_response = other.propagate_app_ack_with_no_response;
            rtps_reliable_writer = new RtpsReliableWriterProtocol_t(other.rtps_reliable_writer);
            initial_virtual_sequence_number = new SequenceNumber_t(other.initial_virtual_sequence_number);
            vendor_specific_entity = other.vendor_specific_entity;
            meta_entity = other.meta_entity;
        }

        public object Clone() {
            return new DataWriterProtocolQosPolicy(this);
        }

        /// <summary>
        /// virtual_guid contributes through GUID_t.GetHashCode, which uses only its first byte.
        /// Equal GUIDs share that byte, so equal policies still hash alike.
        /// </summary>
        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(virtual_guid);
            __h.Add(rtps_object_id);
            __h.Add(push_on_write);
            __h.Add(disable_positive_acks);
            __h.Add(disable_inline_keyhash);
            __h.Add(serialize_key_with_dispose);
            __h.Add(propagate_app_ack_with_no_response);
            __h.Add(rtps_reliable_writer);
            __h.Add(initial_virtual_sequence_number);
            __h.Add(vendor_specific_entity);
            __h.Add(meta_entity);
            return __h.ToHashCode();
        }

        public bool Equals(DataWriterProtocolQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // The && chain stops at the first unequal property, so the comparisons after it do not
            // run. The virtual_guid comparison checks the bytes one by one.
            return
                virtual_guid.Equals(other.virtual_guid) &&
                rtps_object_id.Equals(other.rtps_object_id) &&
                push_on_write.Equals(other.push_on_write) &&
                disable_positive_acks.Equals(other.disable_positive_acks) &&
                disable_inline_keyhash.Equals(other.disable_inline_keyhash) &&
                serialize_key_with_dispose.Equals(other.serialize_key_with_dispose) &&
                propagate_app_ack_with_no_response.Equals(other.propagate_app_ack_with_no_response) &&
                rtps_reliable_writer.Equals(other.rtps_reliable_writer) &&
                initial_virtual_sequence_number.Equals(other.initial_virtual_sequence_number) &&
                vendor_specific_entity.Equals(other.vendor_specific_entity) &&
                meta_entity.Equals(other.meta_entity);
        }

        /// <summary>
        /// The "as" cast turns null or an object of any other type into null, and that compares as
        /// false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as DataWriterProtocolQosPolicy);
        }

        public override string ToString() {
            return DataWriterProtocolQosPolicySupport.Instance.ToString(this);
        }
    }
}
