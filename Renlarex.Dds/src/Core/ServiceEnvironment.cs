namespace Renlarex.Dds.Core
{
    using System;
    using AsyncWaiter;
    using Config;
    using Core.Status;
    using Domain;
    using Internal;
    using NativeInterface.Core;
    using NativeInterface.Generated;
    using Renlarex.Types.Dynamic;
    using Renlarex.Types.Untyped;
    using Renlarex.Utility;
    using Subscription;
    using NativeInterface.TypePlugin;
    using static NativeInterface.Helpers.GlobalHelpers;

    /// <summary>
    /// The global DDS service environment.
    /// </summary>
    /// <remarks>
    /// It is unlikely that you will need more than one service environment in a single
    /// process, except in very unusual scenarios such as having multiple languages in
    /// the same process.
    /// <para>
    /// The <c>static</c> <see cref="Instance"/> property holds a
    /// singleton ServiceEnvironment for the process.
    /// Though it is <c>public</c>, you should not call
    /// the ServiceEnvironment constructor.
    /// </para>
    /// <para>
    /// <b>NOTE:</b> This class might have access limitations to classes like
    /// <see cref="DomainParticipantFactory"/> or <see cref="DynamicTypeFactory"/>
    /// in a future version.
    /// Instead, call <see cref="Instance"/>.<see cref="ParticipantFactory"/> or
    /// <see cref="Instance"/>.<see cref="TypeFactory"/>, respectively.
    /// </para>
    /// </remarks>
    public sealed class ServiceEnvironment : Omg.Dds.Core.ServiceEnvironment
    {
        /// <summary>
        /// Groups the type and type-support factories used by this library itself, kept apart from
        /// the public TypeFactory.
        /// </summary>
        public sealed class InternalDetails
        {
            public DynamicTypeFactory GetTypeFactory(bool isPublic)
            {
                // Callers that are not public get the codegen factory; public callers get the
                // process-wide TypeFactory.
                if (!isPublic) {
                    return CodegenTypeFactory;
                } else {
                    return ServiceEnvironment.Instance.TypeFactory;
                }
            }

            /// <summary>
            /// Created once per InternalDetails instance and disposed explicitly in
            /// ServiceEnvironment.Dispose.
            /// </summary>
            public DynamicTypeFactory CodegenTypeFactory { get; }
                = new MonotonicDynamicTypeFactory();

            public TypeSupportFactory TypeSupportFactory { get; }
                = new TypeSupportFactory();
        }

        private bool disposed = false;

        #region DomainParticipantFactory

        public DomainParticipantFactory ParticipantFactory => DomainParticipantFactory.Instance;

        #endregion


        #region DynamicTypeFactory

        public override DynamicTypeFactory TypeFactory => DynamicTypeFactory.Instance;

        #endregion


        #region Conveniens

        public GuardCondition CreateGuardCondition() {
            return new GuardCondition();
        }

        public WaitSet CreateWaitSet() {
            return new WaitSet();
        }

        public ThreadContext GetThreadContext() {
            return new ThreadContext();
        }

        /// <summary>
        /// Forwards the flag to the native configuration call, which applies to the whole process,
        /// not to this instance.
        /// </summary>
        public void EnableAutomaticTssCleanup(bool enable) {
            GlobalFunctions.NDDS_Config_enable_automatic_tss_cleanup(
                enable.ToNative());
        }

        #endregion // Conveniens

        /// <summary>
        /// The disposed flag makes repeated calls do nothing; nothing resets it, so the environment
        /// is not brought back to life afterwards.
        /// </summary>
        public override void Dispose() {
            if (!disposed) {
                /* Force the GC to run. This ensures that our destructors
                 * for the various factories do not get called while our native object is still
                 * referenced by another. */
                System.GC.Collect();

                // Waiting for the finalizers ensures that objects collected above are finalized
                // before the factories they reference are disposed below.
                System.GC.WaitForPendingFinalizers();
                // Need to call this immediately instead of just waiting for GC/dtor
                Internal.CodegenTypeFactory.Dispose();
                // The type factories are disposed before the participant factory; keep this order,
                // which the comment above ties to the finalizer timing.
                TypeFactory.Dispose();
                Internal.TypeSupportFactory.Dispose();
                ParticipantFactory.Dispose();

                // The logger is released last, so errors raised while the factories are disposed
                // can still be logged.
                Logger.Instance.DisposeInternal();

                // The flag is set only after every step finishes, so if one step throws, a later
                // Dispose runs the whole sequence again.
                disposed = true;
            }
        }

        #region Properties

        /// <summary>
        /// The default service environment for this process instance.
        /// </summary>
        public static ServiceEnvironment Instance { get; } = new ServiceEnvironment();

        /// <summary>
        /// Exact version of the RENLAREX Connext DDS product in this service environment.
        /// </summary>
        public ProductVersion Version { get; } = new ProductVersion();

        /// <summary>
        /// Instance is initialized in a static initializer, which runs before the instance
        /// initializers of each object, so InternalDetails exists before any method uses it.
        /// </summary>
        public InternalDetails Internal { get; } = new InternalDetails();

        #endregion
    }
}
