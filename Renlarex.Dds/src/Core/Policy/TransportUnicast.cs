using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
public partial class TransportUnicastSettingsBuilder
{
    /// <summary>
    /// Must be non-null when settings are built from this builder, because that constructor calls
    /// ToImmutable on it. The parameterless constructor leaves it null, which is why Default
    /// assigns an empty builder.
    /// </summary>
    public ImmutableList<string>.Builder Transports {get;set;}
    /// <summary>
    /// Left at 0 by the parameterless constructor, which disables unicast for these transports.
    /// </summary>
    public int ReceivePort {get;set;}
    public TransportUnicastSettingsBuilder()
    {}
}

/// <summary>
/// Specifies the unicast transports and ports used to receive data.
/// </summary>
public sealed class TransportUnicast
    : IEquatable<TransportUnicast>
{
    /// <summary>
    /// The unicast settings, one per set of transports.
    /// </summary>
    public ImmutableList<TransportUnicastSettings> Value { get;}
    
#pragma warning disable 1591

    public TransportUnicast(IEnumerable<TransportUnicastSettings> value)
    :this(ImmutableList<TransportUnicastSettings>.Empty.AddRange(value.NotNull()))
    {}

    public TransportUnicast(ImmutableList<TransportUnicastSettings> value)
    {
        Value = value.NotNull();
    }

    internal TransportUnicast(
        ref DDS_TransportUnicastQosPolicy native)
        : this(TransportUnicastSettingsHelper.FromNative(ref native.value))
    {}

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
    public TransportUnicast With(
        Action<ImmutableList<TransportUnicastSettings>.Builder> build)
    {
        // This policy has no builder type of its own; the action edits the list of settings
        // directly. Settings are immutable, so to change one, replace it with the result of its
        // own With. For example: Default.With(list =>
        // list.Add(TransportUnicastSettings.Default.With(b => b.ReceivePort = 7400))).
        var builder = Value.ToBuilder();
        build(builder);
        return new TransportUnicast(builder.ToImmutable());
    }
#pragma warning restore 1591

    internal void ToNative(ref DDS_TransportUnicastQosPolicy native)
    {
        TransportUnicastSettingsHelper.ToNative(Value, ref native.value);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // Only the count is hashed. This stays consistent with the element-wise Equals below,
        // because equal lists always have equal counts.
        return System.HashCode.Combine(Value.Count);
    }


    /// <summary/>
    public override bool Equals(object other) => Equals(other as TransportUnicast);

    /// <summary/>
    public bool Equals(TransportUnicast other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Compares element by element and in order, using TransportUnicastSettings.Equals for each
        // pair.
        return Enumerable.SequenceEqual(Value, other.Value);
    }

    /// <summary>
    /// Gets the default <see cref="TransportUnicast"/>, an empty list.
    /// </summary>
    public static TransportUnicast Default { get; } = new TransportUnicast(ImmutableList<TransportUnicastSettings>.Empty);
}

/// <summary>
/// Defines a transport unicast setting.
/// </summary>
public sealed class TransportUnicastSettings
    : IEquatable<TransportUnicastSettings>
{
    /// <summary>
    /// Specifies which transport names are available for use.
    /// This is the same list used to create the transports.
    /// For information about how to configure transports, see "Configuring Transports".
    /// </summary>
    /// The default is an empty list.
    public ImmutableList<string> Transports { get;}

    /// <summary>
    /// Specifies the port number for receiving data over this transport.
    /// </summary>
    /// The default value is 0, which means that unicast will be disabled for this transport.
    public int ReceivePort { get;}

    internal  TransportUnicastSettings(TransportUnicastSettingsBuilder data)
    {
        Transports=data.Transports.ToImmutable();
        ReceivePort=data.ReceivePort;
    }

    internal TransportUnicastSettings(
        ref DDS_TransportUnicastSettings_t native)
    {
        Transports=CStringSeq.FromNative(ref native.transports).ToImmutableList();
        ReceivePort=native.receive_port;
    }

    /// <summary>
    /// Gets the default <see cref="TransportUnicastSettings"/>.
    /// </summary>
    public static TransportUnicastSettings Default { get; } = new TransportUnicastSettings(new TransportUnicastSettingsBuilder()
      {
      Transports=ImmutableList<string>.Empty.ToBuilder()
      });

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
    public TransportUnicastSettings With(
        Action<TransportUnicastSettingsBuilder> build)
    {
        // Seeded from this instance, so only the fields the action sets change.
        var builder = new TransportUnicastSettingsBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_TransportUnicastSettings_t native)
    {
        CStringSeq.ToNative(Transports, ref native.transports);
        native.receive_port = ReceivePort;
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // Transports is hashed by count only, ReceivePort by value. Two settings that both have
        // port 0 and two names each hash alike, and Equals then compares the names.
        var hash = new HashCode();
        hash.Add(Transports.Count);
        hash.Add(ReceivePort);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as TransportUnicastSettings);

    /// <summary/>
    public bool Equals(TransportUnicastSettings other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Transport order matters: the same names in a different order make the settings unequal.
        return Enumerable.SequenceEqual(Transports, other.Transports)
               && ReceivePort == other.ReceivePort;
    }
}
}
