namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of a <see cref="EndpointGroup"/>.
    /// </summary>
    public sealed class EndpointGroupBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public EndpointGroupBuilder(EndpointGroup data)
        {
            // RoleName is a string and is shared with the source value. Because strings are
            // immutable, this sharing is harmless.
            RoleName = data.RoleName;
            QuorumCount = data.QuorumCount;
        }

        /// <summary>
        /// This constructor leaves RoleName null and QuorumCount at 0.
        /// </summary>
        internal EndpointGroupBuilder()
        {
        }

        /// <summary>
        /// This cannot be changed after the Entity is enabled.
        /// </summary>
        // Immutable
        public string RoleName { get; set; }

        /// <summary>
        /// This cannot be changed after the Entity is enabled.
        /// </summary>
        // Immutable
        public int QuorumCount { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public EndpointGroup Build()
        {
            // Edits made to the builder after this call do not change the returned EndpointGroup.
            return new EndpointGroup(this);
        }
    }
}
