/*
 * Holds an editable set of database settings. The public constructor copies every setting from an
 * existing Database, callers then change whichever properties they need, and Build hands the
 * builder to a new Database. The source Database is only read here, never modified.
 */
using Renlarex.Dds.Core.Detail;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class DatabaseBuilder
    {
        #region Auto-Generated from <dds><qos_library><qos_profile><domain_participant_qos><database>

        /// <summary>
        /// Runs the parameterless constructor first, then copies each setting from data; a null
        /// data throws on the first property read.
        /// </summary>
        public DatabaseBuilder(Database data)
            : this()
        {
            this.Thread = data.Thread;
            this.ShutdownTimeout = data.ShutdownTimeout;
            this.CleanupPeriod = data.CleanupPeriod;
            this.ShutdownCleanupPeriod = data.ShutdownCleanupPeriod;
            this.InitialRecords = data.InitialRecords;
            this.MaxSkiplistLevel = data.MaxSkiplistLevel;
            this.TableAllocationBlockSize = data.TableAllocationBlockSize;
            this.MaxWeakReferences = data.MaxWeakReferences;
            this.InitialWeakReferences = data.InitialWeakReferences;
        }

        /// <summary>
        /// Internal, so only this assembly can start a builder from type defaults rather than from
        /// an existing Database.
        /// </summary>
        internal DatabaseBuilder()
        {
        }

        public ThreadSettings Thread { get; set; }

        public Omg.Dds.Core.Duration ShutdownTimeout { get; set; }

        public Omg.Dds.Core.Duration CleanupPeriod { get; set; }

        public Omg.Dds.Core.Duration ShutdownCleanupPeriod { get; set; }

        public int InitialRecords { get; set; }

        public int MaxSkiplistLevel { get; set; }

        /// <summary>
        /// Not settable outside the assembly, yet copied from data, so public callers carry its
        /// value through unchanged.
        /// </summary>
        internal int TableAllocationBlockSize { get; set; }

        public int MaxWeakReferences { get; set; }

        public int InitialWeakReferences { get; set; }

        public Database Build()
        {
            // Each call constructs a separate Database from this builder.
            return new Database(this);
        }

        #endregion
    }
} // namespace Renlarex.Dds.Core.Policy
