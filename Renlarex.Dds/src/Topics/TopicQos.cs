using System;
using System.Collections.Immutable;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Topics
{

/// <summary>
/// Immutable value type for topic QoS. Every With method returns a modified copy, so an instance
/// can be shared, including Default. All fourteen policy properties must stay non-null, because
/// Equals and GetHashCode use them without null checks.
/// </summary>
public sealed class TopicQos : IEquatable<TopicQos>
{

    /// <summary>
    /// %Default qos for a %Topic.
    /// </summary>
    ///
    /// <seealso cref="DomainParticipant.CreateTopic(string, string, global::Renlarex.Dds.Topics.TopicQos?, global::Renlarex.Dds.Topics.ITopicListener?, StatusMask)"/>
    /// <seealso cref="Topic{TData}.Create(DomainParticipant, string, global::Renlarex.Dds.Topics.TopicQos?, global::Renlarex.Dds.Topics.ITopicListener?, StatusMask)"/>
    public static TopicQos Default { get; } = new TopicQos();

    /// <summary>
    /// Constructs a %QoS with the default values.
    /// </summary>
    private TopicQos()
    {
        // The native struct starts with the middleware defaults, which become this instance's
        // values. It is finalized in the finally block, so it is released even if FromNative
        // throws.
        DDS_TopicQos.initialize(out var nativeQos);
        try {
            this.FromNative(ref nativeQos);
        } finally {
            DDS_TopicQos.finalize(ref nativeQos);
        }
    }

    /// <summary>
    /// Unlike the private constructor, this one does not finalize native. The caller keeps
    /// ownership of it and must release it.
    /// </summary>
    internal TopicQos(ref DDS_TopicQos native)
    {
        this.FromNative(ref native);
    }

    /////////////////////////////////////////////////////////////////
    // Fields

    /// <summary>
    /// This %Policy allows the application to attach additional information
    /// to the created %Topic such that when a remote application discovers
    /// their existence they can access that information and use it for any
    /// application-defined purpose.
    /// <b>Default</b>: Empty
    /// </summary>
    public TopicData TopicData { get; private set; }
    /// <summary>
    ///  This %Policy controls whether/how data sent by the %DataWriter is
    ///  stored such that it can be delivered to late-joining %DataReader-s.
    /// </summary>
    public Durability Durability { get; private set; }
    /// <summary>
    ///  Configures the persistence service: when it can remove information
    ///  about instances that have been unregistered (or disposed), how much
    ///  information about an instance it keeps, and the limits on the total
    ///  resources it uses.
    /// </summary>
    public DurabilityService DurabilityService { get; private set; }
    /// <summary>
    ///  This %Policy allows the application to express the desired rate (over
    ///  the specified time period) at which data is sent by the %DataWriter
    ///  (OFFERED) and expected to arrive at the %DataReader (REQUESTED).
    /// <b>Default</b>: %Duration_t::INFINITE_SEC
    /// </summary>
    public Deadline Deadline { get; private set; }
    /// <summary>
    /// This %Policy provides a means for the application to indicate to the
    /// middleware the "urgency" of the %Topic so that the middleware can
    /// potentially optimize its handling.
    /// The value is provided as a hint to the middleware.
    /// <b>Default</b>: %Duration_t::ZERO_SEC
    /// </summary>
    public LatencyBudget LatencyBudget { get; private set; }
    /// <summary>
    ///  Note: To be successfully matched, the %DataWriter must offer an
    ///  %Liveliness level that satisfies the %Liveliness level requested by the %DataReader.
    /// <b>Default</b>: AUTOMATIC_LIVELINESS_QOS, %Duration_t::INFINITE_SEC
    /// </summary>
    public Liveliness Liveliness { get; private set; }
    /// <summary>
    /// This %Policy indicates the level of reliability offered/requested by
    /// %DataWriter/%DataReader entities.
    /// <b>Default</b>: <seealso cref="Policy.ReliabilityKind.BestEffort"/>
    /// </summary>
    public Reliability Reliability { get; private set; }
    /// <summary>
    /// This policy controls how each subscriber resolves the final value
    /// of an instance that has been updated by multiple %DataWriter-s.
    ///  Setting this policy to BY_SOURCE_TIMESTAMP indicates that, assuming
    /// equally "strong" ownership, the latest value is the one with the most
    /// recent source timestamp.
    /// <b>Default</b>: %Policy.DestinationOrderKind.BY_RECEPTION_TIMESTAMP
    /// </summary>
    public DestinationOrder DestinationOrder { get; private set; }
    /// <summary>
    /// This policy controls the behavior of Connext when the value of an
    /// instance changes before it is finally communicated to some of its
    /// existing %DataReader-s
    /// <b>Default</b>: KEEP_LAST_HISTORY_QOS, 1
    /// </summary>
    public History History { get; private set; }
    /// <summary>
    /// These %QoS can be used to tell Connext to control the use of the
    /// physical (middleware) memory in terms of the number of instances and samples.
    /// </summary>
    public ResourceLimits ResourceLimits { get; private set; }
    /// <summary>
    /// This %Policy allows the application to set the priority of the
    /// %Topic. A value of zero means that the underlying transport will
    /// use its default priority.
    /// <b>Default</b>: 0
    /// </summary>
    public TransportPriority TransportPriority { get; private set; }
    /// <summary>
    /// This %Policy specifies how long the data sent by a %DataWriter
    /// is considered valid.
    /// <b>Default</b>: %Duration_t.INFINITE
    /// </summary>
    public Lifespan Lifespan { get; private set; }
    /// <summary>
    ///  The Ownership policy determines whether multiple %DataWriter-s are
    ///  allowed to update the same instance of the %Topic. If `kind` is
    ///  `SHARED`, all %DataWriter-s may update the instance. If `kind` is
    ///  `EXCLUSIVE`, the %DataWriter-s compete on the basis of the
    ///  `strength` attribute of the %Ownership QoS.
    /// <b>Default</b>: %Policy::Ownership::Kind.SHARED
    /// </summary>
    public Ownership Ownership { get; private set; }
    /// <summary>
    /// The data representations used by the %DataWriter/%DataReader.
    /// </summary>
    public DataRepresentation Representation { get; private set; }

    /////////////////////////////////////////////////////////////////
    // Builder methods

    public TopicQos WithTopicData(TopicData policy)
    {
        // The clone keeps every other policy reference as it is. Only the copy's property is
        // replaced, and this instance is never changed.
        var that = this.ShallowClone();
        // Null is rejected here. This keeps the non-null rule that Equals, GetHashCode and
        // ToNative depend on.
        that.TopicData = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    /// <summary>
    /// The builder passed to build comes from the current TopicData. This overload and the ones
    /// below it edit the existing value, not a fresh default.
    /// </summary>
    public TopicQos WithTopicData(
        Action<ImmutableList<byte>.Builder> build)
    {
        return this.WithTopicData(
            TopicData.With(build));
    }

    public TopicQos WithDurability(Durability policy)
    {
        var that = this.ShallowClone();
        that.Durability = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithDurability(
        Action<DurabilityBuilder> build)
    {
        return this.WithDurability(
            Durability.With(build));
    }

    public TopicQos WithDurabilityService(DurabilityService policy)
    {
        var that = this.ShallowClone();
        that.DurabilityService = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithDurabilityService(
        Action<DurabilityServiceBuilder> build)
    {
        return this.WithDurabilityService(
            DurabilityService.With(build));
    }

    public TopicQos WithDeadline(Deadline policy)
    {
        var that = this.ShallowClone();
        that.Deadline = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithDeadline(
        Action<DeadlineBuilder> build)
    {
        return this.WithDeadline(
            Deadline.With(build));
    }

    public TopicQos WithLatencyBudget(LatencyBudget policy)
    {
        var that = this.ShallowClone();
        that.LatencyBudget = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithLatencyBudget(
        Action<LatencyBudgetBuilder> build)
    {
        return this.WithLatencyBudget(
            LatencyBudget.With(build));
    }

    public TopicQos WithLiveliness(Liveliness policy)
    {
        var that = this.ShallowClone();
        that.Liveliness = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithLiveliness(
        Action<LivelinessBuilder> build)
    {
        return this.WithLiveliness(
            Liveliness.With(build));
    }

    public TopicQos WithReliability(Reliability policy)
    {
        var that = this.ShallowClone();
        that.Reliability = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithReliability(
        Action<ReliabilityBuilder> build)
    {
        return this.WithReliability(
            Reliability.With(build));
    }

    public TopicQos WithDestinationOrder(DestinationOrder policy)
    {
        var that = this.ShallowClone();
        that.DestinationOrder = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithDestinationOrder(
        Action<DestinationOrderBuilder> build)
    {
        return this.WithDestinationOrder(
            DestinationOrder.With(build));
    }

    public TopicQos WithHistory(History policy)
    {
        var that = this.ShallowClone();
        that.History = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithHistory(
        Action<HistoryBuilder> build)
    {
        return this.WithHistory(
            History.With(build));
    }

    public TopicQos WithResourceLimits(ResourceLimits policy)
    {
        var that = this.ShallowClone();
        that.ResourceLimits = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithResourceLimits(
        Action<ResourceLimitsBuilder> build)
    {
        return this.WithResourceLimits(
            ResourceLimits.With(build));
    }

    public TopicQos WithTransportPriority(TransportPriority policy)
    {
        var that = this.ShallowClone();
        that.TransportPriority = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithTransportPriority(
        Action<TransportPriorityBuilder> build)
    {
        return this.WithTransportPriority(
            TransportPriority.With(build));
    }

    public TopicQos WithLifespan(Lifespan policy)
    {
        var that = this.ShallowClone();
        that.Lifespan = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithLifespan(
        Action<LifespanBuilder> build)
    {
        return this.WithLifespan(
            Lifespan.With(build));
    }

    public TopicQos WithOwnership(Ownership policy)
    {
        var that = this.ShallowClone();
        that.Ownership = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    public TopicQos WithOwnership(
        Action<OwnershipBuilder> build)
    {
        return this.WithOwnership(
            Ownership.With(build));
    }

    public TopicQos WithRepresentation(DataRepresentation policy)
    {
        var that = this.ShallowClone();
        that.Representation = Renlarex.Utility.Nullable.NotNull(policy);
        return that;
    }

    /// <summary>
    /// Representation is the property here, not the type DataRepresentation, so With is called on
    /// the current value.
    /// </summary>
    public TopicQos WithRepresentation(
        Action<DataRepresentationBuilder> build)
    {
        return this.WithRepresentation(
            Representation.With(build));
    }

    /////////////////////////////////////////////////////////////////
    // Conversion methods

    /// <summary>
    /// Converts this %QoS to a %DataWriterQos.
    /// </summary>
    ///
    /// <remarks>
    /// The returned %QoS will have the same value for each
    /// policy that this %QoS and a %DataWriterQos have in common. The other
    /// %DataWriterQos policies will have their default values.
    /// </remarks>
    ///
    /// <returns> A new %DataWriterQos with the values of the corresponding policies
    ///           from this %QoS.
    /// </returns>
    public DataWriterQos ToDataWriterQos() => DataWriterQos.FromTopicQos(this);

    /// <summary>
    /// Converts this %QoS to a %DataReaderQos.
    /// </summary>
    ///
    /// <remarks>
    /// The returned %QoS will have the same value for each
    /// policy that this %QoS and a %DataReaderQos have in common. The other
    /// %DataReaderQos policies will have their default values.
    /// </remarks>
    ///
    /// <returns> A new %DataReaderQos with the values of the corresponding policies
    ///           from this %QoS.
    /// </returns>
    public DataReaderQos ToDataReaderQos() => DataReaderQos.FromTopicQos(this);

    /////////////////////////////////////////////////////////////////
    // Equality and String methods

    public bool Equals(TopicQos other)
    {
        // A null other, or an object that is not a TopicQos passed through Equals(object),
        // compares unequal.
        if (other == null) {
            return false;
        }
        // This only skips the fourteen policy comparisons. The result is the same as the full
        // comparison.
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        // If a policy is added, it has to go here, in GetHashCode, FromNative and ToNative.
        // Otherwise equal instances could hash differently, or a value could be lost on
        // conversion.
        return
            this.TopicData.Equals(other.TopicData) &&
            this.Durability.Equals(other.Durability) &&
            this.DurabilityService.Equals(other.DurabilityService) &&
            this.Deadline.Equals(other.Deadline) &&
            this.LatencyBudget.Equals(other.LatencyBudget) &&
            this.Liveliness.Equals(other.Liveliness) &&
            this.Reliability.Equals(other.Reliability) &&
            this.DestinationOrder.Equals(other.DestinationOrder) &&
            this.History.Equals(other.History) &&
            this.ResourceLimits.Equals(other.ResourceLimits) &&
            this.TransportPriority.Equals(other.TransportPriority) &&
            this.Lifespan.Equals(other.Lifespan) &&
            this.Ownership.Equals(other.Ownership) &&
            this.Representation.Equals(other.Representation);
    }

    public override int GetHashCode()
    {
        // This hashes exactly the properties that Equals compares, so equal instances get equal
        // hashes. HashCode.Add depends on order, but that only matters within one process.
        var hash = new System.HashCode();
        hash.Add(this.TopicData);
        hash.Add(this.Durability);
        hash.Add(this.DurabilityService);
        hash.Add(this.Deadline);
        hash.Add(this.LatencyBudget);
        hash.Add(this.Liveliness);
        hash.Add(this.Reliability);
        hash.Add(this.DestinationOrder);
        hash.Add(this.History);
        hash.Add(this.ResourceLimits);
        hash.Add(this.TransportPriority);
        hash.Add(this.Lifespan);
        hash.Add(this.Ownership);
        hash.Add(this.Representation);
        return hash.ToHashCode();
    }

    public override bool Equals(object obj)
    {
        // obj as TopicQos gives null for any other type, so the typed Equals returns false.
        return this.Equals(obj as TopicQos);
    }

    private string ToStringImpl(
        [AllowNull] TopicQos baseQos,
        [AllowNull] QosPrintFormat format,
        bool printAll)
    {
        // Both structs start zeroed so the finally block always has a value to finalize, even when
        // a step fails before ToNative runs. In print-all mode nativeBaseQos is never filled.
        DDS_TopicQos nativeQos = default;
        DDS_TopicQos nativeBaseQos = default;
        try {
            // The native printer is called twice. The first call passes a null buffer
            // (IntPtr.Zero) and only writes the needed size into resultBufferSize through the
            // pointer. The second call fills a buffer of that size.
            int resultBufferSize = 0;
            Ref<int> resultBufferSizeRef = new Ref<int>(ref resultBufferSize);
            this.ToNative(out nativeQos);
            // A null format falls back to a new QosPrintFormat with its own default settings.
            format ??= new QosPrintFormat();
            format.ToNative(out var nativeFormat);
            // The print-all sentinel takes the place of a base QoS, so every policy is printed,
            // not just the ones that differ.
            if (printAll) {
                ReturnCode.CheckResult(
                    DDS_TopicQosExt.to_string_w_params(
                        in nativeQos,
                        IntPtr.Zero,
                        resultBufferSizeRef.Pointer,
                        DDS_TopicQos.get_print_all_sentinelI(),
                        in nativeFormat));
            } else {
                // A null base becomes a fresh default QoS, so by default only policies changed
                // from their defaults appear in the output.
                baseQos ??= new TopicQos();
                baseQos.ToNative(out nativeBaseQos);
                ReturnCode.CheckResult(
                    DDS_TopicQos.to_string_w_params(
                        in nativeQos,
                        IntPtr.Zero,
                        resultBufferSizeRef.Pointer,
                        in nativeBaseQos,
                        in nativeFormat));
            }
            // The buffer size comes from the first pass. Both passes must use the same arguments,
            // or the text may not fit.
            using (var helper = new CString(resultBufferSize)) {
                if (printAll) {
                    ReturnCode.CheckResult(
                        DDS_TopicQosExt.to_string_w_params(
                            in nativeQos,
                            helper,
                            resultBufferSizeRef.Pointer,
                            DDS_TopicQos.get_print_all_sentinelI(),
                            in nativeFormat));
                } else {
                    // The base and format must be the same ones used in the sizing call above.
                    ReturnCode.CheckResult(
                        DDS_TopicQos.to_string_w_params(
                            in nativeQos,
                            helper,
                            resultBufferSizeRef.Pointer,
                            in nativeBaseQos,
                            in nativeFormat));
                }
                // A managed string is made before the using block disposes the native buffer.
                return helper.ToString();
            }
        } finally {
            // Both structs are finalized on every path, including the zeroed base struct in
            // print-all mode.
            DDS_TopicQos.finalize(ref nativeQos);
            DDS_TopicQos.finalize(ref nativeBaseQos);
        }
    }

    /// <summary>
    /// Prints this %QoS.
    /// </summary>
    ///
    /// <returns> The string representation of this QoS.</returns>
    public override string ToString()
    {
        // With no base, ToStringImpl compares against a fresh default QoS, so a default instance
        // prints few or no policies.
        return this.ToStringImpl(baseQos: null, format: null, printAll: false);
    }

    /// <summary>
    /// Prints this %QoS with the given format.
    /// </summary>
    ///
    /// <param name="format"> (in) The format for the string returned.</param>
    ///
    /// <returns> The string representation of this QoS.</returns>
    ///
    /// <seealso cref="DomainParticipantFactory.Print(string, DomainParticipantFactoryQos?, QosPrintFormat?)"/>
    public string ToString(QosPrintFormat format)
    {
        return this.ToStringImpl(baseQos: null, format, printAll: false);
    }

    /// <summary>
    /// Prints this %QoS.
    /// </summary>
    ///
    /// <remarks>
    /// Only policies that differ from the base %QoS will be printed.
    /// </remarks>
    ///
    /// <param name="baseQos"> (in) The %QoS containing the expected values for each policy.</param>
    ///
    /// <param name="format"> (in, optional) The format for the string returned.</param>
    ///
    /// <returns> The string representation of this %QoS.</returns>
    public string ToString(
        TopicQos baseQos,
        QosPrintFormat format = null)
    {
        return this.ToStringImpl(baseQos, format, printAll: false);
    }

    /// <summary>
    /// Prints this %QoS.
    /// </summary>
    ///
    /// <remarks>
    /// All of the policies are printed.
    /// </remarks>
    ///
    /// <param name="baseQos"> (in) Selects printing of all policies.</param>
    ///
    /// <param name="format"> (in, optional) The format for the string returned.</param>
    ///
    /// <returns> The string representation of this %QoS.</returns>
    public string ToString(
        QosPrintAll baseQos,
        QosPrintFormat format = null)
    {
        // The value of the QosPrintAll argument is ignored. Only its type picks this overload,
        // which prints every policy.
        return this.ToStringImpl(
            baseQos: null, format, printAll: true);
    }

    /////////////////////////////////////////////////////////////////
    // Private helper methods

    private TopicQos ShallowClone() => (TopicQos)this.MemberwiseClone();

    /// <summary>
    /// Every property is overwritten, so this works the same on a new instance in either
    /// constructor.
    /// </summary>
    private void FromNative(ref DDS_TopicQos native)
    {
        this.TopicData = new TopicData(ref native.topic_data);
        this.Durability = new Durability(ref native.durability);
        this.DurabilityService = new DurabilityService(ref native.durability_service);
        this.Deadline = new Deadline(ref native.deadline);
        this.LatencyBudget = new LatencyBudget(ref native.latency_budget);
        this.Liveliness = new Liveliness(ref native.liveliness);
        this.Reliability = new Reliability(ref native.reliability);
        this.DestinationOrder = new DestinationOrder(ref native.destination_order);
        this.History = new History(ref native.history);
        this.ResourceLimits = new ResourceLimits(ref native.resource_limits);
        this.TransportPriority = new TransportPriority(ref native.transport_priority);
        this.Lifespan = new Lifespan(ref native.lifespan);
        this.Ownership = new Ownership(ref native.ownership);
        this.Representation = new DataRepresentation(ref native.representation);
    }

    /// <summary>
    /// initialize runs first, so the struct holds native defaults before each policy writes its own
    /// field. On success the caller owns native and must finalize it, as ToStringImpl does.
    /// </summary>
    internal void ToNative(out DDS_TopicQos native)
    {
        DDS_TopicQos.initialize(out native);
        try {
            this.TopicData.ToNative(ref native.topic_data);
            this.Durability.ToNative(ref native.durability);
            this.DurabilityService.ToNative(ref native.durability_service);
            this.Deadline.ToNative(ref native.deadline);
            this.LatencyBudget.ToNative(ref native.latency_budget);
            this.Liveliness.ToNative(ref native.liveliness);
            this.Reliability.ToNative(ref native.reliability);
            this.DestinationOrder.ToNative(ref native.destination_order);
            this.History.ToNative(ref native.history);
            this.ResourceLimits.ToNative(ref native.resource_limits);
            this.TransportPriority.ToNative(ref native.transport_priority);
            this.Lifespan.ToNative(ref native.lifespan);
            this.Ownership.ToNative(ref native.ownership);
            this.Representation.ToNative(ref native.representation);
        } catch {
            DDS_TopicQos.finalize(ref native);
            throw;
        }
    }

}

}
