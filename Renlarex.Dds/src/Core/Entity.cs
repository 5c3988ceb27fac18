using Renlarex.Dds.NativeInterface.Core;
using System;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// An entity is the fundamental construct in DDS.
    /// </summary>
    /// <remarks>
    ///  <para>
    ///    All important DDS objects (<see cref="StatusCondition"/>, <see cref="DataReader{TData}"/> ...)
    ///    are derived from the abstract class <see cref="Entity"/> and support a common set of behaviors.
    ///  </para>
    ///  <para>
    ///    Entities provide an abstraction for all objects that:
    ///     <list type="bullet">
    ///     <item><description>
    ///       Have qualities that are configurable via QoS settings (for participants,
    ///       publishers, subscribers, topics and readers/writers).
    ///     </description></item>
    ///     <item><description>
    ///       May asynchronously communicate status changes and have listeners associated with them.
    ///     </description></item>
    ///     <item><description>
    ///       Can be enabled or disabled.
    ///     </description></item>
    ///  </list>
    ///  </para>
    /// </remarks>
    public abstract class Entity : IDisposable
    {
        /// <summary>
        /// Lazy defers creating the StatusCondition until StatusCondition is first read. Its
        /// default thread-safety mode gives concurrent first readers the same instance.
        /// </summary>
        private readonly Lazy<StatusCondition> statusCondition;

        public abstract void ResetEvents(Status.StatusMask eventsToRemove = Status.StatusMask.All);
        internal abstract NativeEntity NativeEntity { get; }

        private protected Entity()
        {
            // The factory only captures this. It runs on first access, not here in the base
            // constructor.
            statusCondition = new Lazy<StatusCondition>(() => new StatusCondition(this));
        }

        /// <summary>
        /// Enables the <see cref="Entity"/>.
        /// </summary>
        /// <remarks>
        /// <para>This operation enables the <see cref="Entity"/>.</para>
        /// <para>
        /// See also <see cref="EntityFactoryQos.AutoEnable"/>.
        /// </para>
        /// </remarks>
        public void Enable()
        {
            NativeEntity.Enable();
        }

        /// <summary>
        /// Gets the instance handle that represents this entity.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The handle is a local representation of a global concept. This means that the
        /// value of the handle may be different in each application that uses this
        /// library.
        /// </para>
        /// <para>The value for an <see cref="Entity"/>'s <see cref="InstanceHandle"/>
        /// can be stored and compared on a per-run basis.
        /// </para>
        /// </remarks>
        public InstanceHandle InstanceHandle => new InstanceHandle(NativeEntity.InstanceHandle);

        /// <summary>
        /// A bit mask of communication statuses that have changed:
        /// <see cref="Status.StatusMask"/>
        /// </summary>
        public Status.StatusMask StatusChanges => (Status.StatusMask)NativeEntity.StatusChanges;

        /// <summary>
        /// Retrieves the <see cref="StatusCondition"/> associated with the
        /// <see cref="Entity"/>.
        /// </summary>
        /// <remarks>
        /// <para>The <see cref="StatusCondition"/> is created the first time it is retrieved.</para>
        /// </remarks>
        public StatusCondition StatusCondition => statusCondition.Value;

        /// <summary>
        /// Gets a value indicating whether this <see cref="Entity"/> is enabled.
        /// </summary>
        /// <returns>value indicating if enabled</returns>
        public bool Enabled => NativeEntity.Enabled;

        /// <summary>
        /// Lock an entity for exclusive access.
        /// </summary>
        public EntityLock Lock() => new EntityLock(this);

        /// <summary>
        /// Disposes this <see cref="Entity"/>
        /// </summary>
        /// <remarks>
        /// This calls the ``Dispose(bool)`` protected method and then calls ``GC.SuppressFinalize(object)``.
        /// </remarks>
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal, finalization is suppressed for this object.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gets a value indicating if this <see cref="Entity"/> has been disposed.
        /// </summary>
        /// <returns>value indicating if disposed</returns>
        public bool Disposed { get; private set; }

        /// <summary>
        /// A second call returns at once. Disposed is set only after both steps complete, so if
        /// ResetEvents or the native dispose throws, a later call runs them again. The disposing
        /// flag is not consulted.
        /// </summary>
        private protected virtual void Dispose(bool disposing)
        {
            if (Disposed) return;

            // Events are reset while the native entity still exists, before it is disposed below.
            ResetEvents(Core.Status.StatusMask.All);

            NativeEntity.Dispose();

            Disposed = true;
        }

    }
}
