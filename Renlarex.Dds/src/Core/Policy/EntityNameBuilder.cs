using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of an <see cref="EntityName"/>.
    /// </summary>
    public sealed class EntityNameBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public EntityNameBuilder(EntityName data)
        {
            // Both names may be null, as allowed by AllowNull, and are copied as they are.
            Name = data.Name;
            RoleName = data.RoleName;
        }

        /// <summary>
        /// This constructor leaves Name and RoleName null, which is allowed by the MaybeNull and
        /// AllowNull attributes on both properties.
        /// </summary>
        internal EntityNameBuilder()
        {
        }

        /// <summary>
        /// Represents the human-friendly name used to identify an entity. Some monitoring
        /// tools will display the name.
        /// This property is meant simply as documentation and should have no affect on the actual
        /// operation of a DDS entity.
        ///
        /// Be default, the name is empty.
        /// </summary>
        // Mutable
        [MaybeNull, AllowNull]
        public string Name { get; set; }

        /// <summary>
        /// Represents the role of an entity.
        /// This value is only meant to document the role of an entity. It should have no
        /// affect on the actual operation of a DomainEntity.
        /// 
        /// Be default, the role name is empty.
        /// </summary>
        // Mutable
        [MaybeNull, AllowNull]
        public string RoleName { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public EntityName Build()
        {
            // Build passes the builder through as it is, so a null Name or RoleName reaches the
            // EntityName constructor unchanged.
            return new EntityName(this);
        }
    }
}
