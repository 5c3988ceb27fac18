/*
 * Gives mutable access to the values of a PersistentStorageSettings so callers can change some of
 * them and produce a new settings value through Build. The public constructor copies each property
 * from an existing value. The two allocation settings are wrapped in new nested builders. The
 * internal parameterless constructor leaves every property at its default, so both allocation
 * builders start out null. Build passes this builder itself to the PersistentStorageSettings
 * constructor.
 */
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    // -----------------------------------------------------------------------
    // PersistentStorageSettingsBuilder
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="PersistentStorageSettings"/>.
    /// </summary>
    public sealed class PersistentStorageSettingsBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersistentStorageSettingsBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public PersistentStorageSettingsBuilder(PersistentStorageSettings data)
        {
            Enable = data.Enable;
            FileName = data.FileName;
            TraceFileName = data.TraceFileName;
            JournalKind = data.JournalKind;
            SynchronizationKind = data.SynchronizationKind;
            Vacuum = data.Vacuum;
            Restore = data.Restore;
            // Each allocation setting gets its own new AllocationSettingsBuilder, so changes made
            // through these nested builders work on builder objects separate from data.
            WriterInstanceCacheAllocation =
                new AllocationSettingsBuilder(data.WriterInstanceCacheAllocation);
            WriterSampleCacheAllocation =
                new AllocationSettingsBuilder(data.WriterSampleCacheAllocation);
            WriterMemoryState = data.WriterMemoryState;
            ReaderCheckpointFrequency = data.ReaderCheckpointFrequency;
        }

        internal PersistentStorageSettingsBuilder() { }

        public bool Enable { get; set; }
        /// <summary>
        /// These attributes tell nullable analysis that FileName may be assigned null and may
        /// return null. The same holds for TraceFileName below.
        /// </summary>
        [MaybeNull, AllowNull]
        public string FileName { get; set; }
        [MaybeNull, AllowNull]
        public string TraceFileName { get; set; }
        public PersistentJournalKind JournalKind { get; set; }
        public PersistentSynchronizationKind SynchronizationKind { get; set; }
        public bool Vacuum { get; set; }
        public bool Restore { get; set; }
        public AllocationSettingsBuilder WriterInstanceCacheAllocation { get; set; }
        public AllocationSettingsBuilder WriterSampleCacheAllocation { get; set; }
        public bool WriterMemoryState { get; set; }
        public uint ReaderCheckpointFrequency { get; set; }

        public PersistentStorageSettings Build()
        {
            return new PersistentStorageSettings(this);
        }
    }
}
