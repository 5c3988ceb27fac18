using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Infrastructure;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Used to edit all fields of a <see cref="Durability"/>.
    /// </summary>
    public sealed class DurabilityBuilder
    {
        /// <summary>
        /// Creates a new instance from existing data.
        /// </summary>
        /// <param name="data">Existing data.</param>
        public DurabilityBuilder(Durability data)
        {
            // Kind, DirectCommunication and WriterDepth are copied as plain values.
            Kind = data.Kind;
            DirectCommunication = data.DirectCommunication;
            WriterDepth = data.WriterDepth;
            // StorageSettings gets its own builder, so editing it does not touch the source
            // Durability's settings. The parameterless constructor leaves this property null.
            StorageSettings = new PersistentStorageSettingsBuilder(
                data.StorageSettings);
        }

        /// <summary>
        /// With this constructor StorageSettings stays null until it is assigned.
        /// </summary>
        internal DurabilityBuilder()
        {
        }

        // Immutable
        public DurabilityKind Kind { get; set; }

        // Immutable
        public bool DirectCommunication { get; set; }

        // Immutable
        public int WriterDepth { get; set; }

        // Immutable
        public PersistentStorageSettingsBuilder StorageSettings { get; set; }

        /// <summary>
        /// Gets a copy of the data.
        /// </summary>
        /// <remarks>
        /// This method allocates new memory and doesn't throw exceptions.
        /// </remarks>
        /// <returns>New instance.</returns>
        public Durability Build()
        {
            // Build hands this builder to the Durability constructor, including the nested
            // StorageSettings builder.
            return new Durability(this);
        }
    }
}
