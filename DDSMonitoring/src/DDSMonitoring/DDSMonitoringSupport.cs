using System;
using System.Linq;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Topics;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    /// <summary>
    /// Factory-level settings made of three policies. Equality, hashing and cloning all cover
    /// exactly these three.
    /// </summary>
    public class DomainParticipantFactoryQos 
        : IDataTransportType
        , ICloneable
        , IEquatable<DomainParticipantFactoryQos>
    {

        public EntityFactoryQosPolicy entity_factory { get; set; }

        public SystemResourceLimitsQosPolicy resource_limits { get; set; }

        public ProfileQosPolicy profile { get; set; }
        
        public DomainParticipantFactoryQos() : base() 
        {
            // Each policy starts as a fresh default instance, so Equals and GetHashCode have
            // non-null parts to work with.
            entity_factory = new EntityFactoryQosPolicy();
            resource_limits = new SystemResourceLimitsQosPolicy();
            profile = new ProfileQosPolicy();
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public DomainParticipantFactoryQos(EntityFactoryQosPolicy entity_factory, SystemResourceLimitsQosPolicy resource_limits, ProfileQosPolicy profile)
        {
            this.entity_factory = entity_factory;
            this.resource_limits = resource_limits;
            this.profile = profile;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public DomainParticipantFactoryQos(DomainParticipantFactoryQos other)
        {
            // A null source returns early, so all three policies stay null, unlike after the
            // parameterless constructor.
            if (other == null) {
                return;
            }
            entity_factory = new EntityFactoryQosPolicy(other.entity_factory);
            resource_limits = new SystemResourceLimitsQosPolicy(other.resource_limits);
            profile = new ProfileQosPolicy(other.profile);
        }

        public object Clone() 
        {
            // Cloning goes through the copy constructor, so each policy in the clone is a new
            // instance built from the source's.
            return new DomainParticipantFactoryQos(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(entity_factory);
            hashCode.Add(resource_limits);
            hashCode.Add(profile);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(DomainParticipantFactoryQos other)
        {
            if (other == null) {
                return false;
            }
            // This class declares no == operator, so this is a reference check. It short-circuits
            // when an object is compared with itself.
            if (this == other) {
                return true;
            }
            return 
                this.entity_factory.Equals(other.entity_factory) &&
                this.resource_limits.Equals(other.resource_limits) &&
                this.profile.Equals(other.profile)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            // Anything that is not this type, including null, becomes null through the cast and so
            // compares unequal.
            return Equals(obj as DomainParticipantFactoryQos);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            // The text format comes from the shared support instance for this type, not from this
            // class.
            return DomainParticipantFactoryQosSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// The seven integers that define the base, gains and offsets for well-known ports. All seven
    /// take part in equality and hashing.
    /// </summary>
    public class RtpsWellKnownPorts_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<RtpsWellKnownPorts_t>
    {

        public int port_base { get; set; }

        public int domain_id_gain { get; set; }

        public int participant_id_gain { get; set; }

        public int builtin_multicast_port_offset { get; set; }

        public int builtin_unicast_port_offset { get; set; }

        public int user_multicast_port_offset { get; set; }

        public int user_unicast_port_offset { get; set; }
        
        public RtpsWellKnownPorts_t() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public RtpsWellKnownPorts_t(int port_base, int domain_id_gain, int participant_id_gain, int builtin_multicast_port_offset, int builtin_unicast_port_offset, int user_multicast_port_offset, int user_unicast_port_offset)
        {
            this.port_base = port_base;
            this.domain_id_gain = domain_id_gain;
            this.participant_id_gain = participant_id_gain;
            this.builtin_multicast_port_offset = builtin_multicast_port_offset;
            this.builtin_unicast_port_offset = builtin_unicast_port_offset;
            this.user_multicast_port_offset = user_multicast_port_offset;
            this.user_unicast_port_offset = user_unicast_port_offset;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public RtpsWellKnownPorts_t(RtpsWellKnownPorts_t other)
        {
            if (other == null) {
                return;
            }
            port_base = other.port_base;
            domain_id_gain = other.domain_id_gain;
            participant_id_gain = other.participant_id_gain;
            builtin_multicast_port_offset = other.builtin_multicast_port_offset;
            builtin_unicast_port_offset = other.builtin_unicast_port_offset;
            user_multicast_port_offset = other.user_multicast_port_offset;
            user_unicast_port_offset = other.user_unicast_port_offset;
        }

        public object Clone() 
        {
            // All fields are ints, so the copy constructor fully separates the clone from the
            // source.
            return new RtpsWellKnownPorts_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(port_base);
            hashCode.Add(domain_id_gain);
            hashCode.Add(participant_id_gain);
            hashCode.Add(builtin_multicast_port_offset);
            hashCode.Add(builtin_unicast_port_offset);
            hashCode.Add(user_multicast_port_offset);
            hashCode.Add(user_unicast_port_offset);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(RtpsWellKnownPorts_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.port_base.Equals(other.port_base) &&
                this.domain_id_gain.Equals(other.domain_id_gain) &&
                this.participant_id_gain.Equals(other.participant_id_gain) &&
                this.builtin_multicast_port_offset.Equals(other.builtin_multicast_port_offset) &&
                this.builtin_unicast_port_offset.Equals(other.builtin_unicast_port_offset) &&
                this.user_multicast_port_offset.Equals(other.user_multicast_port_offset) &&
                this.user_unicast_port_offset.Equals(other.user_unicast_port_offset)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as RtpsWellKnownPorts_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return RtpsWellKnownPorts_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// A four-part product version held as char values. Two versions are equal only when all four
    /// parts match.
    /// </summary>
    public class ProductVersion_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<ProductVersion_t>
    {

        public char major { get; set; }

        public char minor { get; set; }

        public char release { get; set; }

        public char revision { get; set; }
        
        public ProductVersion_t() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public ProductVersion_t(char major, char minor, char release, char revision)
        {
            this.major = major;
            this.minor = minor;
            this.release = release;
            this.revision = revision;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public ProductVersion_t(ProductVersion_t other)
        {
            if (other == null) {
                return;
            }
            major = other.major;
            minor = other.minor;
            release = other.release;
            revision = other.revision;
        }

        public object Clone() 
        {
            return new ProductVersion_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(major);
            hashCode.Add(minor);
            hashCode.Add(release);
            hashCode.Add(revision);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(ProductVersion_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.major.Equals(other.major) &&
                this.minor.Equals(other.minor) &&
                this.release.Equals(other.release) &&
                this.revision.Equals(other.revision)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as ProductVersion_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return ProductVersion_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// A two-part protocol version of single bytes, each in 0 to 255.
    /// </summary>
    public class ProtocolVersion_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<ProtocolVersion_t>
    {

        public byte major { get; set; }

        public byte minor { get; set; }
        
        public ProtocolVersion_t() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public ProtocolVersion_t(byte major, byte minor)
        {
            this.major = major;
            this.minor = minor;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public ProtocolVersion_t(ProtocolVersion_t other)
        {
            if (other == null) {
                return;
            }
            major = other.major;
            minor = other.minor;
        }

        public object Clone() 
        {
            return new ProtocolVersion_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(major);
            hashCode.Add(minor);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(ProtocolVersion_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.major.Equals(other.major) &&
                this.minor.Equals(other.minor)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as ProtocolVersion_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return ProtocolVersion_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Wraps one unsigned 16-bit identifier, so equality and hashing reduce to that single value.
    /// </summary>
    public class EncapsulationId_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<EncapsulationId_t>
    {

        public ushort Value { get; set; }
        
        public EncapsulationId_t() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public EncapsulationId_t(ushort Value)
        {
            this.Value = Value;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public EncapsulationId_t(EncapsulationId_t other)
        {
            if (other == null) {
                return;
            }
            Value = other.Value;
        }

        public object Clone() 
        {
            return new EncapsulationId_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(EncapsulationId_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.Value.Equals(other.Value)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as EncapsulationId_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return EncapsulationId_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// A transport locator made of a kind, a port, a 16-byte address and a list of encapsulation
    /// identifiers. Equality compares every byte and every identifier in order.
    /// </summary>
    public class Locator_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<Locator_t>
    {

        public int kind { get; set; }

        public UInt32 _port { get; set; }

        public byte[] address { get; set; }


        /// <summary>
        /// The Bound attribute declares at most 8 encapsulations. Nothing in this class checks the
        /// count when elements are added.
        /// </summary>
        [Bound(8)]
        public ISequence<ushort> encapsulations { get;}
        
        public Locator_t() : base() 
        {
            // A default locator carries a 16-byte, all-zero address. The copy constructor relies
            // on that length.
            this.address = new byte[16];
            for (int i=0; i<16; ++i) {
                this.address[i] = default(byte);
            }
            // The sequence starts empty but non-null, so Equals and GetHashCode can read it
            // without a null check.
            this.encapsulations = new Sequence<ushort>();
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public Locator_t(int kind, UInt32 _port, byte[] address, ISequence<ushort> encapsulations)
        {
            this.kind = kind;
            this._port = _port;
            // The caller's array is stored as is, not copied. Later writes through the caller's
            // reference show up in this locator, and the array length is whatever the caller
            // passed.
            this.address = address;
            // The caller's sequence is stored without copying, so the caller and this locator
            // share one list.
            this.encapsulations = encapsulations;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public Locator_t(Locator_t other)
        {
            // A null source returns early. The address array and encapsulations are then left
            // null, unlike after the parameterless constructor, and kind and port stay zero.
            if (other == null) {
                return;
            }
            kind = other.kind;
            _port = other._port;
            // Exactly 16 bytes are copied into a fresh array, so the source address must hold at
            // least 16 elements or the loop throws IndexOutOfRangeException. Any bytes past the
            // sixteenth are not carried over.
            address = new byte[16];
            for (int i=0; i <16; ++i) {
                address[i] = other.address[i];
            }
            // A new sequence is built so adding or removing encapsulations on the copy leaves the
            // source untouched.
            encapsulations = new Sequence<ushort>(other.encapsulations);
        }

        public object Clone() 
        {
            // The clone gets its own address array and encapsulation list, so changing either
            // leaves the source untouched.
            return new Locator_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(kind);
            hashCode.Add(_port);
            // Only the first address byte and the encapsulation count go into the hash. Locators
            // that are Equal always share both, so the hash stays consistent with Equals. Locators
            // differing only in later bytes or encapsulation values collide, and Equals then tells
            // them apart.
            hashCode.Add(address[0]);
            // Only the count is hashed, which equal encapsulation sequences always share.
            hashCode.Add(encapsulations.Count);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(Locator_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.kind.Equals(other.kind) &&
                this._port.Equals(other._port) &&
                this.address.SequenceEqual(other.address) &&
                this.encapsulations.SequenceEqual(other.encapsulations)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as Locator_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return Locator_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Wraps one int mask. Two masks are equal only when all their bits match.
    /// </summary>
    public class RtpsReservedPortKindMask 
        : IDataTransportType
        , IEquatable<RtpsReservedPortKindMask>
        , ICloneable
    {

        public int Value { get; set; }
        
        public RtpsReservedPortKindMask() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public RtpsReservedPortKindMask(int Value)
        {
            this.Value = Value;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public RtpsReservedPortKindMask(RtpsReservedPortKindMask other)
        {
            if (other == null) {
                return;
            }
            Value = other.Value;
        }

        public object Clone() 
        {
            return new RtpsReservedPortKindMask(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(RtpsReservedPortKindMask other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.Value.Equals(other.Value)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as RtpsReservedPortKindMask);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return RtpsReservedPortKindMaskSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Wire protocol settings: participant and RTPS identifiers, the well-known port layout, a
    /// reserved port mask, an identifier kind and two CRC flags. All nine parts take part in
    /// equality and hashing.
    /// </summary>
    public class WireProtocolQosPolicy 
        : IDataTransportType
        , ICloneable
        , IEquatable<WireProtocolQosPolicy>
    {

        public int participant_id { get; set; }

        public UInt32 rtps_host_id { get; set; }

        public UInt32 rtps_app_id { get; set; }

        public UInt32 rtps_instance_id { get; set; }

        public RtpsWellKnownPorts_t rtps_well_known_ports { get; set; }

        public int rtps_reserved_port_mask { get; set; }

        public WireProtocolQosPolicyAutoKind rtps_auto_id_kind { get; set; }

        public bool compute_crc { get; set; }

        public bool check_crc { get; set; }
        
        public WireProtocolQosPolicy() : base() 
        {
            // A new policy gets its own ports object with every port field at zero.
            this.rtps_well_known_ports = new RtpsWellKnownPorts_t();
            // The identifier kind is set explicitly, so a new policy does not depend on which
            // member the enum's default value is.
            this.rtps_auto_id_kind = WireProtocolQosPolicyAutoKind.RTPS_AUTO_ID_FROM_IP;
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public WireProtocolQosPolicy(int participant_id, UInt32 rtps_host_id, UInt32 rtps_app_id, UInt32 rtps_instance_id, RtpsWellKnownPorts_t rtps_well_known_ports, int rtps_reserved_port_mask, WireProtocolQosPolicyAutoKind rtps_auto_id_kind, bool compute_crc, bool check_crc)
        {
            this.participant_id = participant_id;
            this.rtps_host_id = rtps_host_id;
            this.rtps_app_id = rtps_app_id;
            this.rtps_instance_id = rtps_instance_id;
            this.rtps_well_known_ports = rtps_well_known_ports;
            this.rtps_reserved_port_mask = rtps_reserved_port_mask;
            this.rtps_auto_id_kind = rtps_auto_id_kind;
            this.compute_crc = compute_crc;
            this.check_crc = check_crc;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public WireProtocolQosPolicy(WireProtocolQosPolicy other)
        {
            // A null source returns early. The ports object is then left null and every number and
            // flag keeps its default.
            if (other == null) {
                return;
            }
            participant_id = other.participant_id;
            rtps_host_id = other.rtps_host_id;
            rtps_app_id = other.rtps_app_id;
            rtps_instance_id = other.rtps_instance_id;
            // A new ports object is built, so the clone and the source can change their port
            // settings independently.
            rtps_well_known_ports = new RtpsWellKnownPorts_t(other.rtps_well_known_ports);
            rtps_reserved_port_mask = other.rtps_reserved_port_mask;
            rtps_auto_id_kind = other.rtps_auto_id_kind;
            compute_crc = other.compute_crc;
            check_crc = other.check_crc;
        }

        public object Clone() 
        {
            // Numbers and flags are copied, and the ports object is rebuilt through the copy
            // constructor.
            return new WireProtocolQosPolicy(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(participant_id);
            hashCode.Add(rtps_host_id);
            hashCode.Add(rtps_app_id);
            hashCode.Add(rtps_instance_id);
            // The ports object is hashed through its own GetHashCode override, which covers all
            // seven port fields and matches its Equals.
            hashCode.Add(rtps_well_known_ports);
            hashCode.Add(rtps_reserved_port_mask);
            hashCode.Add(rtps_auto_id_kind);
            hashCode.Add(compute_crc);
            hashCode.Add(check_crc);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(WireProtocolQosPolicy other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.participant_id.Equals(other.participant_id) &&
                this.rtps_host_id.Equals(other.rtps_host_id) &&
                this.rtps_app_id.Equals(other.rtps_app_id) &&
                this.rtps_instance_id.Equals(other.rtps_instance_id) &&
                this.rtps_well_known_ports.Equals(other.rtps_well_known_ports) &&
                this.rtps_reserved_port_mask.Equals(other.rtps_reserved_port_mask) &&
                this.rtps_auto_id_kind.Equals(other.rtps_auto_id_kind) &&
                this.compute_crc.Equals(other.compute_crc) &&
                this.check_crc.Equals(other.check_crc)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as WireProtocolQosPolicy);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return WireProtocolQosPolicySupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Wraps one int mask of built-in transport kinds. Equality is plain integer equality.
    /// </summary>
    public class TransportBuiltinKindMask 
        : IDataTransportType
        , IEquatable<TransportBuiltinKindMask>
        , ICloneable
    {

        public int Value { get; set; }
        
        public TransportBuiltinKindMask() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public TransportBuiltinKindMask(int Value)
        {
            this.Value = Value;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public TransportBuiltinKindMask(TransportBuiltinKindMask other)
        {
            if (other == null) {
                return;
            }
            Value = other.Value;
        }

        public object Clone() 
        {
            return new TransportBuiltinKindMask(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(TransportBuiltinKindMask other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.Value.Equals(other.Value)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as TransportBuiltinKindMask);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return TransportBuiltinKindMaskSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Holds the built-in transport mask as a plain int, not as a TransportBuiltinKindMask.
    /// </summary>
    public class TransportBuiltinQosPolicy 
        : IDataTransportType
        , ICloneable
        , IEquatable<TransportBuiltinQosPolicy>
    {

        public int mask { get; set; }
        
        public TransportBuiltinQosPolicy() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public TransportBuiltinQosPolicy(int mask)
        {
            this.mask = mask;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public TransportBuiltinQosPolicy(TransportBuiltinQosPolicy other)
        {
            if (other == null) {
                return;
            }
            mask = other.mask;
        }

        public object Clone() 
        {
            return new TransportBuiltinQosPolicy(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(mask);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(TransportBuiltinQosPolicy other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.mask.Equals(other.mask)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as TransportBuiltinQosPolicy);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return TransportBuiltinQosPolicySupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// One unicast setting: a list of transport names and a receive port. The order of names
    /// matters for equality.
    /// </summary>
    public class TransportUnicastSettings_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<TransportUnicastSettings_t>
    {

        /// <summary>
        /// Declared bound of 128 transport names. The count is not checked in this class.
        /// </summary>
        [Bound(128)]
        public ISequence<string> transports { get;}

        public int receive_port { get; set; }
        
        public TransportUnicastSettings_t() : base() 
        {
            // Starts as an empty, non-null list, so Count and SequenceEqual can be used right
            // away.
            this.transports = new Sequence<string>();
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public TransportUnicastSettings_t(ISequence<string> transports, int receive_port)
        {
            // The sequence is kept by reference, so the caller and this object see the same list
            // of transports.
            this.transports = transports;
            this.receive_port = receive_port;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public TransportUnicastSettings_t(TransportUnicastSettings_t other)
        {
            // A null source returns early, leaving the transports sequence null.
            if (other == null) {
                return;
            }
            // A new sequence is built so the two objects do not share one list. The strings
            // themselves are immutable and can be shared.
            transports = new Sequence<string>(other.transports);
            receive_port = other.receive_port;
        }

        public object Clone() 
        {
            return new TransportUnicastSettings_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            // Only the transport count is hashed, not the names. This keeps the hash consistent
            // with the SequenceEqual check in Equals while skipping a walk over up to 128 strings.
            hashCode.Add(transports.Count);
            hashCode.Add(receive_port);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(TransportUnicastSettings_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.transports.SequenceEqual(other.transports) &&
                this.receive_port.Equals(other.receive_port)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as TransportUnicastSettings_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return TransportUnicastSettings_tSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// A list of unicast settings. Two policies are equal when they have the same number of entries
    /// and each pair is Equal in order.
    /// </summary>
    public class TransportUnicastQosPolicy 
        : IDataTransportType
        , ICloneable
        , IEquatable<TransportUnicastQosPolicy>
    {

        /// <summary>
        /// Declared bound of 4 unicast settings entries. Adding a fifth is not prevented here.
        /// </summary>
        [Bound(4)]
        public ISequence<TransportUnicastSettings_t> value { get;}
        
        public TransportUnicastQosPolicy() : base() 
        {
            // Starts as an empty, non-null list of settings.
            this.value = new Sequence<TransportUnicastSettings_t>();
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public TransportUnicastQosPolicy(ISequence<TransportUnicastSettings_t> value)
        {
            // The sequence and its settings elements are shared with the caller, not copied. Use
            // the copy constructor for an independent value.
            this.value = value;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public TransportUnicastQosPolicy(TransportUnicastQosPolicy other)
        {
            // A null source returns early, leaving the sequence null.
            if (other == null) {
                return;
            }
            // Each settings element is copied through its own copy constructor, not just
            // re-listed. The clone then holds no TransportUnicastSettings_t instance that the
            // source can still mutate.
            value = new Sequence<TransportUnicastSettings_t>(other.value.Select((element) => new TransportUnicastSettings_t(element)));
        }

        public object Clone() 
        {
            // The clone's list and every settings entry in it are new objects.
            return new TransportUnicastQosPolicy(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            // Only the element count is hashed. Equal policies have equal counts, so the hash
            // agrees with Equals. For example, two policies of two entries each hash alike
            // whatever the entries hold, and Equals separates them.
            hashCode.Add(value.Count);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(TransportUnicastQosPolicy other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.value.SequenceEqual(other.value)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as TransportUnicastQosPolicy);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return TransportUnicastQosPolicySupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Discovery settings with three string lists, a priority and two flags. Lists are compared
    /// element by element in order, so the same names in a different order are unequal.
    /// </summary>
    public class DiscoveryQosPolicy 
        : IDataTransportType
        , ICloneable
        , IEquatable<DiscoveryQosPolicy>
    {

        /// <summary>
        /// Declared bound of 128 transport names. The count is not checked in this class.
        /// </summary>
        [Bound(128)]
        public ISequence<string> enabled_transports { get;}

        /// <summary>
        /// Declared bound of 256 peers. The count is not checked in this class.
        /// </summary>
        [Bound(256)]
        public ISequence<string> initial_peers { get;}

        /// <summary>
        /// Declared bound of 4 multicast receive addresses. The count is not checked in this class.
        /// </summary>
        [Bound(4)]
        public ISequence<string> multicast_receive_addresses { get;}

        public int metatraffic_transport_priority { get; set; }

        public bool accept_unknown_peers { get; set; }

        public bool enable_endpoint_discovery { get; set; }
        
        public DiscoveryQosPolicy() : base() 
        {
            // All three sequences start empty but non-null, so counts and sequence comparisons
            // work on a new policy.
            this.enabled_transports = new Sequence<string>();
            this.initial_peers = new Sequence<string>();
            this.multicast_receive_addresses = new Sequence<string>();
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public DiscoveryQosPolicy(ISequence<string> enabled_transports, ISequence<string> initial_peers, ISequence<string> multicast_receive_addresses, int metatraffic_transport_priority, bool accept_unknown_peers, bool enable_endpoint_discovery)
        {
            // The three sequences are stored by reference, so changes the caller makes to them
            // afterwards show up here.
            this.enabled_transports = enabled_transports;
            this.initial_peers = initial_peers;
            this.multicast_receive_addresses = multicast_receive_addresses;
            this.metatraffic_transport_priority = metatraffic_transport_priority;
            this.accept_unknown_peers = accept_unknown_peers;
            this.enable_endpoint_discovery = enable_endpoint_discovery;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public DiscoveryQosPolicy(DiscoveryQosPolicy other)
        {
            // A null source returns early, leaving all three string sequences null.
            if (other == null) {
                return;
            }
            // Each sequence is rebuilt so the copy and the source can grow or shrink their lists
            // independently.
            enabled_transports = new Sequence<string>(other.enabled_transports);
            initial_peers = new Sequence<string>(other.initial_peers);
            multicast_receive_addresses = new Sequence<string>(other.multicast_receive_addresses);
            metatraffic_transport_priority = other.metatraffic_transport_priority;
            accept_unknown_peers = other.accept_unknown_peers;
            enable_endpoint_discovery = other.enable_endpoint_discovery;
        }

        public object Clone() 
        {
            // The clone gets three new sequences, with the strings shared.
            return new DiscoveryQosPolicy(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            // Each string sequence contributes only its count. Equal policies always have equal
            // counts, so the hash matches Equals, and different contents of the same length
            // collide.
            hashCode.Add(enabled_transports.Count);
            hashCode.Add(initial_peers.Count);
            hashCode.Add(multicast_receive_addresses.Count);
            hashCode.Add(metatraffic_transport_priority);
            hashCode.Add(accept_unknown_peers);
            hashCode.Add(enable_endpoint_discovery);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(DiscoveryQosPolicy other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            return 
                this.enabled_transports.SequenceEqual(other.enabled_transports) &&
                this.initial_peers.SequenceEqual(other.initial_peers) &&
                this.multicast_receive_addresses.SequenceEqual(other.multicast_receive_addresses) &&
                this.metatraffic_transport_priority.Equals(other.metatraffic_transport_priority) &&
                this.accept_unknown_peers.Equals(other.accept_unknown_peers) &&
                this.enable_endpoint_discovery.Equals(other.enable_endpoint_discovery)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as DiscoveryQosPolicy);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return DiscoveryQosPolicySupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Three allocation counts. Nothing here keeps them in any order relative to each other; each
    /// is stored as given.
    /// </summary>
    public class AllocationSettings_t 
        : IDataTransportType
        , ICloneable
        , IEquatable<AllocationSettings_t>
    {

        public int initial_count { get; set; }

        public int max_count { get; set; }

        public int incremental_count { get; set; }
        
        public AllocationSettings_t() : base() 
        {
        }

        /// <summary>
        /// A constructor that assigns values to all fields.
        /// </summary>
        public AllocationSettings_t(int initial_count, int max_count, int incremental_count)
        {
            this.initial_count = initial_count;
            this.max_count = max_count;
            this.incremental_count = incremental_count;
        }

        ///<summary>
        /// Copy constructor.
        /// <param name="other"> The value being copied in.</param>
        /// </summary>
        public AllocationSettings_t(AllocationSettings_t other)
        {
            if (other == null) {
                return;
            }
            // Plain ints are copied, so the copy shares nothing with the source.
            initial_count = other.initial_count;
            max_count = other.max_count;
            incremental_count = other.incremental_count;
        }

        public object Clone() 
        {
            return new AllocationSettings_t(this);
        }

        /// <summary>
        /// Generates hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(initial_count);
            hashCode.Add(max_count);
            hashCode.Add(incremental_count);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="other">The value being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public bool Equals(AllocationSettings_t other)
        {
            if (other == null) {
                return false;
            }
            if (this == other) {
                return true;
            }
            // Equal only when all three counts match.
            return 
                this.initial_count.Equals(other.initial_count) &&
                this.max_count.Equals(other.max_count) &&
                this.incremental_count.Equals(other.incremental_count)            ;
        }

        /// <summary>
        /// Value equality.
        /// </summary>
        /// <param name="obj">The object being compared to this value.</param>
        /// <return>True if both values are equal.</return>
        public override bool Equals(Object obj)
        {
            return Equals(obj as AllocationSettings_t);
        }

        /// <summary>
        /// Creates a string containing the field values.
        /// </summary>
        /// <return> A string created from the fields.</return>
        public override string ToString()
        {
            return AllocationSettings_tSupport.Instance.ToString(this);
        }
    }

}
