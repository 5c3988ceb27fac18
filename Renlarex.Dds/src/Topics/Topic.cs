using System;
using System.Collections.Immutable;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Utility;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Represents a topic in the middleware.
    /// </summary>
    /// <remarks>
    /// <para>
    /// A <see cref="Topic{T}" /> in Connext is a unique logical name given to a stream of data. This logical name acts as
    /// an addressable instance, uniquely identifiable by a participant in the middleware.
    /// </para>
    /// <para>
    /// <see cref="Topic{T}" /> instances are used by application components to identify the data source of the
    /// information streams with which they are interested in communicating.
    /// </para>
    /// <para>
    /// Each data stream is uniquely defined by the logical name and a user-defined type. 
    /// </para>
    /// <para>
    /// The topic named “MyInformation” of <c>MyInformation</c> type by publishing participant “PubParticipant” is
    /// different from the topic named “MyInformation” of <c>MyInformation</c> type by publishing participant
    /// “AnotherPubParticipant.” The topic named "SpecialInformation” of <c>MyInformation</c> type by publishing
    /// participant “PubParticipant” is also different from the aforementioned ones. We can say: <em>“Entities
    /// associated with the topic named "MyInformation" of <c>MyInformation</c> type by publishing participant
    /// "PubParticipant"”</em>, where we actually mean all the entities (e.g. <see cref="DataReader{T}" />) that are
    /// associated with publishing participant “PubParticipant,” published the topic named "MyInformation" and whose
    /// type is <c>MyInformation</c>.
    /// </para>
    /// <para>
    /// For detailed information about topics, see The Real-time Publish-Subscribe (RTPS) Wire Protocol chapter and
    /// <see cref="TopicQos" /> sections in the user’s manual.
    /// </para>
    /// </remarks>
    /// <typeparam name="T">The type of the data samples associated with the topic.</typeparam>
    /// <seealso cref="TopicQos" />
    /// <seealso cref="ITopicDescription" />
    public sealed partial class Topic<T> : Entity, IAnyTopic, ITopicDescription, IAnyTopicInternal
    {
        /// <summary>
        /// Uses the default type name for T and the server-default QoS (null) with the type support
        /// found for T.
        /// </summary>
        internal Topic(DomainParticipant participant, string topicName)
            : this(participant, topicName, (TopicQos)null)
        {
        }

        /// <summary>
        /// The type name comes from T's default name, so this overload always registers T under
        /// that name before creating the native topic.
        /// </summary>
        internal Topic(DomainParticipant participant, string topicName, TopicQos qos)
            : this(participant, topicName, GetDefaultTypeName(), qos, FindTypeSupport())
        {
        }

        /// <summary>
        /// A caller-chosen type name lets one T be registered under a name other than its default;
        /// the QoS stays null.
        /// </summary>
        internal Topic(DomainParticipant participant, string topicName, string typeName)
            : this(participant, topicName, typeName, null)
        {
        }

        internal Topic(DomainParticipant participant, string topicName, string typeName, TopicQos qos)
            : this(participant, topicName, typeName, qos, FindTypeSupport())
        {
        }

        /// <summary>
        /// The description is built first and the type is registered before the native topic is
        /// created, since the native topic refers to typeName and that name must already be
        /// registered with the participant. A null typeSupport skips registration, so typeName must
        /// then be registered already.
        /// </summary>
        internal Topic(DomainParticipant participant, string topicName, string typeName, [AllowNull] TopicQos qos, TypeSupport<T> typeSupport)
        {
            topicDescription = new TopicDescription(participant, topicName, typeName);

            // Auto-register the data type.
            if (typeSupport != null) typeSupport.RegisterType(participant, typeName);

            // Passing this lets the native wrapper map the native handle back to this managed
            // object, which FromNative relies on.
            Native = new NativeTopic(participant.Native, topicName, typeName, qos, this);
        }

        /// <summary>
        /// Wraps an existing native topic instead of creating one, so no type is registered here.
        /// Native is set first because the description reads its name and type name from the native
        /// handle.
        /// </summary>
        internal Topic(DomainParticipant participant, IntPtr nativeTopic)
        {
            // Construct from the given native topic instead of creating a new one
            Native = new NativeTopic(participant.Native, nativeTopic, this);
            topicDescription = new TopicDescription(participant, Native.AsTopicDescription);
        }

        /// <summary>
        /// Gets or sets the <see cref="TopicQos" /> used by this <see cref="Topic{T}" />.
        /// </summary>
        /// <remarks>
        /// <para>
        /// If this topic is currently enabled, the only QoS policies that can be changed are:
        /// <list type="bullet">
        /// <item><description><see cref="DeadlineQosPolicy" /></description></item>
        /// <item><description><see cref="DurabilityQosPolicy" /></description></item>
        /// <item><description><see cref="DurabilityServiceQosPolicy" /></description></item>
        /// <item><description><see cref="LifespanQosPolicy" /></description></item>
        /// <item><description><see cref="LivelinessQosPolicy" /></description></item>
        /// <item><description><see cref="OwnershipStrengthQosPolicy" /></description></item>
        /// <item><description><see cref="ReliabilityQosPolicy" /></description></item>
        /// <item><description><see cref="ResourceLimitsQosPolicy" /> (except where documented otherwise)</description></item>
        /// </list>
        /// </para>
        /// <para>
        /// <see cref="ReliabilityQosPolicy.MaxBlockingTime" /> is immutable—it cannot be changed even if the topic is
        /// disabled. For example, if an existing <see cref="DataWriter{T}" /> is configured with a
        /// <see cref="ReliabilityQosPolicy.MaxBlockingTime" /> and then the <see cref="Topic{T}" /> is
        /// changed to specify a different <see cref="ReliabilityQosPolicy" />, this throws a exception because the
        /// <see cref="DataWriter{T}" /> is configured to use a <see cref="ReliabilityQosPolicy" /> with different
        /// <see cref="ReliabilityQosPolicy.MaxBlockingTime" />.
        /// </para>
        /// <para>
        /// If the topic is enabled and the setting of a new QoS requests a change of any of the mutable QoS policies
        /// which are not changeable (e.g. DurabilityQosPolicy), or have immutable elements specified (e.g.
        /// <see cref="ResourceLimitsQosPolicy.InitialSampleCount" />, which specifies the initial allocation of the
        /// data cache), the new QoS parameters are applied to the existing entity rather than using precondition not
        /// met to indicate that the non-changeable policy has changed.
        /// </para>
        /// <para>
        /// Any newly created <see cref="IDataReader{T}" /> will also verify compatibility with any DataWriters already
        /// created that match the given TopicQos.
        /// </para>
        /// </remarks>
        public TopicQos Qos
        {
            // Reads through to the native entity each time, so the value reflects changes made
            // elsewhere.
            get => Native.Qos;
            // A null QoS is rejected here, while the constructors accept null for the default QoS.
            set => Native.Qos = value.NotNull();
        }

        /// <summary>
        /// The <see cref="Renlarex.Dds.Domain.DomainParticipant" /> to which this this topic belongs.
        /// </summary>
        public DomainParticipant DomainParticipant => topicDescription.DomainParticipant;

        /// <summary>
        /// The topic name, as set during creation with <see cref="DomainParticipant.CreateTopic" />.
        /// </summary>
        public string Name => topicDescription.Name;

        /// <summary>
        /// The name of the topic’s data type, as set during registration.
        /// </summary>
        public string TypeName => topicDescription.TypeName;

        /// <summary>
        /// Expects the native handle to already have a managed Topic stored, so it is only valid
        /// for topics created through these constructors.
        /// </summary>
        internal static Topic<T> FromNative(IntPtr nativeEntity)
        {
            return NativeEntity.GetManagedEntity<Topic<T>>(nativeEntity, throwIfMissing: true);
        }

        internal NativeTopic Native { get; }

        internal override NativeEntity NativeEntity => Native;

        NativeTopic IAnyTopicInternal.Native => Native;

        /// <summary>
        /// The cast assumes the type support registered for T is a TypeSupport of T; a mismatch
        /// throws InvalidCastException when the topic is constructed.
        /// </summary>
        private static TypeSupport<T> FindTypeSupport()
        {
            return (TypeSupport<T>)TypeSupportHelper.GetTypeSupportForType(typeof(T));
        }

        private static string GetDefaultTypeName()
        {
            return TypeSupportHelper.GetDefaultTypeName(typeof(T));
        }

        public override string ToString()
        {
            // Only the simple name of T is shown, so generic arguments and the namespace are left
            // out; for example Topic<Foo>[Name = Bar].
            return $"Topic<{typeof(T).Name}>[Name = {Name}]";
        }
    }
}
