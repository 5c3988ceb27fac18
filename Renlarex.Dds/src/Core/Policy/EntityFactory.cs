using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Controls the policy for automatically creating and enabling newly created
    /// Entities - <see cref="DomainParticipant"/>, <see cref="Publisher"/>, <see cref="Subscriber"/>,
    /// <see cref="Topic"/>.<para/>
    /// This QoS has a value that specifies that entities will be created in the
    /// enabled or disabled state.
    /// <para>
    /// If the factory is configured to auto-enable, the resources created for the new Entity
    /// will be enabled and ready to communicate before it returns to the user.
    /// If the factory is configured not to auto-enable, the resource are created but remain with
    /// a disabled state after creation.
    /// The user can enable objects later as needed.
    /// </para>
    /// <para>
    /// <see cref="ChangeableWhen.AnyTime" />
    /// </para>
    /// </summary>
    [Changeable(ChangeableWhen.AnyTime)]
    public sealed class EntityFactory
    {
        #region Fields

        /// <summary>
        /// Default value of EntityFactory Qos Policy.
        /// </summary>
        public static EntityFactory Default
        {
            // Default returns the same shared AutoEnable instance, not a new object.
            get { return AutoEnable; }
        }

        /// <summary>
        /// Specifies that a Domain Entity is created enabled.
        /// </summary>
        public static EntityFactory AutoEnable { get; } = new EntityFactory(true);

        /// <summary>
        /// Specifies that a Domain Entity is created disabled.
        /// </summary>
        public static EntityFactory ManuallyEnable { get; } = new EntityFactory(false);

        #endregion

        /// <summary>
        /// Indicates whether this instance auto-enables created entities.
        /// </summary>
        public bool AutoEnableCreatedEntities { get; }

        #region Constructors

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="autoEnableCreatedEntities">
        /// Indicates whether this instance auto-enables created entities.
        /// </param>
        private EntityFactory(bool autoEnableCreatedEntities)
        {
            // The only place the flag is set. Instances never change after construction.
            AutoEnableCreatedEntities = autoEnableCreatedEntities;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a modified value of this policy.
        /// </summary>
        /// <param name="autoEnable">The new value of
        /// <see cref="AutoEnableCreatedEntities"/> to use with the
        /// returned policy.</param>
        /// <returns>A new value that is the same as this instance, except
        /// for <see cref="AutoEnableCreatedEntities"/>.</returns>
        public EntityFactory WithAutoEnableCreatedEntities(bool autoEnable)
        {
            // Ignores the current instance's value and maps the bool directly to one of the two
            // shared instances. For example, calling it with true on ManuallyEnable returns
            // AutoEnable.
            if (!autoEnable)
            {
                return ManuallyEnable;
            }
            return AutoEnable;
        }

        /// <summary>
        /// Returns a string that represents this object's value, which
        /// is "AutoEnable" or "ManuallyEnable".
        /// </summary>
        /// <returns>A string that represents the policy.</returns>
        public override string ToString()
        {
            // The returned text matches the names of the two static instances.
            if (!AutoEnableCreatedEntities)
            {
                return "ManuallyEnable";
            }
            return "AutoEnable";
        }

        #endregion

        internal static EntityFactory FromNative(
            ref DDS_EntityFactoryQosPolicy native)
        {
            // The native flag is converted to bool first. Any value that converts to false yields
            // ManuallyEnable, so no new instance is ever allocated.
            if (!GlobalHelpers.FromNative(native.autoenable_created_entities))
            {
                return ManuallyEnable;
            }
            return AutoEnable;
        }

        internal void ToNative(
            ref DDS_EntityFactoryQosPolicy native)
        {
            // Only autoenable_created_entities is written. Any other fields of the native struct
            // are left as they were.
            native.autoenable_created_entities =
                GlobalHelpers.ToNative(AutoEnableCreatedEntities);
        }
    }
}
