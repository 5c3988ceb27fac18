namespace Renlarex.Dds.Subscription
{
using System;

using System.Collections.Immutable;

using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using static Renlarex.Utility.Nullable;

/// <summary>
/// <para>Qos policies supported by a <see cref="DataReader"/>.</para>
/// 
/// <para>A <see cref="DataReader"/> can be configured to have multiple QoS </para>
///  policies which control its behavior.
/// 
/// <para>The following QosPolicies are available for a <see cref="DataReader"/>.</para>
///
/// <ul>
///   <li><see cref="Durability"/></li>
///   <li><see cref="Deadline"/></li>
///   <li><see cref="LatencyBudget"/></li>
///   <li><see cref="Liveliness"/></li>
///   <li><see cref="Reliability"/></li>
///   <li><see cref="DestinationOrder"/></li>
///   <li><see cref="History"/></li>
///   <li><see cref="ResourceLimits"/></li>
///   <li><see cref="UserData"/></li>
///   <li><see cref="Ownership"/></li>
///   <li><see cref="TimeBasedFilter"/></li>
///   <li><see cref="ReaderDataLifecycle"/></li>
///   <li><see cref="Representation"/></li>
///   <li><see cref="TypeConsistency"/></li>
///   <li><see cref="DataTags"/></li>
///   <li><see cref="ReaderResourceLimits"/></li>
///   <li><see cref="Protocol"/></li>
///   <li><see cref="TransportSelection"/></li>
///   <li><see cref="Unicast"/></li>
///   <li><see cref="Multicast"/></li>
///   <li><see cref="Property"/></li>
///   <li><see cref="Service"/></li>
///   <li><see cref="Availability"/></li>
///   <li><see cref="SubscriptionName"/></li>
///   <li><see cref="TransportPriority"/></li>
///   <li><see cref="TypeSupport"/></li>
/// </ul>
/// </summary>
public sealed class DataReaderQos : IEquatable<DataReaderQos>
{
    /// <summary>
    /// Default <see cref="DataReaderQos"/> state.
    /// 
    /// <para>You can use this method to create a <see cref="DataReaderQos"/>
    /// instance set with the default <see cref="DataReaderQos"/> settings.</para>
    /// 
    /// <para>You can then selectively change some qos settings by calling one
    /// of the With methods one or more times.</para>
    /// 
    /// <param name="durability">Durability policy. Default: <see
    /// cref="Durability"/>.<see cref="Durability.Volatile"/>.</param>
    /// <param name="deadline">Deadline policy. Default: <see
    /// cref="Deadline"/>.<see cref="Deadline.Default"/>.</param>
    /// <param name="latencyBudget">Latency budget policy. Default: <see
    /// cref="LatencyBudget"/>.<see cref="LatencyBudget.Default"/>.</param>
    /// <param name="liveliness">Liveliness policy. Default: <see
    /// cref="Liveliness"/>.<see cref="Liveliness.Default"/>.</param>
    /// <param name="reliability">Reliability policy.  Default: <see
    /// cref="Reliability"/>.<see cref="Reliability.BestEffort"/>.</param>
    /// <param name="destinationOrder">Destination order policy. Default: <see
    /// cref="DestinationOrder"/>.<see
    /// cref="DestinationOrder.ByReceptionTimestamp"/>.</param>
    /// <param name="history">History policy. Default: <see
    /// cref="History"/>.<see cref="History.KeepLast(int)"/> with depth set to
    /// 1.</param>
    /// <param name="resourceLimits">Resource limits policy. Default: <see
    /// cref="ResourceLimits"/>.<see cref="ResourceLimits.Default"/>.</param>
    /// <param name="userData">User data. Default: empty.</param>
    /// <param name="ownership">Ownership policy. Default: <see
    /// cref="Ownership"/>.<see cref="Ownership.Shared"/>.</param>
    /// <param name="timeBasedFilter">Time based filter. Default: <see
    /// cref="TimeBasedFilter"/>.<see
    /// cref="TimeBasedFilter.ZeroSeparationTime"/>.</param>
    /// <param name="readerDataLifecycle">Reader data lifecycle. Default: <see
    /// cref="ReaderDataLifecycle"/>.<see
    /// cref="ReaderDataLifecycle.Default"/>.</param>
    /// <param name="representation">Data representation. Default: <see
    /// cref="Representation"/>.<see cref="DataRepresentation.Default"/>.</param>
    /// <param name="typeConsistency">Type consistency. Default: <see
    /// cref="TypeConsistency"/>.<see
    /// cref="TypeConsistencyEnforcement.Default"/>.</param>
    /// <param name="dataTags">Data tags policy. Default: <see
    /// cref="DataTags"/>.<see cref="DataTags.Default"/> (empty).</param>
    /// <param name="readerResourceLimits">Data reader resource limits policy.
    /// Default: <see cref="ReaderResourceLimits"/>.<see
    /// cref="DataReaderResourceLimits.Default"/>.</param>
    /// <param name="protocol">Data reader protocol. Default: <see
    /// cref="Protocol"/>.<see cref="DataReaderProtocol.Default"/>.</param>
    /// <param name="transportSelection">Transport selection. Default: <see
    /// cref="TransportSelection"/>.<see cref="TransportSelection.Default"/>.</param>
    /// <param name="unicast">Transport unicast settings. Default: <see
    /// cref="Unicast"/>.<see cref="TransportUnicast.Default"/> (empty).</param>
    /// <param name="multicast">Transport multicast settings. Default: <see
    /// cref="Multicast"/>.<see cref="TransportMulticast.Default"/>.</param>
    /// <param name="property">Properties. Default: <see
    /// cref="Property"/>.<see cref="Property.Default"/> (empty).</param>
    /// <param name="service">Writer service. Default: <see
    /// cref="Service"/>.<see cref="Service.Default"/>.</param>
    /// <param name="availability">Availability policy. Default: <see
    /// cref="Availability"/>.<see cref="Availability.Default"/>.</param>
    /// <param name="subscriptionName">Subscription name.
    /// Default: <see cref="SubscriptionName"/> is not set. </param>
    /// <param name="transportPriority">Transport priority.
    /// Default: <see cref="TransportPriority"/>.<see
    /// cref="TransportPriority.Default"/>.</param>
    /// <param name="typeSupport">Type support. Default: <see
    /// cref="TypeSupport"/>.<see cref="TypeSupport.Default"/>.</param>
    /// </summary>
    public static DataReaderQos Default { get; } = new DataReaderQos();

    /// <summary>
    /// Constructs a new <see cref="DataReaderQos"/> instance with default
    /// values.
    /// </summary>
    private DataReaderQos()
    {
        // The native side supplies the defaults. Default therefore reflects whatever the native
        // initializer sets, not values written in this file.
        DDS_DataReaderQos native = default;
        // The struct must be initialized before its fields are read, because FromNative copies
        // every one of the 26 policies out of it.
        DDS_DataReaderQos.initialize(out native);
        try
        {
            // FromNative runs inside the try block so that the native struct is still released if
            // any policy constructor throws part way through.
            this.FromNative(ref native);
        }
        finally
        {
            // The native struct owns native resources, so it is finalized here. The managed object
            // keeps only what FromNative built from it.
            DDS_DataReaderQos.finalize(ref native);
        }
    }

    /// <summary>
    /// Getter for DataReaderQos.DurabilityQos.
    /// </summary>
    public Durability Durability { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDurability(
        Durability policy)
    {
        // The clone shares all policy objects with this instance. Only the one property set next
        // is replaced, so the original instance never changes.
        DataReaderQos result = this.ShallowClone();
        // The value passes through NotNull before it is stored. Equals, GetHashCode and ToNative
        // dereference every property without checking for null.
        result.Durability = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDurability(
        System.Action<DurabilityBuilder> build)
    {
        // The builder result goes through the policy overload above, so the same clone-and-replace
        // path and null rule apply.
        return this.WithDurability(Durability.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.DeadlineQos.
    /// </summary>
    public Deadline Deadline { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDeadline(
        Deadline policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Deadline = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDeadline(
        System.Action<DeadlineBuilder> build)
    {
        return this.WithDeadline(Deadline.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.LatencyBudgetQos.
    /// </summary>
    public LatencyBudget LatencyBudget { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithLatencyBudget(
        LatencyBudget policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.LatencyBudget = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithLatencyBudget(
        System.Action<LatencyBudgetBuilder> build)
    {
        return this.WithLatencyBudget(LatencyBudget.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.LivelinessQos.
    /// </summary>
    public Liveliness Liveliness { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithLiveliness(
        Liveliness policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Liveliness = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithLiveliness(
        System.Action<LivelinessBuilder> build)
    {
        return this.WithLiveliness(Liveliness.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ReliabilityQos.
    /// </summary>
    public Reliability Reliability { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReliability(
        Reliability policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Reliability = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReliability(
        System.Action<ReliabilityBuilder> build)
    {
        return this.WithReliability(Reliability.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.DestinationOrderQos.
    /// </summary>
    public DestinationOrder DestinationOrder { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDestinationOrder(
        DestinationOrder policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.DestinationOrder = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDestinationOrder(
        System.Action<DestinationOrderBuilder> build)
    {
        return this.WithDestinationOrder(DestinationOrder.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.HistoryQos.
    /// </summary>
    public History History { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithHistory(
        History policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.History = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithHistory(
        System.Action<HistoryBuilder> build)
    {
        return this.WithHistory(History.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ResourceLimitsQos.
    /// </summary>
    public ResourceLimits ResourceLimits { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithResourceLimits(
        ResourceLimits policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.ResourceLimits = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithResourceLimits(
        System.Action<ResourceLimitsBuilder> build)
    {
        return this.WithResourceLimits(ResourceLimits.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.UserDataQos.
    /// </summary>
    public UserData UserData { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithUserData(
        UserData policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.UserData = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithUserData(
        System.Action<ImmutableList<byte>.Builder> build)
    {
        // The builder here is an immutable-list builder of bytes, not a policy-specific builder
        // type.
        return this.WithUserData(UserData.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.OwnershipQos.
    /// </summary>
    public Ownership Ownership { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithOwnership(
        Ownership policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Ownership = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithOwnership(
        System.Action<OwnershipBuilder> build)
    {
        return this.WithOwnership(Ownership.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.TimeBasedFilterQos.
    /// </summary>
    public TimeBasedFilter TimeBasedFilter { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTimeBasedFilter(
        TimeBasedFilter policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.TimeBasedFilter = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTimeBasedFilter(
        System.Action<TimeBasedFilterBuilder> build)
    {
        return this.WithTimeBasedFilter(TimeBasedFilter.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ReaderDataLifecycleQos.
    /// </summary>
    public ReaderDataLifecycle ReaderDataLifecycle { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReaderDataLifecycle(
        ReaderDataLifecycle policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.ReaderDataLifecycle = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReaderDataLifecycle(
        System.Action<ReaderDataLifecycleBuilder> build)
    {
        return this.WithReaderDataLifecycle(ReaderDataLifecycle.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.RepresentationQos.
    /// </summary>
    public DataRepresentation Representation { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithRepresentation(
        DataRepresentation policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Representation = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithRepresentation(
        System.Action<DataRepresentationBuilder> build)
    {
        return this.WithRepresentation(Representation.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.TypeConsistencyQos.
    /// </summary>
    public TypeConsistencyEnforcement TypeConsistency { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTypeConsistency(
        TypeConsistencyEnforcement policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.TypeConsistency = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTypeConsistency(
        System.Action<TypeConsistencyEnforcementBuilder> build)
    {
        return this.WithTypeConsistency(TypeConsistency.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.DataTagsQos.
    /// </summary>
    public DataTags DataTags { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDataTags(
        DataTags policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.DataTags = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithDataTags(
        System.Action<ImmutableDictionary<string, string>.Builder> build)
    {
        // The builder here is a dictionary builder of string keys and values, not a
        // policy-specific builder type.
        return this.WithDataTags(DataTags.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ReaderResourceLimitsQos.
    /// </summary>
    public DataReaderResourceLimits ReaderResourceLimits { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReaderResourceLimits(
        DataReaderResourceLimits policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.ReaderResourceLimits = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithReaderResourceLimits(
        System.Action<DataReaderResourceLimitsBuilder> build)
    {
        return this.WithReaderResourceLimits(ReaderResourceLimits.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ProtocolQos.
    /// </summary>
    public DataReaderProtocol Protocol { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithProtocol(
        DataReaderProtocol policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Protocol = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithProtocol(
        System.Action<DataReaderProtocolBuilder> build)
    {
        return this.WithProtocol(Protocol.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.TransportSelectionQos.
    /// </summary>
    public TransportSelection TransportSelection { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTransportSelection(
        TransportSelection policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.TransportSelection = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTransportSelection(
        System.Action<TransportSelectionBuilder> build)
    {
        return this.WithTransportSelection(TransportSelection.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.UnicastQos.
    /// </summary>
    public TransportUnicast Unicast { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithUnicast(
        TransportUnicast policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Unicast = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithUnicast(
        System.Action<ImmutableList<TransportUnicastSettings>.Builder> build)
    {
        // The builder here is a list builder of unicast settings, not a policy-specific builder
        // type.
        return this.WithUnicast(Unicast.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.MulticastQos.
    /// </summary>
    public TransportMulticast Multicast { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithMulticast(
        TransportMulticast policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Multicast = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithMulticast(
        System.Action<TransportMulticastBuilder> build)
    {
        return this.WithMulticast(Multicast.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.PropertyQos.
    /// </summary>
    public Property Property { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithProperty(
        Property policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Property = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithProperty(
        System.Action<ImmutableDictionary<string, Property.Entry>.Builder> build)
    {
        // The builder here is a dictionary builder keyed by string with Property.Entry values.
        return this.WithProperty(Property.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.ServiceQos.
    /// </summary>
    public Service Service { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithService(
        Service policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Service = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithService(
        System.Action<ServiceBuilder> build)
    {
        return this.WithService(Service.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.AvailabilityQos.
    /// </summary>
    public Availability Availability { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithAvailability(
        Availability policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.Availability = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithAvailability(
        System.Action<AvailabilityBuilder> build)
    {
        return this.WithAvailability(Availability.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.SubscriberNameQos.
    /// </summary>
    public EntityName SubscriptionName { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithSubscriptionName(
        EntityName policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.SubscriptionName = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithSubscriptionName(
        System.Action<EntityNameBuilder> build)
    {
        // The subscription name is typed as EntityName, so its builder is EntityNameBuilder.
        return this.WithSubscriptionName(SubscriptionName.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.TransportPriorityQos.
    /// </summary>
    public TransportPriority TransportPriority { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTransportPriority(
        TransportPriority policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.TransportPriority = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTransportPriority(
        System.Action<TransportPriorityBuilder> build)
    {
        return this.WithTransportPriority(TransportPriority.With(build));
    }

    /// <summary>
    /// Getter for DataReaderQos.TypeSupportQos.
    /// </summary>
    public TypeSupport TypeSupport { get; private set; }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTypeSupport(
        TypeSupport policy)
    {
        DataReaderQos result = this.ShallowClone();
        result.TypeSupport = NotNull(policy);
        return result;
    }

    /// <summary>
    /// Returns a copy of this instance with the given policy.
    /// </summary>
    public DataReaderQos WithTypeSupport(
        System.Action<TypeSupportBuilder> build)
    {
        return this.WithTypeSupport(TypeSupport.With(build));
    }

    /// <summary>
    /// Constructs a new <see cref="DataReaderQos"/> instance with the same
    /// values as in the given native struct.
    ///
    /// <see cref="FromNative"/> and <see cref="ToNative"/> are meant for use by
    /// internal code. User code (which includes test code) should use the
    /// factory methods and With-methods instead. This allows the internal code
    /// to change without breaking user code.
    /// </summary>
    internal DataReaderQos(
        ref DDS_DataReaderQos native)
    {
        // This constructor only reads from the caller's struct. Finalizing it remains the caller's
        // job, as FromTopicQos shows.
        this.FromNative(ref native);
    }

    /// <summary>
    /// Construct a <see cref="DataReaderQos"/> qos from a <see
    /// cref="Topics.TopicQos"/> qos.
    /// </summary>
    public static DataReaderQos FromTopicQos(Topics.TopicQos topicQos)
    {
        // The topic QoS is converted to its own native struct first. That struct also owns native
        // resources and is released in the finally block below.
        NotNull(topicQos).ToNative(out DDS_TopicQos nativeTopicQos);
        DDS_DataReaderQos native = default;
        // The struct is initialized to reader defaults first. The topic copy then overwrites only
        // the policies the two QoS kinds share, so reader-only policies keep their defaults.
        DDS_DataReaderQos.initialize(out native);
        try
        {
            DDS_DataReaderQos.copy_from_topic_qosI(ref native, nativeTopicQos);
            // The managed instance is built from the native struct before the finally block runs,
            // because the return value is evaluated before native memory is released.
            return new DataReaderQos(ref native);
        }
        finally
        {
            // Both native structs are released after the result is built, and also when the copy
            // or the construction throws.
            DDS_DataReaderQos.finalize(ref native);
            DDS_TopicQos.finalize(ref nativeTopicQos);
        }
    }

    /// <summary>
    /// Member-wise copy of the given native qos structure to this instance.
    /// </summary>
    private void FromNative(
        ref DDS_DataReaderQos native)
    {
        // This method assigns all 26 properties. Adding a policy requires matching changes here,
        // in ToNative, in GetHashCode and in Equals, or the new policy would be lost in conversion
        // or ignored in comparisons.
        this.Durability = new Durability(
            ref native.durability);
        this.Deadline = new Deadline(
            ref native.deadline);
        this.LatencyBudget = new LatencyBudget(
            ref native.latency_budget);
        this.Liveliness = new Liveliness(
            ref native.liveliness);
        this.Reliability = new Reliability(
            ref native.reliability);
        this.DestinationOrder = new DestinationOrder(
            ref native.destination_order);
        this.History = new History(
            ref native.history);
        this.ResourceLimits = new ResourceLimits(
            ref native.resource_limits);
        this.UserData = new UserData(
            ref native.user_data);
        this.Ownership = new Ownership(
            ref native.ownership);
        this.TimeBasedFilter = new TimeBasedFilter(
            ref native.time_based_filter);
        this.ReaderDataLifecycle = new ReaderDataLifecycle(
            ref native.reader_data_lifecycle);
        this.Representation = new DataRepresentation(
            ref native.representation);
        this.TypeConsistency = new TypeConsistencyEnforcement(
            ref native.type_consistency);
        // DataTags is built through a static FromNative factory rather than a constructor. The
        // same is true of Property further down.
        this.DataTags = DataTags.FromNative(
            ref native.data_tags);
        this.ReaderResourceLimits = new DataReaderResourceLimits(
            ref native.reader_resource_limits);
        this.Protocol = new DataReaderProtocol(
            ref native.protocol);
        this.TransportSelection = new TransportSelection(
            ref native.transport_selection);
        this.Unicast = new TransportUnicast(
            ref native.unicast);
        this.Multicast = new TransportMulticast(
            ref native.multicast);
        this.Property = Property.FromNative(
            ref native.property);
        this.Service = new Service(
            ref native.service);
        this.Availability = new Availability(
            ref native.availability);
        this.SubscriptionName = new EntityName(
            ref native.subscription_name);
        this.TransportPriority = new TransportPriority(
            ref native.transport_priority);
        this.TypeSupport = new TypeSupport(
            ref native.type_support);

    }

    /// <summary>
    /// Member-wise copy of this instance to the given native qos structure.
    /// </summary>
    internal void ToNative(
        ref DDS_DataReaderQos native)
    {
        // This method writes into fields of a struct the caller owns. The caller must release that
        // struct afterwards, as ToStringImpl does in its finally block.
        this.Durability.ToNative(
            ref native.durability);
        this.Deadline.ToNative(
            ref native.deadline);
        this.LatencyBudget.ToNative(
            ref native.latency_budget);
        this.Liveliness.ToNative(
            ref native.liveliness);
        this.Reliability.ToNative(
            ref native.reliability);
        this.DestinationOrder.ToNative(
            ref native.destination_order);
        this.History.ToNative(
            ref native.history);
        this.ResourceLimits.ToNative(
            ref native.resource_limits);
        this.UserData.ToNative(
            ref native.user_data);
        this.Ownership.ToNative(
            ref native.ownership);
        this.TimeBasedFilter.ToNative(
            ref native.time_based_filter);
        this.ReaderDataLifecycle.ToNative(
            ref native.reader_data_lifecycle);
        this.Representation.ToNative(
            ref native.representation);
        this.TypeConsistency.ToNative(
            ref native.type_consistency);
        this.DataTags.ToNative(
            ref native.data_tags);
        this.ReaderResourceLimits.ToNative(
            ref native.reader_resource_limits);
        this.Protocol.ToNative(
            ref native.protocol);
        this.TransportSelection.ToNative(
            ref native.transport_selection);
        this.Unicast.ToNative(
            ref native.unicast);
        this.Multicast.ToNative(
            ref native.multicast);
        this.Property.ToNative(
            ref native.property);
        this.Service.ToNative(
            ref native.service);
        this.Availability.ToNative(
            ref native.availability);
        this.SubscriptionName.ToNative(
            ref native.subscription_name);
        this.TransportPriority.ToNative(
            ref native.transport_priority);
        this.TypeSupport.ToNative(
            ref native.type_support);

    }

    /// <summary>
    /// Computes the hash code for this value.
    /// </summary>
    public override int GetHashCode()
    {
        // The hash combines exactly the policies that Equals compares, so instances that compare
        // equal also hash equally. System.HashCode is seeded per process, so these values must not
        // be stored or compared across runs.
        var hash = new System.HashCode();
        hash.Add(this.Durability);
        hash.Add(this.Deadline);
        hash.Add(this.LatencyBudget);
        hash.Add(this.Liveliness);
        hash.Add(this.Reliability);
        hash.Add(this.DestinationOrder);
        hash.Add(this.History);
        hash.Add(this.ResourceLimits);
        hash.Add(this.UserData);
        hash.Add(this.Ownership);
        hash.Add(this.TimeBasedFilter);
        hash.Add(this.ReaderDataLifecycle);
        hash.Add(this.Representation);
        hash.Add(this.TypeConsistency);
        hash.Add(this.DataTags);
        hash.Add(this.ReaderResourceLimits);
        hash.Add(this.Protocol);
        hash.Add(this.TransportSelection);
        hash.Add(this.Unicast);
        hash.Add(this.Multicast);
        hash.Add(this.Property);
        hash.Add(this.Service);
        hash.Add(this.Availability);
        hash.Add(this.SubscriptionName);
        hash.Add(this.TransportPriority);
        hash.Add(this.TypeSupport);
        // The combined value depends on the order in which policies are added. Keep this order
        // fixed so that one instance hashes the same throughout a run.
        return hash.ToHashCode();
    }

    /// <summary>
    /// Checks for equality with the given object.
    /// </summary>
    public override bool Equals(object other)
    {
        // The "as" cast yields null for an object of any other type, and the typed overload then
        // returns false.
        return this.Equals(other as DataReaderQos);
    }

    /// <summary>
    /// Checks for equality with the given <see cref="DataReaderQos"/> value.
    /// </summary>
    public bool Equals(DataReaderQos other)
    {
        // A null argument is never equal to an instance.
        if (other == null)
        {
            return false;
        }
        // Comparing an instance with itself skips all 26 policy comparisons. A clone made by a
        // With method is a different reference, so it falls through to the member-wise check.
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // The comparison calls Equals on each policy without a null check, so every property must
        // be non-null. The chain stops at the first policy that differs.
        return this.Durability.Equals(other.Durability) &&
            this.Deadline.Equals(other.Deadline) &&
            this.LatencyBudget.Equals(other.LatencyBudget) &&
            this.Liveliness.Equals(other.Liveliness) &&
            this.Reliability.Equals(other.Reliability) &&
            this.DestinationOrder.Equals(other.DestinationOrder) &&
            this.History.Equals(other.History) &&
            this.ResourceLimits.Equals(other.ResourceLimits) &&
            this.UserData.Equals(other.UserData) &&
            this.Ownership.Equals(other.Ownership) &&
            this.TimeBasedFilter.Equals(other.TimeBasedFilter) &&
            this.ReaderDataLifecycle.Equals(other.ReaderDataLifecycle) &&
            this.Representation.Equals(other.Representation) &&
            this.TypeConsistency.Equals(other.TypeConsistency) &&
            this.DataTags.Equals(other.DataTags) &&
            this.ReaderResourceLimits.Equals(other.ReaderResourceLimits) &&
            this.Protocol.Equals(other.Protocol) &&
            this.TransportSelection.Equals(other.TransportSelection) &&
            this.Unicast.Equals(other.Unicast) &&
            this.Multicast.Equals(other.Multicast) &&
            this.Property.Equals(other.Property) &&
            this.Service.Equals(other.Service) &&
            this.Availability.Equals(other.Availability) &&
            this.SubscriptionName.Equals(other.SubscriptionName) &&
            this.TransportPriority.Equals(other.TransportPriority) &&
            this.TypeSupport.Equals(other.TypeSupport);
    }


    /// <summary>
    /// Print all or the delta of the current and the given base qos settings.
    /// </summary>
    private string ToStringImpl(
        [AllowNull] DataReaderQos baseQos,
        [AllowNull] QosPrintFormat format,
        bool printAll)
    {
        // Both native structs are declared before the try block so the finally block can reach
        // them on every path, including when a print call throws.
        DDS_DataReaderQos native = default;
        DDS_DataReaderQos baseNative = default;
        DDS_DataReaderQos.initialize(out native);
        DDS_DataReaderQos.initialize(out baseNative);
        try
        {
            // The required text length is unknown until the native printer runs, so printing takes
            // two passes. The first pass gets a null buffer and writes the needed length into this
            // local through the Ref wrapper. The second pass fills a buffer of exactly that
            // length.
            var length = 0;
            var len = new Ref<int>(ref length);

            this.ToNative(ref native);
            // A null format is replaced by a freshly built QosPrintFormat, so both print calls
            // always receive a format.
            var printFormat = format ?? (format = new QosPrintFormat());
            printFormat.ToNative(out var nativePrintFormat);
            // In print-all mode the sentinel takes the place of a base QoS, so no comparison is
            // made and every policy is printed.
            if (printAll)
            {
                // This is the length-only pass. IntPtr.Zero stands in for the output buffer, so
                // only the length that len points to is written.
                ReturnCode.CheckResult(DDS_DataReaderQosExt.to_string_w_params(
                        native,
                        System.IntPtr.Zero, // DDS_DataReaderQos
                        len.Pointer,
                        DDS_DataReaderQos.get_print_all_sentinelI(),
                        nativePrintFormat));
            }
            else
            {
                (baseQos ?? (baseQos = new DataReaderQos())).ToNative(ref baseNative);
                // This is the length-only pass for the delta format. Its arguments must match the
                // second call in every respect except the buffer, or the measured length would not
                // fit the text actually written.
                ReturnCode.CheckResult(DDS_DataReaderQos.to_string_w_params(
                        native,
                        System.IntPtr.Zero, // DDS_DataReaderQos
                        len.Pointer,
                        baseNative,
                        nativePrintFormat));
            }
            // The buffer is sized from the length measured by the first pass. The "using var"
            // declaration disposes it only when the method leaves, which is after its contents are
            // copied out on the return line.
            using var buffer = new CString(length);
            if (printAll)
            {
                // This is the second print-all pass, which now has a real buffer. It passes the
                // same sentinel and format as the measuring call, so it writes the text that was
                // measured.
                ReturnCode.CheckResult(DDS_DataReaderQosExt.to_string_w_params(
                        native,
                        (System.IntPtr)buffer,
                        len.Pointer,
                        DDS_DataReaderQos.get_print_all_sentinelI(),
                        nativePrintFormat));
            }
            else
            {
                // This is the second delta pass. It reuses baseNative, which is already filled, so
                // both passes compare against the same base.
                ReturnCode.CheckResult(DDS_DataReaderQos.to_string_w_params(
                        native,
                        (System.IntPtr)buffer,
                        len.Pointer,
                        baseNative,
                        nativePrintFormat));
            }
            // The text must be read here, before the finally block runs and before the buffer is
            // disposed.
            return buffer.ToString();
        }
        finally
        {
            // Both native structs are released here whether the method returns or throws. This
            // holds whichever branch ran.
            DDS_DataReaderQos.finalize(ref native);
            DDS_DataReaderQos.finalize(ref baseNative);
        }
    }

    /// <summary>
    /// Print the <see cref="DataReaderQos"/> using the
    /// <see cref="DDS_DataReaderQos_to_string"/> ANSI-C string representation.
    /// </summary>
    public override string ToString()
    {
        // With no base and no format, the output is compared against a freshly built default
        // instance. Only policies that differ from the native defaults are printed.
        return this.ToStringImpl(null, null, false);
    }

    /// <summary>
    /// Print the <see cref="DataReaderQos"/> using the
    /// <see cref="DDS_DataReaderQos_to_string_w_params"/> ANSI-C string representation.
    /// </summary>
    /// <param name="format">Print format.</param>
    public string ToString(
        QosPrintFormat format)
    {
        // Only the format is chosen here. The base is still a default instance, so the output is a
        // delta from defaults.
        return this.ToStringImpl(null, format, false);
    }

    /// <summary>
    /// Print the <see cref="DataReaderQos"/> using the
    /// <see cref="DDS_DataReaderQos_to_string_w_params"/> ANSI-C string representation.
    /// </summary>
    /// <param name="baseQos">Base <see cref="DataReaderQos"/> used to print only
    /// non-default values.</param>
    /// <param name="format">Print format.</param>
    public string ToString(
        DataReaderQos baseQos,
        QosPrintFormat format = null)
    {
        // A null baseQos falls back to a default instance, so passing null gives the same output
        // as ToString(format).
        return this.ToStringImpl(
            baseQos,
            format,
            false);
    }

    /// <summary>
    /// Print the value using the <see cref="DDS_DataReaderQos_to_string_w_params"/>
    /// ANSI-C string representation.
    /// </summary>
    /// <param name="baseQos">When passing <see cref="QosPrintAll.Value"/>, skips the
    /// comparison to its base QoS and print minimum information.</param>
    /// <param name="format">Print format.</param>
    public string ToString(
        QosPrintAll baseQos,
        QosPrintFormat format = null)
    {
        // The value of baseQos is never read. Choosing this overload by the QosPrintAll type is
        // what switches on print-all mode.
        return this.ToStringImpl(
            null,
            format,
            true);
    }

    /// <summary>
    /// This method makes a shallow copy of the instance. This is okay for
    /// DataReaderQoss since all our exposed properties use the immutable collections
    /// pattern.
    /// </summary>
    private DataReaderQos ShallowClone()
    {
        // MemberwiseClone copies references, so the clone and the original point to the same
        // policy objects. The property setters are private, so only the With methods and
        // FromNative assign them, and a With method replaces the reference rather than changing
        // the shared object.
        return (DataReaderQos)this.MemberwiseClone();
    }
}
}
