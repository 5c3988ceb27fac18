namespace Renlarex.Dds.Core
{
    using Status;
    using NativeInterface.Core;
    using NativeInterface.Generated;

    /// <summary>
    /// Indicates when statuses change for a DDS entity.
    /// </summary>
    /// <remarks>
    /// For a detailed explanation see Waiting for Data
    /// [Using_Condition_Objects_to_Wait_for_Data].
    /// <para>
    /// Statuses can be queried in order to gain knowledge about the current state of a
    /// DDS entity. In an earlier version of DDS, implicit interrupts were the only
    /// mechanism applications had to wait for a specific status’s change.
    /// Unfortunately, that interruption mechanism is no longer secure enough since
    /// exceptions are usually fired in the thread that calls <see cref="WaitSet.Wait"/> and
    /// the thread could be occupied when the exception fires. Even unblocking
    /// <see cref="WaitSet.Wait"/> via <see cref="GuardCondition.SetTriggerValue(bool)"/> may not work due to the
    /// thread being occupied.
    /// </para>
    /// <para>
    /// Although no implicit interrupt mechanism exists, each entity has a
    /// <see cref="StatusCondition"/> that can be attached to a <see cref="WaitSet"/> and a list that
    /// specifies what statuses apply to the condition. The status condition of a
    /// <see cref="Topic"/> is referred to as a <see cref="TopicStatusCondition"/>.
    /// </para>
    /// <para>
    /// Unlike the WaitSet mechanism, with which a status condition can be attached to
    /// a WaitSet, all listener callbacks are serialized with the applications; the
    /// Listener design pattern was invented to address some of the disadvantages of
    /// the WaitSet mechanism.
    /// </para>
    /// </remarks>
    /// <seealso cref="WaitSet"/>
    /// <seealso cref="Status"/>
    public sealed class StatusCondition : Condition
    {
        /// <summary>
        /// The native condition is obtained with this managed object, so native code can map back
        /// to it; one is created for each entity.
        /// </summary>
        internal StatusCondition(Entity entity) {
            Native = entity.NativeEntity.GetStatusCondition(this);
        }

        /// <summary>
        /// Set only in the constructor; the same native condition also serves as the base-class
        /// NativeCondition.
        /// </summary>
        internal NativeStatusCondition Native { get; }

        /// <returns>The <see cref="Entity"/> whose status triggers this condition.</returns>
        public Entity Entity => NativeEntity.GetManagedEntity<Entity>(Native.Entity, true);

        /// <summary>
        /// The base Condition works through this property, so WaitSet attachment goes to the same
        /// native object.
        /// </summary>
        internal override NativeCondition NativeCondition => Native;

        /// <returns>
        /// The status mask of the enabled statuses for this condition.
        /// <para>
        /// This defaults to all statuses applicable to the
        /// entity.
        /// </para>
        /// </returns>
        /// <seealso cref="RenlarexEventStatus"/>
        public StatusMask EnabledStatuses {
            // The cast is a plain conversion between the enum and the native uint mask, so the bit
            // values of both must match.
            get => (StatusMask)Native.EnabledStatuses;
            set => Native.EnabledStatuses = (uint)value;
        }
    }
}
