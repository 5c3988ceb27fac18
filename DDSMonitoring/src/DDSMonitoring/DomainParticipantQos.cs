/*
 * Aggregates nineteen policy objects into one participant-wide settings value that travels as a
 * single transport data type. Each policy class supplies its own copy constructor, Equals and
 * GetHashCode, and this class composes them: copying calls each copy constructor in turn, hashing
 * folds in each member's hash, and equality requires every member to match. The parameterless
 * constructor gives each member a fresh default instance, the value constructor keeps the
 * references it is handed, and ToString delegates formatting to the matching Support singleton.
 */
using Omg.Types;
using Renlarex.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class DomainParticipantQos :
        IDataTransportType,
        System.ICloneable,
        System.IEquatable<DDSMonitoring.DomainParticipantQos>
    {

        /// <summary>
        /// Each property holds a separate policy object; the setter swaps the whole object, and one
        /// instance set on two settings values is shared between them.
        /// </summary>
        public DDSMonitoring.UserDataQosPolicy user_data{ get; set; }

        public DDSMonitoring.EntityFactoryQosPolicy entity_factory{ get; set; }

        public DDSMonitoring.WireProtocolQosPolicy wire_protocol{ get; set; }

        public DDSMonitoring.TransportBuiltinQosPolicy transport_builtin{ get; set; }

        public DDSMonitoring.TransportUnicastQosPolicy default_unicast{ get; set; }

        public DDSMonitoring.DiscoveryQosPolicy discovery{ get; set; }

        public DDSMonitoring.DomainParticipantResourceLimitsQosPolicy resource_limits{ get; set; }

        /// <summary>
        /// The @ prefix lets the reserved word event serve as the property name.
        /// </summary>
        public DDSMonitoring.EventQosPolicy @event{ get; set; }

        public DDSMonitoring.ReceiverPoolQosPolicy receiver_pool{ get; set; }

        public DDSMonitoring.DatabaseQosPolicy database{ get; set; }

        public DDSMonitoring.DiscoveryConfigQosPolicy discovery_config{ get; set; }

        public DDSMonitoring.ExclusiveAreaQosPolicy exclusive_area{ get; set; }

        public DDSMonitoring.PropertyQosPolicy property{ get; set; }

        public DDSMonitoring.EntityNameQosPolicy participant_name{ get; set; }

        public DDSMonitoring.TransportMulticastMappingQosPolicy multicast_mapping{ get; set; }

        public DDSMonitoring.ServiceQosPolicy service{ get; set; }

        public DDSMonitoring.UserObjectQosPolicy user_object{ get; set; }

        public DDSMonitoring.DomainParticipantProtocolQosPolicy protocol{ get; set; }

        public DDSMonitoring.TypeSupportQosPolicy type_support{ get; set; }

        /// <summary>
        /// Allocates one default instance per member, so nested defaults come from each policy's
        /// own parameterless constructor: for example ServiceQosPolicy starts at NO_SERVICE_QOS and
        /// TypeSupportQosPolicy at ZERO_CDR_PADDING.
        /// </summary>
        public DomainParticipantQos() {
            this.user_data = new DDSMonitoring.UserDataQosPolicy();
            this.entity_factory = new DDSMonitoring.EntityFactoryQosPolicy();
            this.wire_protocol = new DDSMonitoring.WireProtocolQosPolicy();
            this.transport_builtin = new DDSMonitoring.TransportBuiltinQosPolicy();
            this.default_unicast = new DDSMonitoring.TransportUnicastQosPolicy();
            this.discovery = new DDSMonitoring.DiscoveryQosPolicy();
            this.resource_limits = new DDSMonitoring.DomainParticipantResourceLimitsQosPolicy();
            this.@event = new DDSMonitoring.EventQosPolicy();
            this.receiver_pool = new DDSMonitoring.ReceiverPoolQosPolicy();
            this.database = new DDSMonitoring.DatabaseQosPolicy();
            this.discovery_config = new DDSMonitoring.DiscoveryConfigQosPolicy();
            this.exclusive_area = new DDSMonitoring.ExclusiveAreaQosPolicy();
            this.property = new DDSMonitoring.PropertyQosPolicy();
            this.participant_name = new DDSMonitoring.EntityNameQosPolicy();
            this.multicast_mapping = new DDSMonitoring.TransportMulticastMappingQosPolicy();
            this.service = new DDSMonitoring.ServiceQosPolicy();
            this.user_object = new DDSMonitoring.UserObjectQosPolicy();
            this.protocol = new DDSMonitoring.DomainParticipantProtocolQosPolicy();
            this.type_support = new DDSMonitoring.TypeSupportQosPolicy();
        }
        /// <summary>
        /// Assigns the nineteen arguments by reference without copying; a caller that keeps any of
        /// these policies and changes it later changes this value too. The copy constructor or
        /// Clone gives an independent value.
        /// </summary>
        public DomainParticipantQos(
            DDSMonitoring.UserDataQosPolicy user_data,
            DDSMonitoring.EntityFactoryQosPolicy entity_factory,
            DDSMonitoring.WireProtocolQosPolicy wire_protocol,
            DDSMonitoring.TransportBuiltinQosPolicy transport_builtin,
            DDSMonitoring.TransportUnicastQosPolicy default_unicast,
            DDSMonitoring.DiscoveryQosPolicy discovery,
            DDSMonitoring.DomainParticipantResourceLimitsQosPolicy resource_limits,
            DDSMonitoring.EventQosPolicy @event,
            DDSMonitoring.ReceiverPoolQosPolicy receiver_pool,
            DDSMonitoring.DatabaseQosPolicy database,
            DDSMonitoring.DiscoveryConfigQosPolicy discovery_config,
            DDSMonitoring.ExclusiveAreaQosPolicy exclusive_area,
            DDSMonitoring.PropertyQosPolicy property,
            DDSMonitoring.EntityNameQosPolicy participant_name,
            DDSMonitoring.TransportMulticastMappingQosPolicy multicast_mapping,
            DDSMonitoring.ServiceQosPolicy service,
            DDSMonitoring.UserObjectQosPolicy user_object,
            DDSMonitoring.DomainParticipantProtocolQosPolicy protocol,
            DDSMonitoring.TypeSupportQosPolicy type_support) {
            this.user_data = user_data;
            this.entity_factory = entity_factory;
            this.wire_protocol = wire_protocol;
            this.transport_builtin = transport_builtin;
            this.default_unicast = default_unicast;
            this.discovery = discovery;
            this.resource_limits = resource_limits;
            this.@event = @event;
            this.receiver_pool = receiver_pool;
            this.database = database;
            this.discovery_config = discovery_config;
            this.exclusive_area = exclusive_area;
            this.property = property;
            this.participant_name = participant_name;
            this.multicast_mapping = multicast_mapping;
            this.service = service;
            this.user_object = user_object;
            this.protocol = protocol;
            this.type_support = type_support;
        }

        /// <summary>
        /// Deep copy: each member goes through its own copy constructor, and those in turn copy
        /// nested data, such as each multicast mapping entry with its mapping function and each
        /// UserObjectSettings_t record. A null source returns at once and leaves every member
        /// unassigned.
        /// </summary>
        public DomainParticipantQos(DomainParticipantQos other) {
            if (other == null) {
                return;
            }
            user_data = new UserDataQosPolicy(other.user_data);
            entity_factory = new EntityFactoryQosPolicy(other.entity_factory);
            wire_protocol = new WireProtocolQosPolicy(other.wire_protocol);
            transport_builtin = new TransportBuiltinQosPolicy(other.transport_builtin);
            default_unicast = new TransportUnicastQosPolicy(other.default_unicast);
            discovery = new DiscoveryQosPolicy(other.discovery);
            resource_limits = new DomainParticipantResourceLimitsQosPolicy(other.resource_limits);
            @event = new EventQosPolicy(other.@event);
            receiver_pool = new ReceiverPoolQosPolicy(other.receiver_pool);
            database = new DatabaseQosPolicy(other.database);
            discovery_config = new DiscoveryConfigQosPolicy(other.discovery_config);
            exclusive_area = new ExclusiveAreaQosPolicy(other.exclusive_area);
            property = new PropertyQosPolicy(other.property);
            participant_name = new EntityNameQosPolicy(other.participant_name);
            multicast_mapping = new TransportMulticastMappingQosPolicy(other.multicast_mapping);
            service = new ServiceQosPolicy(other.service);
            user_object = new UserObjectQosPolicy(other.user_object);
            protocol = new DomainParticipantProtocolQosPolicy(other.protocol);
            type_support = new TypeSupportQosPolicy(other.type_support);
        }

        /// <summary>
        /// Same deep copy as the copy constructor, returned as object to satisfy ICloneable.
        /// </summary>
        public object Clone() {
            return new DomainParticipantQos(this);
        }

        /// <summary>
        /// HashCode.Add calls each member's own GetHashCode, so this hash inherits their choices:
        /// multicast_mapping contributes only its entry count, so two values differing only in
        /// which single mapping they hold hash the same yet compare unequal.
        /// </summary>
        public override int GetHashCode() {
            var hash = new System.HashCode();
            hash.Add(this.user_data);
            hash.Add(this.entity_factory);
            hash.Add(this.wire_protocol);
            hash.Add(this.transport_builtin);
            hash.Add(this.default_unicast);
            hash.Add(this.discovery);
            hash.Add(this.resource_limits);
            hash.Add(this.@event);
            hash.Add(this.receiver_pool);
            hash.Add(this.database);
            hash.Add(this.discovery_config);
            hash.Add(this.exclusive_area);
            hash.Add(this.property);
            hash.Add(this.participant_name);
            hash.Add(this.multicast_mapping);
            hash.Add(this.service);
            hash.Add(this.user_object);
            hash.Add(this.protocol);
            hash.Add(this.type_support);
            return hash.ToHashCode();
        }

        public bool Equals(DDSMonitoring.DomainParticipantQos other) {
            if (other == null) {
                return false;
            }
            if (System.Object.ReferenceEquals(this, other)) {
                return true;
            }
            // Members are compared in declaration order with short-circuit evaluation, so a
            // user_data mismatch returns false without touching the other eighteen. Each
            // comparison uses that policy's own Equals, so the result depends on content as each
            // policy defines it, not on object identity.
            return
                (this.user_data.Equals(other.user_data)) &&
                (this.entity_factory.Equals(other.entity_factory)) &&
                (this.wire_protocol.Equals(other.wire_protocol)) &&
                (this.transport_builtin.Equals(other.transport_builtin)) &&
                (this.default_unicast.Equals(other.default_unicast)) &&
                (this.discovery.Equals(other.discovery)) &&
                (this.resource_limits.Equals(other.resource_limits)) &&
                (this.@event.Equals(other.@event)) &&
                (this.receiver_pool.Equals(other.receiver_pool)) &&
                (this.database.Equals(other.database)) &&
                (this.discovery_config.Equals(other.discovery_config)) &&
                (this.exclusive_area.Equals(other.exclusive_area)) &&
                (this.property.Equals(other.property)) &&
                (this.participant_name.Equals(other.participant_name)) &&
                (this.multicast_mapping.Equals(other.multicast_mapping)) &&
                (this.service.Equals(other.service)) &&
                (this.user_object.Equals(other.user_object)) &&
                (this.protocol.Equals(other.protocol)) &&
                (this.type_support.Equals(other.type_support));
        }

        /// <summary>
        /// Null or an object of another type casts to null, which the typed overload turns into
        /// false.
        /// </summary>
        public override bool Equals(object obj) {
            return this.Equals(obj as DDSMonitoring.DomainParticipantQos);
        }

        /// <summary>
        /// Formatting lives in the Support singleton for this type.
        /// </summary>
        public override string ToString() {
            return DomainParticipantQosSupport.Instance.ToString(this);
        }

    }

}
