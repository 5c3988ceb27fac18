using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Renlarex.Dds.Domain;

namespace Renlarex.Dds.Core.Policy
{
public partial class WireProtocolBuilder
{
    /// <summary>
    /// The parameterless builder starts every field at zero or false. For RtpsHostId, RtpsAppId and
    /// RtpsInstanceId, zero equals RtpsAutoId, so they request automatic generation. CRC computing
    /// and checking start off. Start from Default.With(...) to keep the configured defaults
    /// instead.
    /// </summary>
    public int ParticipantId {get;set;}
    public uint RtpsHostId {get;set;}
    public uint RtpsAppId {get;set;}
    public uint RtpsInstanceId {get;set;}
    public RtpsWellKnownPorts RtpsWellKnownPorts {get;set;}
    /// <summary>
    /// Held as a signed int, while the documented range reaches 2^32 - 1. Masks above int.MaxValue
    /// have to be given in two's-complement form; for example, 0x80000000 is
    /// unchecked((int)0x80000000), which is -2147483648.
    /// </summary>
    public int RtpsReservedPortMask {get;set;}
    public WireProtocolAutoKind RtpsAutoIdKind {get;set;}
    public bool ComputeCrc {get;set;}
    public bool CheckCrc {get;set;}
    public WireProtocolBuilder()
    {}
}

/// <summary>
/// Configures identifiers used by RTPS to construct stateless writer and reader
/// remote endpoints.
///
/// When a participant is discovered, stateless endpoints are created using these
/// attributes to compute the RTPS identifiers remote endpoints are expected to use.
/// </summary>
public sealed class WireProtocol
    : IEquatable<WireProtocol>
{
    /// <summary>
    /// Value that selects the automatic generation of an RTPS identifier.
    /// </summary>
    public const uint RtpsAutoId = 0u;

    /// <summary>
    /// Determines the participant field of the RTPS entity ID used to
    /// construct the remote stateless RTPS reader and writer endpoints.
    ///
    /// The participantId is a 24-bit value must be unique for each DomainParticipant
    /// within a host (for a specific rtpsHostId).  This number is important since it is used to
    /// construct the 96-bit RTPS *instance_id* when it is
    /// not explicitly specified in the rtpsInstanceId field.  Using a distinct participantId
    /// for each DomainParticipant helps to avoid collisions when generating unique RTPS *instance_ids*.
    ///
    /// The ParticipantId is configured with rtpsAutoId is 0.
    ///
    /// <dl>
    ///     <dt><b>[range]</b></dt>
    ///     <dd>
    ///         249 &gt;= participantId &gt;= 0 or
    ///         participantId = [rtpsAutoId]
    ///     </dd>
    /// </dl>
    ///
    /// If configured with rtpsAutoId, the value will be set to an arbitrary positive value.
    /// The same instance of the application will always generate the same value.
    /// </summary>
    public int ParticipantId { get;}

    /// <summary>
    /// Determines the rtpsHostId field of the RTPS entity ID used to
    /// construct the remote stateless RTPS reader and writer endpoints.
    ///
    /// If configured with <see cref="RtpsAutoId"/> the DomainParticipant
    /// will automatically include its hostId which is configured to produce a
    /// different number on every host.
    ///
    /// <dl>
    ///     <dt><b>[range]</b></dt>
    ///     <dd>
    ///         (2^32 - 1) &gt;= rtpsHostId &gt;= 0 or
    ///         rtpsHostId = [rtpsAutoId]
    ///     </dd>
    /// </dl>
    ///
    /// The rtpsHostId must be unique for each host. Since it is used to
    /// construct the 96-bit RTPS *instance_id* when it is not explicitly
    /// specified in the rtpsInstanceId field, using a distinct
    /// rtpsHostId for each host helps to avoid collisions when generating unique RTPS *instance_ids*.
    /// The RTPS *instance_id*s are used by the RTPS protocol to uniquely
    /// identify the remote DataReaders and DataWriters.
    ///
    /// The rtpsHostId defaults to rtpsAutoId.
    ///
    /// If configured with rtpsAutoId, the value be set to a positive.
    /// The same instance of the application will always generate the same value.
    /// </summary>
    public uint RtpsHostId { get;}

    /// <summary>
    /// Determines the rtpsAppId field of the RTPS entity ID used to
    /// construct the remote stateless RTPS reader and writer endpoints. The value
    /// is automatically set to an arbitrary value that may change between runs of the same application. For deployment,
    /// applications should not define this attribute.
    ///
    /// rtpsAppId is a user-provided value that must be
    /// unique for each DomainParticipant within a host (for a specific
    /// rtpsHostId).  This number is important since it is used to construct the
    /// 96-bit RTPS *instance_id* when it is not explicitly specified in the rtpsInstanceId
    /// field. Using a distinct rtpsAppId for each DomainParticipant helps to avoid
    /// collisions when generating unique RTPS *instance_ids*.
    ///
    /// <dl>
    ///     <dt><b>[range]</b></dt>
    ///     <dd>
    ///         (2^32 - 1) &gt;= rtpsAppId &gt;= 0 or
    ///         rtpsAppId = [rtpsAutoId]
    ///     </dd>
    /// </dl>
    /// </summary>
    public uint RtpsAppId { get;}

    /// <summary>
    /// Determines the rtpsInstanceId field of the RTPS entity ID used to
    /// construct the remote stateless RTPS reader and writer endpoints. The value
    /// is automatically set to an arbitrary value that may change between runs of the same application. For deployment,
    /// applications should not define this attribute.
    ///
    /// The rtpsInstanceId is typically
    /// automatically generated from the hostId, the appId and the instanceId (the
    /// dds.participant.domain_id). While it is possible to directly set the 96-bit
    /// value of the rtpsInstanceId, this is not the recommended way of setting it,
    /// since the rtpsInstanceId must be unique for all applications, and it is difficult
    /// to make sure you don’t create conflicts by setting the full rtpsInstanceId
    /// explicitly. In general you can just configure the rtpsHostId. If not set, will be set to the default specified in 
    /// the rtpsHostId field.
    /// </summary>
    public uint RtpsInstanceId { get;}

    /// <summary>
    /// Defines the set of RTPS well-known ports. This value can be used as
    /// a convenient way to specify well-known ports using a PropertyQosPolicy
    /// (dds.wire_protocol.rtps_well_known_ports.*).
    ///
    /// These port numbers should be consistent with other RTPS implementations.
    /// </summary>
    public RtpsWellKnownPorts RtpsWellKnownPorts { get;}

    /// <summary>
    /// Replaces a 32-bit "port mask" in a (potentially synthesized)
    /// instance_id to prevent conflicts between multiple scenarios for
    /// auto-generated instance_ids on a single host.
    ///
    /// Our current auto-generation strategy (27-bit hostId, 12-bit instanceId of
    /// which the upper 9 bits are the domainId), uses all of the available bits.
    /// This group of settings proposes a way to divide the instanceId space
    /// (4096 options in all) into "subspaces" (2 options), such that if an
    /// application in one subspace somehow advertises RTPS endpoints that are
    /// remote to one in another subspace, the instance_ids of the endpoints
    /// will not conflict.
    ///
    /// If set to a non-zero value, this 32-bit value will replace the
    /// default portMask in the instance_id of a DataWriter instance. That is,
    /// they will replace the lower 16-bits of the unicast ping port (for
    /// example, 7410).
    /// The four lower HEX digits of the value must be all-zero.
    /// Also if replaced by the portMask, the lowest bits in the hostId and
    /// instanceId segments that are overlapped by the mask will be
    /// zeroed.
    /// The interplay of the portMask and the auto-generation attributes for the
    /// instance_id are demonstrated in the examples below.
    ///
    /// WARNING: Long segments of HEX zeros in an instance_id can potentially
    /// cause problems if a node has a history QosPolicy depth of more than
    /// the number of zero bytes. Implementations should be aware and
    /// handle this, but if the history depth (x4 for reader or writer) is
    /// either
    /// larger than 20 (RTPS 2.1 or earlier) or 14 (RTPS 2.2 or later) we advise
    /// not using values in this range in the instanceRId.  If necessary,
    /// you can set the history depth of your topic to some value below this and
    /// use these extra values for subspaces.
    ///
    /// NOTE: It is crucial that only "special reserved" ports are used in this
    /// field; you should not, for example, ever place your subspace's value in
    /// any field related to raw or pid portOffsets. This violates the vendor's
    /// specification of how to count and avoid ports. The mutual operation of
    /// our wireProtocol QosPolicy and the four portGains must ensure that
    /// DomainParticipants with this agreement will not even try to use the
    /// wrong RTPS port.
    ///
    /// NOTE: As an example use-case if you have a very unpredictable load of
    /// normal and exceptional traffic that can cause inflated activity on the
    /// RENLAREX_well-known_multicast_port on any remote node, if specific remote nodes
    /// have been identified as producing exceptional load to normal,
    /// you can place them together in the "submask" subspace (but should ensure
    /// this subspace is the minority). 
    ///
    /// Your important traffic will benefit from being in a separate subspace in
    /// environments with internal instability that is not controllable.
    /// This configuration will add a layer of robustness to whatever other defensive
    /// strategies may already have been accommodated in your implementation
    /// (such as the simple choice to move important
    /// endpoints to a different port).
    ///
    /// <dl>
    ///     <dt><b>[range]</b></dt>
    ///     <dd>
    ///         (2^32 - 1) &gt;= rtpsReservedPortMask &gt;= 0
    ///     </dd>
    /// </dl>
    /// </summary>
    public int RtpsReservedPortMask { get;}

    /// <summary>
    /// Kind of automatic generation used for the RTPS identifiers.
    /// </summary>
    public WireProtocolAutoKind RtpsAutoIdKind { get;}

    /// <summary>
    /// Enables/disables CRC computation on send and receive. This feature is experimental in the current release and only computes CRC for some sent messages, and ignores CRC for messages received from other vendors.
    /// </summary>
    public bool ComputeCrc { get;}

    /// <summary>
    /// Enables/disables checking the CRC on receive. This feature is experimental in the current release to allow for receiving other vendors CRC messages, but does not verify the result.
    /// </summary>
    public bool CheckCrc { get;}

    /// <summary>
    /// Gets the default <see cref="WireProtocol"/>.
    /// </summary>
    public static WireProtocol Default
    {
        // Delegates to the domain participant QoS default on each read.
        get => DomainParticipantQos.Default.WireProtocol;
    }

    /// <summary>
    /// Fields are listed in the same order here, in the native constructor, in ToNative, in
    /// GetHashCode and in Equals. A new field must go into all five and into the builder.
    /// </summary>
    internal WireProtocol(WireProtocolBuilder data)
    {
        ParticipantId = data.ParticipantId;
        RtpsHostId = data.RtpsHostId;
        RtpsAppId = data.RtpsAppId;
        RtpsInstanceId = data.RtpsInstanceId;
        RtpsWellKnownPorts = data.RtpsWellKnownPorts;
        RtpsReservedPortMask = data.RtpsReservedPortMask;
        RtpsAutoIdKind = data.RtpsAutoIdKind;
        ComputeCrc = data.ComputeCrc;
        CheckCrc = data.CheckCrc;
    }

    internal WireProtocol(
        ref DDS_WireProtocolQosPolicy native)
    {
        // Ids are copied unchanged, so a native value of 0 reads back as RtpsAutoId.
        ParticipantId = native.participant_id;
        RtpsHostId = native.rtps_host_id;
        RtpsAppId = native.rtps_app_id;
        RtpsInstanceId = native.rtps_instance_id;
        // The well-known ports are read by their own type's constructor, straight from the nested
        // native struct.
        RtpsWellKnownPorts = new RtpsWellKnownPorts(ref native.rtps_well_known_ports);
        RtpsReservedPortMask = native.rtps_reserved_port_mask;
        // A plain cast that relies on WireProtocolAutoKind and the native auto-kind enum sharing
        // numeric values. An unknown native value is kept as an undefined enum value.
        RtpsAutoIdKind = (WireProtocolAutoKind)native.rtps_auto_id_kind;
        ComputeCrc = GlobalHelpers.FromNative(native.compute_crc);
        CheckCrc = GlobalHelpers.FromNative(native.check_crc);
    }

    /// <summary>
    /// Returns a modified copy of this QosPolicy by applying a
    /// build action. For example:
    /// <code>
    /// var copyThenModified = original.With(builder => builder.Member = member);
    /// </code>
    /// </summary>
    /// <param name="build">
    /// An action that will be applied to a builder object used to construct
    /// the copy.
    /// </param>
    public WireProtocol With(
        Action<WireProtocolBuilder> build)
    {
        // Seeded from this instance, so fields the action does not set keep their values; this
        // instance is not modified.
        var builder = new WireProtocolBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_WireProtocolQosPolicy native)
    {
        native.participant_id = ParticipantId;
        native.rtps_host_id = RtpsHostId;
        native.rtps_app_id = RtpsAppId;
        native.rtps_instance_id = RtpsInstanceId;
        // The nested ports struct is written in place through the ref, while the other fields are
        // plain assignments.
        RtpsWellKnownPorts.ToNative(ref native.rtps_well_known_ports);
        native.rtps_reserved_port_mask = RtpsReservedPortMask;
        // The reverse of the cast in the native constructor; both enums must keep the same numeric
        // values for a round trip to return the same kind.
        native.rtps_auto_id_kind = (DDS_WireProtocolQosPolicyAutoKind)RtpsAutoIdKind;
        native.compute_crc = GlobalHelpers.ToNative(ComputeCrc);
        native.check_crc = GlobalHelpers.ToNative(CheckCrc);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // Every field compared in Equals is hashed here, which keeps equal policies hashing alike.
        // RtpsWellKnownPorts contributes its own GetHashCode, which has to agree with its Equals.
        var hash = new HashCode();
        hash.Add(ParticipantId);
        hash.Add(RtpsHostId);
        hash.Add(RtpsAppId);
        hash.Add(RtpsInstanceId);
        hash.Add(RtpsWellKnownPorts);
        hash.Add(RtpsReservedPortMask);
        hash.Add(RtpsAutoIdKind);
        hash.Add(ComputeCrc);
        hash.Add(CheckCrc);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as WireProtocol);

    /// <summary/>
    public bool Equals(WireProtocol other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // RtpsWellKnownPorts is compared through its Equals method, so whether two port sets count
        // as equal follows that type's own rule.
        return ParticipantId == other.ParticipantId
            && RtpsHostId == other.RtpsHostId
            && RtpsAppId == other.RtpsAppId
            && RtpsInstanceId == other.RtpsInstanceId
            && RtpsWellKnownPorts.Equals(other.RtpsWellKnownPorts)
            && RtpsReservedPortMask == other.RtpsReservedPortMask
            && RtpsAutoIdKind == other.RtpsAutoIdKind
            && ComputeCrc == other.ComputeCrc
            && CheckCrc == other.CheckCrc;
    }
}
}
