using System;
using System.Collections.Immutable;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using static Renlarex.Utility.Nullable;

namespace Renlarex.Dds.Publication
{
    /// <summary>Qos policies supported by a DataWriter.</summary>
    public sealed class DataWriterQos : IEquatable<DataWriterQos>
    {
        /// <summary>Qos profile for a DataWriter.</summary>
        /// <remarks>
        /// This <c>DataWriterQos</c> instance already has the Qos profile policies defined on it at
        /// creation, making them available to callers without them having to actually make a "get" call into the
        /// middleware.
        /// </remarks>
        /// <returns>A default <c>DataWriterQos</c> instance.</returns>
        public static DataWriterQos Default { get; } = new DataWriterQos();

        /// <summary>Durability policy.</summary>
        /// <value>An instance of <c>Durability</c>.</value>
        public Durability Durability { get; private set; }

        /// <summary>Durability service policy.</summary>
        /// <value>An instance of <c>DurabilityService</c>.</value>
        public DurabilityService DurabilityService { get; private set; }

        /// <summary>Deadline policy.</summary>
        /// <value>An instance of <c>Deadline</c>.</value>
        public Deadline Deadline { get; private set; }

        /// <summary>Latency budget policy.</summary>
        /// <value>An instance of <c>LatencyBudget</c>.</value>
        public LatencyBudget LatencyBudget { get; private set; }

        /// <summary>Liveliness policy.</summary>
        /// <value>An instance of <c>Liveliness</c>.</value>
        public Liveliness Liveliness { get; private set; }

        /// <summary>Reliability policy.</summary>
        /// <value>An instance of <c>Reliability</c>.</value>
        public Reliability Reliability { get; private set; }

        /// <summary>Destination order policy.</summary>
        /// <value>An instance of <c>DestinationOrder</c>.</value>
        public DestinationOrder DestinationOrder { get; private set; }

        /// <summary>History policy.</summary>
        /// <value>An instance of <c>History</c>.</value>
        public History History { get; private set; }

        /// <summary>Resource limits policy.</summary>
        /// <value>An instance of <c>ResourceLimits</c>.</value>
        public ResourceLimits ResourceLimits { get; private set; }

        /// <summary>Transport priority policy.</summary>
        /// <value>An instance of <c>TransportPriority</c>.</value>
        public TransportPriority TransportPriority { get; private set; }

        /// <summary>Lifespan policy.</summary>
        /// <value>An instance of <c>Lifespan</c>.</value>
        public Lifespan Lifespan { get; private set; }

        /// <summary>User data policy.</summary>
        /// <value>An instance of <c>UserData</c>.</value>
        public UserData UserData { get; private set; }

        /// <summary>Ownership policy.</summary>
        /// <value>An instance of <c>Ownership</c>.</value>
        public Ownership Ownership { get; private set; }

        /// <summary>Ownership strength policy.</summary>
        /// <value>An instance of <c>OwnershipStrength</c>.</value>
        public OwnershipStrength OwnershipStrength { get; private set; }

        /// <summary>Writer data lifecycle policy.</summary>
        /// <value>An instance of <c>WriterDataLifecycle</c>.</value>
        public WriterDataLifecycle WriterDataLifecycle { get; private set; }

        /// <summary>Data representation policy.</summary>
        /// <value>An instance of <c>DataRepresentation</c>.</value>
        public DataRepresentation Representation { get; private set; }

        /// <summary>Data tags policy.</summary>
        /// <value>An instance of <c>DataTags</c>.</value>
        public DataTags DataTags { get; private set; }

        /// <summary>Writer resource limits policy.</summary>
        /// <value>An instance of <c>DataWriterResourceLimits</c>.</value>
        public DataWriterResourceLimits WriterResourceLimits { get; private set; }

        /// <summary>Protocol policy.</summary>
        /// <value>An instance of <c>DataWriterProtocol</c>.</value>
        public DataWriterProtocol Protocol { get; private set; }

        /// <summary>Specifies the use of network interfaces for sending data.</summary>
        /// <value>An instance of <c>TransportSelection</c>.</value>
        public TransportSelection TransportSelection { get; private set; }

        /// <summary>Unicast transport settings.</summary>
        /// <value>An instance of <c>TransportUnicast</c>.</value>
        public TransportUnicast Unicast { get; private set; }

        /// <summary>Synchronization with application thread.</summary>
        /// <value>An instance of <c>PublishMode</c>.</value>
        public PublishMode PublishMode { get; private set; }

        /// <summary>Settings for built-in properties.</summary>
        /// <value>An instance of <c>Property</c>.</value>
        public Property Property { get; private set; }

        /// <summary>Service policy.</summary>
        /// <value>An instance of <c>Service</c>.</value>
        public Service Service { get; private set; }

        /// <summary>Batching policy.</summary>
        /// <value>An instance of <c>Batch</c>.</value>
        public Batch Batch { get; private set; }

        /// <summary>MultiChannel DataWriter policy.</summary>
        /// <value>An instance of <c>MultiChannel</c>.</value>
        public MultiChannel MultiChannel { get; private set; }

        /// <summary>Availability policy.</summary>
        /// <value>An instance of <c>Availability</c>.</value>
        public Availability Availability { get; private set; }

        /// <summary>Configuration of the publication name.</summary>
        /// <value>An instance of <c>EntityName</c>.</value>
        public EntityName PublicationName { get; private set; }

        /// <summary>Configuration of the queries being processed, matching against this publication.</summary>
        /// <value>An instance of <c>TopicQueryDispatch</c>.</value>
        public TopicQueryDispatch TopicQueryDispatch { get; private set; }

        /// <summary>Generic type support policy.</summary>
        /// <value>An instance of <c>TypeSupport</c>.</value>
        public TypeSupport TypeSupport { get; private set; }

        /// <summary>Create a new default qos instance.</summary>
        private DataWriterQos()
        {
            // A default-initialized native qos supplies the middleware defaults. That is how
            // Default gets its values without the caller querying the middleware.
            DDS_DataWriterQos.initialize(out DDS_DataWriterQos native);
            try
            {
                // FromNative must copy every policy into managed objects, because the native
                // struct is finalized right after this. A policy that kept referring to native
                // memory would point at released data.
                FromNative(ref native);
            }
            finally
            {
                // Runs even if a policy constructor in FromNative throws, so the native defaults
                // are always released.
                DDS_DataWriterQos.finalize(ref native);
            }
        }

        /// <summary>Set <c>Durability</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDurability(Durability policy)
        {
            // The clone is made before the argument is checked. If the policy is null, NotNull
            // throws and the clone is dropped, so this instance is never changed and stays
            // immutable.
            var qos = ShallowClone();
            // Only the fresh clone is modified. Other instances, including Default, keep their own
            // reference to the previous policy.
            qos.Durability = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Durability</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDurability(Action<DurabilityBuilder> build) =>
            WithDurability(Durability.With(build));

        /// <summary>Set <c>DurabilityService</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDurabilityService(DurabilityService policy)
        {
            // Copy first, then replace one policy. The remaining twenty-nine are shared with this
            // instance.
            var qos = ShallowClone();
            qos.DurabilityService = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>DurabilityService</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDurabilityService(Action<DurabilityServiceBuilder> build) =>
            WithDurabilityService(DurabilityService.With(build));

        /// <summary>Set <c>Deadline</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDeadline(Deadline policy)
        {
            // Same clone-then-assign pattern. The Deadline builder overload starts from this
            // instance's current Deadline, not from a default.
            var qos = ShallowClone();
            qos.Deadline = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Deadline</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDeadline(Action<DeadlineBuilder> build) => WithDeadline(Deadline.With(build));

        /// <summary>Set <c>LatencyBudget</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLatencyBudget(LatencyBudget policy)
        {
            // Clone-then-assign. A null policy throws before any shared state is touched.
            var qos = ShallowClone();
            qos.LatencyBudget = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>LatencyBudget</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLatencyBudget(Action<LatencyBudgetBuilder> build) =>
            WithLatencyBudget(LatencyBudget.With(build));

        /// <summary>Set <c>Liveliness</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLiveliness(Liveliness policy)
        {
            // Clone-then-assign. This instance keeps its Liveliness policy.
            var qos = ShallowClone();
            qos.Liveliness = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Liveliness</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLiveliness(Action<LivelinessBuilder> build) => WithLiveliness(Liveliness.With(build));

        /// <summary>Set <c>Reliability</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithReliability(Reliability policy)
        {
            // Clone-then-assign. The builder overload passes the current Reliability value to the
            // callback.
            var qos = ShallowClone();
            qos.Reliability = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Reliability</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithReliability(Action<ReliabilityBuilder> build) =>
            WithReliability(Reliability.With(build));

        /// <summary>Set <c>DestinationOrder</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDestinationOrder(DestinationOrder policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.DestinationOrder = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>DestinationOrder</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDestinationOrder(Action<DestinationOrderBuilder> build) =>
            WithDestinationOrder(DestinationOrder.With(build));

        /// <summary>Set <c>History</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithHistory(History policy)
        {
            // Clone-then-assign. Only History differs between the result and this instance.
            var qos = ShallowClone();
            qos.History = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>History</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithHistory(Action<HistoryBuilder> build) => WithHistory(History.With(build));

        /// <summary>Set <c>ResourceLimits</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithResourceLimits(ResourceLimits policy)
        {
            // Clone-then-assign. ResourceLimits is replaced as a whole object, not merged.
            var qos = ShallowClone();
            qos.ResourceLimits = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>ResourceLimits</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithResourceLimits(Action<ResourceLimitsBuilder> build) =>
            WithResourceLimits(ResourceLimits.With(build));

        /// <summary>Set <c>TransportPriority</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTransportPriority(TransportPriority policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.TransportPriority = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>TransportPriority</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTransportPriority(Action<TransportPriorityBuilder> build) =>
            WithTransportPriority(TransportPriority.With(build));

        /// <summary>Set <c>Lifespan</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLifespan(Lifespan policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Lifespan = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Lifespan</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithLifespan(Action<LifespanBuilder> build) => WithLifespan(Lifespan.With(build));

        /// <summary>Set <c>UserData</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithUserData(UserData policy)
        {
            // Clone-then-assign. The builder overload edits a copy of the current user data bytes
            // through an ImmutableList builder.
            var qos = ShallowClone();
            qos.UserData = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>UserData</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithUserData(Action<ImmutableList<byte>.Builder> build) =>
            WithUserData(UserData.With(build));

        /// <summary>Set <c>Ownership</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithOwnership(Ownership policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Ownership = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Ownership</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithOwnership(Action<OwnershipBuilder> build) => WithOwnership(Ownership.With(build));

        /// <summary>Set <c>OwnershipStrength</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithOwnershipStrength(OwnershipStrength policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.OwnershipStrength = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>OwnershipStrength</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithOwnershipStrength(Action<OwnershipStrengthBuilder> build) =>
            WithOwnershipStrength(OwnershipStrength.With(build));

        /// <summary>Set <c>WriterDataLifecycle</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithWriterDataLifecycle(WriterDataLifecycle policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.WriterDataLifecycle = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>WriterDataLifecycle</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithWriterDataLifecycle(Action<WriterDataLifecycleBuilder> build) =>
            WithWriterDataLifecycle(WriterDataLifecycle.With(build));

        /// <summary>Set <c>Representation</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithRepresentation(DataRepresentation policy)
        {
            // Clone-then-assign. The property is named Representation, but its type is
            // DataRepresentation.
            var qos = ShallowClone();
            qos.Representation = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Representation</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithRepresentation(Action<DataRepresentationBuilder> build) =>
            WithRepresentation(Representation.With(build));

        /// <summary>Set <c>DataTags</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDataTags(DataTags policy)
        {
            // Clone-then-assign. The builder overload works on an ImmutableDictionary builder of
            // the current tags.
            var qos = ShallowClone();
            qos.DataTags = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>DataTags</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithDataTags(Action<ImmutableDictionary<string, string>.Builder> build) =>
            WithDataTags(DataTags.With(build));

        /// <summary>Set <c>WriterResourceLimits</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithWriterResourceLimits(DataWriterResourceLimits policy)
        {
            // Clone-then-assign. The property is named WriterResourceLimits, and its type is
            // DataWriterResourceLimits.
            var qos = ShallowClone();
            qos.WriterResourceLimits = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>WriterResourceLimits</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithWriterResourceLimits(Action<DataWriterResourceLimitsBuilder> build) =>
            WithWriterResourceLimits(WriterResourceLimits.With(build));

        /// <summary>Set <c>Protocol</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithProtocol(DataWriterProtocol policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Protocol = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Protocol</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithProtocol(Action<DataWriterProtocolBuilder> build) =>
            WithProtocol(Protocol.With(build));

        /// <summary>Set <c>TransportSelection</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTransportSelection(TransportSelection policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.TransportSelection = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>TransportSelection</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTransportSelection(Action<TransportSelectionBuilder> build) =>
            WithTransportSelection(TransportSelection.With(build));

        /// <summary>Set <c>Unicast</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithUnicast(TransportUnicast policy)
        {
            // Clone-then-assign. The builder overload edits the current list of unicast settings.
            var qos = ShallowClone();
            qos.Unicast = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Unicast</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithUnicast(Action<ImmutableList<TransportUnicastSettings>.Builder> build) =>
            WithUnicast(Unicast.With(build));

        /// <summary>Set <c>PublishMode</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithPublishMode(PublishMode policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.PublishMode = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>PublishMode</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithPublishMode(Action<PublishModeBuilder> build) =>
            WithPublishMode(PublishMode.With(build));

        /// <summary>Set <c>Property</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithProperty(Property policy)
        {
            // Clone-then-assign. The builder overload works on a dictionary of Property.Entry
            // keyed by name.
            var qos = ShallowClone();
            qos.Property = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Property</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithProperty(Action<ImmutableDictionary<string, Property.Entry>.Builder> build) =>
            WithProperty(Property.With(build));

        /// <summary>Set <c>Service</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithService(Service policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Service = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Service</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithService(Action<ServiceBuilder> build) => WithService(Service.With(build));

        /// <summary>Set <c>Batch</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithBatch(Batch policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Batch = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Batch</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithBatch(Action<BatchBuilder> build) => WithBatch(Batch.With(build));

        /// <summary>Set <c>MultiChannel</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithMultiChannel(MultiChannel policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.MultiChannel = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>MultiChannel</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithMultiChannel(Action<MultiChannelBuilder> build) =>
            WithMultiChannel(MultiChannel.With(build));

        /// <summary>Set <c>Availability</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithAvailability(Availability policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.Availability = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>Availability</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithAvailability(Action<AvailabilityBuilder> build) =>
            WithAvailability(Availability.With(build));

        /// <summary>Set <c>PublicationName</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithPublicationName(EntityName policy)
        {
            // Clone-then-assign. The property is named PublicationName, and its type is
            // EntityName.
            var qos = ShallowClone();
            qos.PublicationName = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>PublicationName</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithPublicationName(Action<EntityNameBuilder> build) =>
            WithPublicationName(PublicationName.With(build));

        /// <summary>Set <c>TopicQueryDispatch</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTopicQueryDispatch(TopicQueryDispatch policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.TopicQueryDispatch = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>TopicQueryDispatch</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTopicQueryDispatch(Action<TopicQueryDispatchBuilder> build) =>
            WithTopicQueryDispatch(TopicQueryDispatch.With(build));

        /// <summary>Set <c>TypeSupport</c> policy.</summary>
        /// <remarks>If parameter is <c>null</c>, this method throws <c>ArgumentNullException</c>.</remarks>
        /// <param name="policy">Qos policy to apply.</param>
        /// <returns>Return a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTypeSupport(TypeSupport policy)
        {
            // Clone-then-assign, with the original left unchanged.
            var qos = ShallowClone();
            qos.TypeSupport = policy.NotNull();
            return qos;
        }

        /// <summary>Set <c>TypeSupport</c> policy.</summary>
        /// <remarks>
        /// <para>This method takes a callback--typically a lambda expression of the form
        /// <c>(builder) => builder;</c>--to configure the policy. The framework initializes the
        /// <c>builder</c> parameter to the current value of the policy. To replace the policy, return
        /// <c>builder.Build()</c>; to leave the policy unchanged, return <c>builder</c>.</para>
        /// <para>If callback is <c>null</c>, this method throws <c>ArgumentNullException</c>.</para>
        /// <para>This method is useful in situations where some of the settings should change but others should
        /// remain the same; it saves you from having to construct a new policy from scratch just to change one
        /// or two settings on an existing policy.</para>
        /// </remarks>
        /// <param name="build">Callback to configure the policy.</param>
        /// <returns>Returns a new instance of <c>DataWriterQos</c>.</returns>
        public DataWriterQos WithTypeSupport(Action<TypeSupportBuilder> build) =>
            WithTypeSupport(TypeSupport.With(build));

        /// <summary>
        /// The caller keeps ownership of the native struct and must finalize it. This constructor
        /// only reads from it.
        /// </summary>
        internal DataWriterQos(ref DDS_DataWriterQos native)
        {
            // Every policy property is assigned here, so an instance built from native data never
            // has a null policy.
            FromNative(ref native);
        }

        /// <summary>Create a qos instance from a topic qos.</summary>
        /// <remarks>
        /// This method copies qos settings from the topic that are common and valid for data writers.
        /// It can be used to create a data writer qos that contains many of the settings used on a topic.
        /// </remarks>
        /// <param name="topicQos">The qos instance from which settings are copied.</param>
        /// <returns>The new data writer qos instance.</returns>
        public static DataWriterQos FromTopicQos(TopicQos topicQos)
        {
            // NotNull rejects a null topic qos before any native struct exists, so the null case
            // allocates nothing. ToNative hands back a native topic qos that this method then owns
            // and must finalize.
            NotNull(topicQos).ToNative(out DDS_TopicQos nativeTopicQos);
            // Starts from middleware defaults so that writer-only policies the topic does not
            // carry keep their default values after the copy.
            DDS_DataWriterQos.initialize(out DDS_DataWriterQos nativeThis);

            try
            {
                // Only the settings the topic and the writer have in common are copied onto the
                // defaults. Everything else in nativeThis is left as initialized.
                DDS_DataWriterQos.copy_from_topic_qosI(ref nativeThis, nativeTopicQos);

                // The internal constructor copies the native values into managed policies, so the
                // returned object stays valid after the finally releases both native structs.
                return new DataWriterQos(ref nativeThis);
            }
            finally
            {
                // Both native structs are released on success and on failure. The returned
                // instance holds only managed copies.
                DDS_DataWriterQos.finalize(ref nativeThis);
                DDS_TopicQos.finalize(ref nativeTopicQos);
            }
        }

        /// <summary>
        /// Assigns all thirty policy properties, which the other members rely on. ToNative,
        /// GetHashCode and Equals dereference every policy without null checks. A policy added here
        /// must also be added to ToNative, GetHashCode, Equals and the With methods.
        /// </summary>
        private void FromNative(ref DDS_DataWriterQos native)
        {
            Durability = new Durability(ref native.durability);
            DurabilityService = new DurabilityService(ref native.durability_service);
            Deadline = new Deadline(ref native.deadline);
            LatencyBudget = new LatencyBudget(ref native.latency_budget);
            Liveliness = new Liveliness(ref native.liveliness);
            Reliability = new Reliability(ref native.reliability);
            DestinationOrder = new DestinationOrder(ref native.destination_order);
            History = new History(ref native.history);
            ResourceLimits = new ResourceLimits(ref native.resource_limits);
            TransportPriority = new TransportPriority(ref native.transport_priority);
            Lifespan = new Lifespan(ref native.lifespan);
            UserData = new UserData(ref native.user_data);
            Ownership = new Ownership(ref native.ownership);
            OwnershipStrength = new OwnershipStrength(ref native.ownership_strength);
            WriterDataLifecycle = new WriterDataLifecycle(ref native.writer_data_lifecycle);
            Representation = new DataRepresentation(ref native.representation);
            // DataTags is built through a static factory rather than a constructor, unlike most
            // policies here. Keep it that way when editing this list.
            DataTags = DataTags.FromNative(ref native.data_tags);
            WriterResourceLimits = new DataWriterResourceLimits(ref native.writer_resource_limits);
            Protocol = new DataWriterProtocol(ref native.protocol);
            TransportSelection = new TransportSelection(ref native.transport_selection);
            Unicast = new TransportUnicast(ref native.unicast);
            PublishMode = new PublishMode(ref native.publish_mode);
            // Property also uses a static factory instead of a constructor.
            Property = Property.FromNative(ref native.property);
            Service = new Service(ref native.service);
            Batch = new Batch(ref native.batch);
            MultiChannel = new MultiChannel(ref native.multi_channel);
            Availability = new Availability(ref native.availability);
            PublicationName = new EntityName(ref native.publication_name);
            TopicQueryDispatch = new TopicQueryDispatch(ref native.topic_query_dispatch);
            TypeSupport = new TypeSupport(ref native.type_support);
        }

        /// <summary>
        /// Writes every policy into a native struct supplied and owned by the caller, who must
        /// finalize it afterwards. Every property must be non-null, which construction and the With
        /// methods ensure.
        /// </summary>
        internal void ToNative(ref DDS_DataWriterQos native)
        {
            // The field order mirrors FromNative, so a round trip through native and back yields
            // an equal instance, provided each policy converts both ways without loss.
            Durability.ToNative(ref native.durability);
            DurabilityService.ToNative(ref native.durability_service);
            Deadline.ToNative(ref native.deadline);
            LatencyBudget.ToNative(ref native.latency_budget);
            Liveliness.ToNative(ref native.liveliness);
            Reliability.ToNative(ref native.reliability);
            DestinationOrder.ToNative(ref native.destination_order);
            History.ToNative(ref native.history);
            ResourceLimits.ToNative(ref native.resource_limits);
            TransportPriority.ToNative(ref native.transport_priority);
            Lifespan.ToNative(ref native.lifespan);
            UserData.ToNative(ref native.user_data);
            Ownership.ToNative(ref native.ownership);
            OwnershipStrength.ToNative(ref native.ownership_strength);
            WriterDataLifecycle.ToNative(ref native.writer_data_lifecycle);
            Representation.ToNative(ref native.representation);
            DataTags.ToNative(ref native.data_tags);
            WriterResourceLimits.ToNative(ref native.writer_resource_limits);
            Protocol.ToNative(ref native.protocol);
            TransportSelection.ToNative(ref native.transport_selection);
            Unicast.ToNative(ref native.unicast);
            PublishMode.ToNative(ref native.publish_mode);
            Property.ToNative(ref native.property);
            Service.ToNative(ref native.service);
            Batch.ToNative(ref native.batch);
            MultiChannel.ToNative(ref native.multi_channel);
            Availability.ToNative(ref native.availability);
            PublicationName.ToNative(ref native.publication_name);
            TopicQueryDispatch.ToNative(ref native.topic_query_dispatch);
            TypeSupport.ToNative(ref native.type_support);
        }

        /// <summary>Returns a hash code.</summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            // Every policy compared in Equals is hashed here, so equal instances always produce
            // equal hash codes. Adding a policy to Equals without adding it here would still be
            // correct but would weaken the hash. Adding it here without Equals would break the
            // contract.
            var hash = new HashCode();
            hash.Add(Durability);
            hash.Add(DurabilityService);
            hash.Add(Deadline);
            hash.Add(LatencyBudget);
            hash.Add(Liveliness);
            hash.Add(Reliability);
            hash.Add(DestinationOrder);
            hash.Add(History);
            hash.Add(ResourceLimits);
            hash.Add(TransportPriority);
            hash.Add(Lifespan);
            hash.Add(UserData);
            hash.Add(Ownership);
            hash.Add(OwnershipStrength);
            hash.Add(WriterDataLifecycle);
            hash.Add(Representation);
            hash.Add(DataTags);
            hash.Add(WriterResourceLimits);
            hash.Add(Protocol);
            hash.Add(TransportSelection);
            hash.Add(Unicast);
            hash.Add(PublishMode);
            hash.Add(Property);
            hash.Add(Service);
            hash.Add(Batch);
            hash.Add(MultiChannel);
            hash.Add(Availability);
            hash.Add(PublicationName);
            hash.Add(TopicQueryDispatch);
            hash.Add(TypeSupport);
            // HashCode is seeded per process, so the value differs between runs and must not be
            // stored or sent elsewhere.
            return hash.ToHashCode();
        }

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="other">Another object to compare.</param>
        /// <returns>True if equal.</returns>
        public override bool Equals(object other) => Equals(other as DataWriterQos);

        /// <summary>Determines whether the specified object is equal to the current object.</summary>
        /// <param name="other">Another object to compare.</param>
        /// <returns>True if equal.</returns>
        public bool Equals(DataWriterQos other)
        {
            // The type has no == overload, so this is a reference check against null. A null or,
            // through Equals(object), a non-DataWriterQos argument yields false.
            if (other == null)
            {
                return false;
            }

            // Shortcut if both references refer to same instance
            if (ReferenceEquals(this, other))
            {
                // Same instance, which also covers clones where no policy was replaced, since all
                // policies are then compared by reference first.
                return true;
            }

            // The comparison stops at the first differing policy. No null guards are needed
            // because every policy property is always set. The list must cover the same policies
            // as GetHashCode.
            return Durability.Equals(other.Durability)
            && DurabilityService.Equals(other.DurabilityService)
            && Deadline.Equals(other.Deadline)
            && LatencyBudget.Equals(other.LatencyBudget)
            && Liveliness.Equals(other.Liveliness)
            && Reliability.Equals(other.Reliability)
            && DestinationOrder.Equals(other.DestinationOrder)
            && History.Equals(other.History)
            && ResourceLimits.Equals(other.ResourceLimits)
            && TransportPriority.Equals(other.TransportPriority)
            && Lifespan.Equals(other.Lifespan)
            && UserData.Equals(other.UserData)
            && Ownership.Equals(other.Ownership)
            && OwnershipStrength.Equals(other.OwnershipStrength)
            && WriterDataLifecycle.Equals(other.WriterDataLifecycle)
            && Representation.Equals(other.Representation)
            && DataTags.Equals(other.DataTags)
            && WriterResourceLimits.Equals(other.WriterResourceLimits)
            && Protocol.Equals(other.Protocol)
            && TransportSelection.Equals(other.TransportSelection)
            && Unicast.Equals(other.Unicast)
            && PublishMode.Equals(other.PublishMode)
            && Property.Equals(other.Property)
            && Service.Equals(other.Service)
            && Batch.Equals(other.Batch)
            && MultiChannel.Equals(other.MultiChannel)
            && Availability.Equals(other.Availability)
            && PublicationName.Equals(other.PublicationName)
            && TopicQueryDispatch.Equals(other.TopicQueryDispatch)
            && TypeSupport.Equals(other.TypeSupport);
        }

        private string ToStringImpl(
            [AllowNull] DataWriterQos baseQos,
            [AllowNull] QosPrintFormat format,
            bool printAll)
        {
            // Both native structs are declared outside the try so the finally can release them on
            // every path, including an exception from ToNative or from a failed return code.
            DDS_DataWriterQos nativeThis = new DDS_DataWriterQos();
            // This struct is only filled on the difference path. In print-all mode it is still
            // passed to finalize below.
            DDS_DataWriterQos nativeBaseQos = new DDS_DataWriterQos();
            DDS_DataWriterQos.initialize(out nativeThis);
            DDS_DataWriterQos.initialize(out nativeBaseQos);

            try
            {
                // Two-pass protocol: a call with a zero buffer pointer writes the required length
                // through refLength into this local. That length then sizes the CString for the
                // real call. The local must stay in this frame while the pointer is in use.
                int length = 0;
                // The native side writes the measured length through this wrapper's pointer, and
                // the value lands in the local length. That is why CString at 1197 can read length
                // directly.
                Ref<int> refLength = new Ref<int>(ref length);

                // This instance is written into the native struct before any string call, because
                // both passes read from it.
                ToNative(ref nativeThis);

                // A null format is replaced with a default QosPrintFormat, so callers may pass
                // null on every public ToString overload.
                format ??= new QosPrintFormat();
                // The native format is produced once and reused by both passes, which keeps the
                // measured and the written output consistent.
                format.ToNative(out DDS_QosPrintFormat nativeFormat);

                // Print-all and difference mode call different native functions. The flag decides
                // which one is used in both passes.
                if (printAll)
                {
                    // In print-all mode the Ext variant is called with the print-all sentinel in
                    // place of a base qos. Every policy is then printed, not just the ones that
                    // differ.
                    ReturnCode.CheckResult(
                        DDS_DataWriterQosExt.to_string_w_params(
                        nativeThis,
                        IntPtr.Zero,
                        refLength.Pointer,
                        DDS_DataWriterQos.get_print_all_sentinelI(),
                        nativeFormat));
                }
                else
                {
                    // A null base falls back to a freshly built default instance. The text then
                    // lists only the policies that differ from the defaults, which is what the
                    // parameterless ToString produces.
                    baseQos ??= new DataWriterQos();
                    baseQos.ToNative(ref nativeBaseQos);

                    // Measuring pass for the difference mode. The buffer pointer is zero, so only
                    // the length is reported. A failing return code throws here, and the finally
                    // still releases both native structs.
                    ReturnCode.CheckResult(
                        DDS_DataWriterQos.to_string_w_params(
                        nativeThis,
                        IntPtr.Zero,
                        refLength.Pointer,
                        nativeBaseQos,
                        nativeFormat));
                }

                // The first native call only measured the text, so the second call must pass
                // exactly the same qos, base or sentinel, and format. Otherwise the length from
                // the first pass may not match what this call writes into the buffer.
                using (CString nativeString = new CString(length))
                {
                    // Same mode branch as the measuring pass. The two branches must stay in step,
                    // or the buffer would be sized for one kind of output and filled with the
                    // other.
                    if (printAll)
                    {
                        // Writing pass for print-all mode, into a buffer sized by the measuring
                        // pass with the same sentinel and format.
                        ReturnCode.CheckResult(
                            DDS_DataWriterQosExt.to_string_w_params(
                            nativeThis,
                            (IntPtr)nativeString,
                            refLength.Pointer,
                            DDS_DataWriterQos.get_print_all_sentinelI(),
                            nativeFormat));
                    }
                    else
                    {
                        // Writing pass for difference mode. It reuses the same native base qos
                        // that was measured against.
                        ReturnCode.CheckResult(
                            DDS_DataWriterQos.to_string_w_params(
                            nativeThis,
                            (IntPtr)nativeString,
                            refLength.Pointer,
                            nativeBaseQos,
                            nativeFormat));
                    }

                    // The managed string is copied out before the using block disposes the native
                    // buffer. The finally then releases the native qos structs.
                    return nativeString.ToString();
                }
            }
            finally
            {
                // Releases whatever ToNative placed in the native struct. The managed result was
                // already copied, so no returned value depends on this memory.
                DDS_DataWriterQos.finalize(ref nativeThis);
                DDS_DataWriterQos.finalize(ref nativeBaseQos);
            }
        }

        /// <summary>Produces a string representing this qos configuration.</summary>
        /// <returns>String representation of this qos configuration.</returns>
        public override string ToString() => ToStringImpl(null, null, false);

        /// <summary>Produces a string representing this qos configuration.</summary>
        /// <param name="format">Controls how it's formatted.</param>
        /// <returns>String representation of this qos configuration.</returns>
        public string ToString(QosPrintFormat format) => ToStringImpl(null, format, false);

        /// <summary>Produces a string representing this qos configuration.</summary>
        /// <param name="baseQos">The base configuration to which Qos properties are compared.</param>
        /// <param name="format">Controls how it's formatted.</param>
        /// <returns>String representation of this qos configuration.</returns>
        public string ToString(DataWriterQos baseQos, QosPrintFormat format = null) =>
            ToStringImpl(baseQos, format, false);

        /// <summary>Produces a string representing this Qos configuration, printing all policy properties.</summary>
        /// <param name="baseQos">This parameter is ignored.</param>
        /// <param name="format">Controls how it's formatted.</param>
        /// <returns>String representation of this qos configuration.</returns>
        public string ToString(QosPrintAll baseQos, QosPrintFormat format = null) => ToStringImpl(null, format, true);

        /// <summary>
        /// MemberwiseClone copies the policy references, not the policies. The clone and the
        /// original therefore share every policy object, and no policy may be changed in place
        /// after construction.
        /// </summary>
        private DataWriterQos ShallowClone()
        {
            // The cast cannot fail, because MemberwiseClone returns an object of the runtime type,
            // and the class is sealed.
            return (DataWriterQos)MemberwiseClone();
        }
    }
}
