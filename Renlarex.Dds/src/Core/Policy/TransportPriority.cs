using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.Core.Policy
{
public partial class TransportPriorityBuilder
{
    /// <summary>
    /// Starts at 0 in a builder from the parameterless constructor; With seeds the builder from an
    /// existing instance instead.
    /// </summary>
    public int Value {get;set;}
    public TransportPriorityBuilder()
    {}
}

/// <summary>
/// Specifies the network transport priority of sent traffic.
///
/// This QosPolicy allows an application to set a priority on the transport
/// that an entity uses. The network transport may support this priority by,
/// for example, setting the underlying socket option on IP_TOS/TCLASS or
/// supporting 802.1p based on the configured value.
/// </summary>
public sealed class TransportPriority
    : IEquatable<TransportPriority>
{

    /// <summary>
    /// Low-level transport priority value in the range [0,255]. How this
    /// value is used depends on the underlying transport implementation.
    /// For example, it might be set to the IP TOS or Diffserv/ECN field
    /// in the IP header for the UDPv4 and UDPv6 transports.
    /// </summary>
    /// The default is determined by how the RTPS utility transport
    /// is configured. See “Properties” and “Address and Port Mappings” in
    /// “RTPS Utility Transports.”
    public int Value { get;}

    /// <summary>
    /// Gets the default <see cref="TransportPriority"/>.
    ///
    /// The default value of the TransportPriority QoS policy is the value
    /// set in effect in the DomainParticipant.
    ///
    /// Only the DataWriter uses this policy to set the transport priority,
    /// not the DataReader. See <see cref="TransportPriority"/>
    /// for more information about this policy.
    /// </summary>
    public static TransportPriority Default
    {
        // Not cached: every read goes through TopicQos.Default, so this default and the topic
        // default always agree.
        get => TopicQos.Default.TransportPriority;
    }

    /// <summary>
    /// Constructs a new <c>TransportPriority</c>
    /// with the given parameters.
    /// </summary>
    ///
    /// <param name="value">Value of the low-level transport priority priority.</param>
    /// <returns>A new <c>TransportPriority</c> instance.</returns>
    public TransportPriority(
        int value)
    {
        Value = value;
    }

    internal TransportPriority(TransportPriorityBuilder data)
    {
        Value = data.Value;
    }

    internal TransportPriority(
        ref DDS_TransportPriorityQosPolicy native)
    {
        Value = native.value;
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
    public TransportPriority With(
        Action<TransportPriorityBuilder> build)
    {
        // The builder is seeded from this instance, so fields the action leaves alone keep their
        // current values. Value is get-only, so this instance never changes.
        var builder = new TransportPriorityBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_TransportPriorityQosPolicy native)
    {
        // Only the value field of native is written; any other fields of the native struct keep
        // what they held.
        native.value = Value;
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // HashCode mixes in a per-process random seed, so hash values differ between runs and must
        // not be stored or sent elsewhere.
        var hash = new HashCode();
        hash.Add(Value);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as TransportPriority);

    /// <summary/>
    public bool Equals(TransportPriority other)
    {
        // The class defines no == operator, so this is a reference check. Equals(object) passes
        // null here for any other type, which gives false.
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        return Value == other.Value;
    }
}
}
