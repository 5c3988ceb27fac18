using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of an <see cref="ExclusiveArea"/>.
    /// </summary>
    public sealed class ExclusiveAreaBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public ExclusiveAreaBuilder(ExclusiveArea data)
        {
            // Level is internal, but it is copied so that a round trip through the builder keeps
            // the value.
            UseSharedExclusiveArea = data.UseSharedExclusiveArea;
            Level = data.Level;
        }

        /// <summary>
        /// This constructor leaves UseSharedExclusiveArea false and Level 0.
        /// </summary>
        internal ExclusiveAreaBuilder()
        {
        }

        /// <summary>
        /// Whether to use the shared-exclusive area.
        ///
        /// To improve memory and thread usage, you can specify that a
        /// <see cref="DomainParticipant"/> use a shared pool of threads and other resources.
        ///
        /// This shared pool is called the "shared-exclusive area".
        /// </summary>
        public bool UseSharedExclusiveArea { get; set; }

        /// <summary>
        /// Property is for internal use by RENLAREX.
        /// </summary>
        internal int Level { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public ExclusiveArea Build()
        {
            // Build includes the internal Level, so a value changed only through
            // UseSharedExclusiveArea keeps the Level it was created with.
            return new ExclusiveArea(this);
        }
    }
}
