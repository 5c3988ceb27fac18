using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Omg.Dds.Core.Policy;
using Renlarex.Utility;
using Renlarex.Utility.EnumerableExtensions;

namespace Renlarex.Dds.Core.Policy
{

/// <summary>
/// Optional buffer of data that is available to any remote participant that
/// matches a local entity. This data is constant during the entity's lifetime.
/// </summary>
/// It can be used by applications to attach additional information to DDS
/// entities that can be accessed by other applications.
///
/// If a participant sets its UserData QosPolicy to "xyz," subsequently any
/// user-data-aware DDS implementation will transmit that string
/// ("xyz") as part of the discovery information to newly
/// discovered participants while new connections are being established.
/// The optional buffer can be used by applications to attach additional
/// information to DDS entities and communicate it to remote participants
/// any time new data connections are being established.
///
/// If, for example, user data is added to a
/// <see cref="Topics.Topic"/>
/// and a DataReader is created for that topic, each DataReader instance
/// will receive this user data as part of its matched publication list.
/// This is used to pass information from the about a publication to
/// subscribers; this isn’t normally used by RENLAREX Connext.
[Changeable(ChangeableWhen.AnyTime)]
public sealed class UserData
    : IEquatable<UserData>
{

    /// <summary>
    /// User data for this entity. Can be empty.
    /// </summary>
    public ImmutableList<byte> Value { get;}

    /// <summary>
    /// Gets the default <see cref="UserData"/>.
    ///
    /// This QosPolicy is mutable. If it is changed on a
    /// <see cref="ISubscriber"/>,
    /// <see cref="IPublisher"/>,
    /// <see cref="IDomainParticipant"/>,
    /// <see cref="ITopic"/>, <see cref="IDataWriter{T}"/> or 
    /// <see cref="IDataReader{T, TSeq}"/>, the change will
    /// only take effect at the entity that receives the new policy and only
    /// when <see cref="IEntity.SetQos"/>(AbstractDDSQosPolicy) is called on that entity.
    /// The new QosPolicy does not have an effect when matching with an existing
    /// <see cref="IDataReader{T, TSeq}"/> (or
    /// <see cref="IDataWriter{T}"/>).
    /// To affect existing
    /// entities, the DataReader (or DataWriter) has to ignore the remote
    /// entity (see <see cref="ISubscriber.IgnorePublication(BuiltinTopicKey)"/>), and then rediscover it.
    /// See “Built-in Topics” in the RENLAREX Connext Core Libraries User's Manual
    /// for additional details.
    /// </summary>
    public static UserData Default { get; } = new UserData(ImmutableList<byte>.Empty);

#pragma warning disable 1591
    /// <summary>
    /// AddRange onto the empty immutable list takes a snapshot, so later changes to the source
    /// sequence do not reach this policy.
    /// </summary>
    public UserData(IEnumerable<byte> value)
    :this(ImmutableList<byte>.Empty.AddRange(value.NotNull()))
    {}

    /// <summary>
    /// An ImmutableList is kept as given; being immutable, it cannot change afterwards.
    /// </summary>
    public UserData(ImmutableList<byte> value)
    {
        Value = value.NotNull();
    }
#pragma warning restore 1591

    internal UserData(
        ref DDS_UserDataQosPolicy native)
    {
        // The native octet sequence becomes a managed byte list. An empty native sequence gives an
        // empty Value, which compares equal to Default.
        Value = NativeSeqWrapper<DDS_OctetSeq, byte>.FromNative(ref native.value).ToImmutableList();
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
    public UserData With(
        Action<ImmutableList<byte>.Builder> build)
    {
        // There is no separate builder type; the action edits the byte list directly. For example,
        // Default.With(b => b.AddRange(new byte[] { 1, 2, 3 })) gives a three-byte Value, while
        // Default stays empty.
        var builder = Value.ToBuilder();
        build(builder);
        return new UserData(builder.ToImmutable());
    }

    internal void ToNative(ref DDS_UserDataQosPolicy native)
    {
        NativeSeqWrapper<DDS_OctetSeq, byte>.ToNative(Value, ref native.value);
    }

    /// <summary/>
    public override int GetHashCode()
    {
        // Must give equal results for byte sequences that SequenceEqual below treats as equal;
        // otherwise hashed collections miss matches.
        return Value.SequenceHashCode();
    }

    /// <summary/>
    public override bool Equals(object other) => Equals(other as UserData);

    /// <summary/>
    public bool Equals(UserData other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;
        // Byte by byte and order-sensitive: {1, 2} and {2, 1} are different.
        return Enumerable.SequenceEqual(Value, other.Value);
    }
}
}
