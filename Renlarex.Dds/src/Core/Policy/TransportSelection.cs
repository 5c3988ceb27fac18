using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.Publication;

namespace Renlarex.Dds.Core.Policy
{
public partial class TransportSelectionBuilder
{
    /// <summary>
    /// Must be non-null before a TransportSelection is built from this builder, because that
    /// constructor calls ToImmutable on it; the parameterless constructor leaves it null.
    /// </summary>
    public ImmutableList<string>.Builder EnabledTransports {get;set;}
    public TransportSelectionBuilder()
    {}
}

/// <summary>
/// Defines the transport selection at the application level.
/// </summary>
public sealed class TransportSelection
    : IEquatable<TransportSelection>
{

    /// <summary>
    /// Enabled transport class names by alias. If the list is
    /// empty, no filtering will be performed, meaning that all
    /// available transports will be eligible to send.
    ///
    /// Transport alias names can be found in the property
    /// "dds.transport.&lt;alias&gt;" used to define transports.
    /// </summary>
    /// Default: an empty list
    public ImmutableList<string> EnabledTransports { get;}

    /// <summary>
    /// Constructs a new <c>TransportSelection</c>
    /// with the given parameters.
    /// </summary>
    ///
    /// <param name="enabledTransports">Transports enabled for the writer.</param>
    /// <returns>A new <c>TransportSelection</c> instance.</returns>
    public TransportSelection(
        IEnumerable<string> enabledTransports)
    {
        // A null sequence throws. An empty one gives an empty list, which means no transport
        // filtering.
        EnabledTransports = enabledTransports.ToImmutableList();
    }

    internal TransportSelection(TransportSelectionBuilder data)
    {
        EnabledTransports = data.EnabledTransports.ToImmutable();
    }

    internal TransportSelection(
        ref DDS_TransportSelectionQosPolicy native)
    {
        EnabledTransports = CStringSeq.FromNative(ref native.enabled_transports).ToImmutableList();
    }

    /// <summary>
    /// Gets the default <see cref="TransportSelection"/>.
    ///
    /// The default value of the TransportSelection QoS policy is an empty
    /// list.
    /// See <see cref="TransportSelection"/>
    /// for more information about this policy.
    /// </summary>
    public static TransportSelection Default
    {
        // Delegates to the data writer QoS default on every read, so the two cannot drift apart.
        get => DataWriterQos.Default.TransportSelection;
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
    public TransportSelection With(
        Action<TransportSelectionBuilder> build)
    {
        var builder = new TransportSelectionBuilder(this);
        build(builder);
        return builder.Build();
    }

    internal void ToNative(ref DDS_TransportSelectionQosPolicy native)
    {
        CStringSeq.ToNative(EnabledTransports, ref native.enabled_transports);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // Only the count is hashed. Lists equal under SequenceEqual always have the same count, so
        // this stays consistent with Equals. Lists of equal length share a hash and are told apart
        // by Equals.
        var hash = new HashCode();
        hash.Add(EnabledTransports.Count);
        return hash.ToHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as TransportSelection);

    /// <summary/>
    public bool Equals(TransportSelection other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Order-sensitive: ["A", "B"] and ["B", "A"] are not equal.
        return Enumerable.SequenceEqual(EnabledTransports, other.EnabledTransports);
    }
}
}
