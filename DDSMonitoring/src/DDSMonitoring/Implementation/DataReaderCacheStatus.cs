/*
 * Holds a DataReader cache status as a flat struct of 21 64-bit counters and describes the same
 * layout as an appendable dynamic struct named DDSMonitoring::DataReaderCacheStatus.
 * DataReaderCacheStatusUnmanaged moves values between itself and a managed DataReaderCacheStatus
 * sample. ToNative copies from the sample, FromNative copies back, Initialize zeroes every counter
 * and Destroy has nothing to release. DataReaderCacheStatusPlugin pairs the managed and unmanaged
 * types with the type built by CreateDynamicType, whose member list mirrors the struct's fields by
 * name and declaration order. A counter added to the struct has to be added in all four methods
 * and in that list to keep them in step.
 */
namespace DDSMonitoring.Implementation
{
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;
    using System;

    /// <summary>
    /// Every field is a long held inline, with no references, handles or sequences, so
    /// default(DataReaderCacheStatusUnmanaged) already holds zero in every counter. The interface
    /// ties the struct to the managed DataReaderCacheStatus through the four methods below.
    /// </summary>
    public struct DataReaderCacheStatusUnmanaged : INativeTopicType<DataReaderCacheStatus>
    {
        /// <summary>
        /// Maximum observed number of samples in the DataReader cache.
        /// </summary>
        private long sample_count_peak;

        /// <summary>
        /// Current number of samples in the DataReader cache.
        /// </summary>
        private long sample_count;

        /// <summary>
        /// Number of samples dropped because their source timestamp is older than the newest sample received by the DataReader. 
        /// </summary>
        private long old_source_timestamp_dropped_sample_count;

        private long tolerance_source_timestamp_dropped_sample_count;

        /// <summary>
        /// Number of samples dropped by ownership arbitration because a remote DataWriter has a lower ownership strength.
        /// </summary>
        private long ownership_dropped_sample_count;

        /// <summary>
        /// Number of samples dropped by the content filter because they do not pass the filter condition.
        ///</summary>
        private long content_filter_dropped_sample_count;

        /// <summary>
        /// Number of samples dropped by the time-based filter.
        /// </summary>
        private long time_based_filter_dropped_sample_count;

        /// <summary>
        /// Number of samples dropped because they were expired.
        /// </summary>
        private long expired_dropped_sample_count;

        /// <summary>
        /// Number of samples dropped because their virtual sequence number is duplicated with some virtual sequence number in the DataReader cache.
        /// </summary>
        private long virtual_duplicate_dropped_sample_count;

        private long replaced_dropped_sample_count;

        private long writer_removed_batch_sample_dropped_sample_count;

        private long total_samples_dropped_by_instance_replacement;

        /// <summary>
        /// Number of alive instances in the DataReader cache.
        /// </summary>
        private long alive_instance_count;

        /// <summary>
        /// Maximum number of alive instances observed in the DataReader cache.
        /// </summary>
        private long alive_instance_count_peak;

        /// <summary>
        /// Number of DDS instances waiting for alive DataWriters in the DataReader cache.
        /// </summary>
        private long no_writers_instance_count;

        /// <summary>
        /// Maximum number of instances waiting for writers observed in the DataReader cache.
        /// </summary>
        private long no_writers_instance_count_peak;

        /// <summary>
        /// Number of disposed instances in the DataReader cache.
        /// </summary>
        private long disposed_instance_count;

        /// <summary>
        /// Maximum number of disposed instances observed in the DataReader cache.
        /// </summary>
        private long disposed_instance_count_peak;

        /// <summary>
        /// Number of detached instances in the DataReader cache.
        /// </summary>
        private long detached_instance_count;

        /// <summary>
        /// Maximum number of detached instances observed in the DataReader cache.
        /// </summary>
        private long detached_instance_count_peak;

        /// <summary>
        /// This is the last of the 21 fields, and it maps to member index 20 in CreateDynamicType;
        /// a new field belongs after it, at index 21 there.
        /// </summary>
        private long compressed_sample_count;

        /// <summary>
        /// Left empty because no field owns memory, so there is nothing to free whatever
        /// optionalsOnly says.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        /// <summary>
        /// Copies each of the 21 counters from this struct into the member of sample with the same
        /// name, one direct assignment each, with no conversion or range check.
        /// </summary>
        public void FromNative(DataReaderCacheStatus sample, bool keysOnly = false)
        {
            // The assignments run in field declaration order, which is also the member index order
            // in CreateDynamicType, so the two lists can be compared line by line when a counter
            // is added.
            sample.sample_count_peak = this.sample_count_peak;
            sample.sample_count = this.sample_count;
            sample.old_source_timestamp_dropped_sample_count = this.old_source_timestamp_dropped_sample_count;
            sample.tolerance_source_timestamp_dropped_sample_count = this.tolerance_source_timestamp_dropped_sample_count;
            sample.ownership_dropped_sample_count = this.ownership_dropped_sample_count;
            sample.content_filter_dropped_sample_count = this.content_filter_dropped_sample_count;
            sample.time_based_filter_dropped_sample_count = this.time_based_filter_dropped_sample_count;
            sample.expired_dropped_sample_count = this.expired_dropped_sample_count;
            sample.virtual_duplicate_dropped_sample_count = this.virtual_duplicate_dropped_sample_count;
            sample.replaced_dropped_sample_count = this.replaced_dropped_sample_count;
            sample.writer_removed_batch_sample_dropped_sample_count = this.writer_removed_batch_sample_dropped_sample_count;
            sample.total_samples_dropped_by_instance_replacement = this.total_samples_dropped_by_instance_replacement;
            sample.alive_instance_count = this.alive_instance_count;
            sample.alive_instance_count_peak = this.alive_instance_count_peak;
            sample.no_writers_instance_count = this.no_writers_instance_count;
            sample.no_writers_instance_count_peak = this.no_writers_instance_count_peak;
            sample.disposed_instance_count = this.disposed_instance_count;
            sample.disposed_instance_count_peak = this.disposed_instance_count_peak;
            sample.detached_instance_count = this.detached_instance_count;
            sample.detached_instance_count_peak = this.detached_instance_count_peak;
            // compressed_sample_count is the final counter; a field added after it needs its own
            // line here too, or FromNative would leave that member of the sample untouched.
            sample.compressed_sample_count = this.compressed_sample_count;
        }

        /// <summary>
        /// Sets each counter to zero; with no field owning memory there is nothing to allocate.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Zeroing gives the same values as a default struct, so on a reused struct this clears
            // counters left behind by an earlier ToNative.
            sample_count_peak = 0;
            sample_count = 0;
            old_source_timestamp_dropped_sample_count = 0;
            tolerance_source_timestamp_dropped_sample_count = 0;
            ownership_dropped_sample_count = 0;
            content_filter_dropped_sample_count = 0;
            time_based_filter_dropped_sample_count = 0;
            expired_dropped_sample_count = 0;
            virtual_duplicate_dropped_sample_count = 0;
            replaced_dropped_sample_count = 0;
            writer_removed_batch_sample_dropped_sample_count = 0;
            total_samples_dropped_by_instance_replacement = 0;
            alive_instance_count = 0;
            alive_instance_count_peak = 0;
            no_writers_instance_count = 0;
            no_writers_instance_count_peak = 0;
            disposed_instance_count = 0;
            disposed_instance_count_peak = 0;
            detached_instance_count = 0;
            detached_instance_count_peak = 0;
            compressed_sample_count = 0;
        }

        /// <summary>
        /// Reverse of FromNative: overwrites each field with the same-named member of sample. A
        /// round trip is lossless; for example, sample_count 42 and sample_count_peak 57 passed
        /// through ToNative and then FromNative come back as 42 and 57. Nothing here checks that a
        /// peak is at least its current count.
        /// </summary>
        public void ToNative(DataReaderCacheStatus sample, bool keysOnly = false)
        {
            this.sample_count_peak = sample.sample_count_peak;
            this.sample_count = sample.sample_count;
            this.old_source_timestamp_dropped_sample_count = sample.old_source_timestamp_dropped_sample_count;
            this.tolerance_source_timestamp_dropped_sample_count = sample.tolerance_source_timestamp_dropped_sample_count;
            this.ownership_dropped_sample_count = sample.ownership_dropped_sample_count;
            this.content_filter_dropped_sample_count = sample.content_filter_dropped_sample_count;
            this.time_based_filter_dropped_sample_count = sample.time_based_filter_dropped_sample_count;
            this.expired_dropped_sample_count = sample.expired_dropped_sample_count;
            this.virtual_duplicate_dropped_sample_count = sample.virtual_duplicate_dropped_sample_count;
            this.replaced_dropped_sample_count = sample.replaced_dropped_sample_count;
            this.writer_removed_batch_sample_dropped_sample_count = sample.writer_removed_batch_sample_dropped_sample_count;
            this.total_samples_dropped_by_instance_replacement = sample.total_samples_dropped_by_instance_replacement;
            this.alive_instance_count = sample.alive_instance_count;
            this.alive_instance_count_peak = sample.alive_instance_count_peak;
            this.no_writers_instance_count = sample.no_writers_instance_count;
            this.no_writers_instance_count_peak = sample.no_writers_instance_count_peak;
            this.disposed_instance_count = sample.disposed_instance_count;
            this.disposed_instance_count_peak = sample.disposed_instance_count_peak;
            this.detached_instance_count = sample.detached_instance_count;
            this.detached_instance_count_peak = sample.detached_instance_count_peak;
            // Last assignment, matching the last field; keep this list the same length as the one
            // in FromNative.
            this.compressed_sample_count = sample.compressed_sample_count;
        }
    }

    /// <summary>
    /// Pairs the managed DataReaderCacheStatus with DataReaderCacheStatusUnmanaged as the generic
    /// arguments of InterpretedTypePlugin. It supplies the base class with a type name and the
    /// dynamic type built below.
    /// </summary>
    internal class DataReaderCacheStatusPlugin : InterpretedTypePlugin<DataReaderCacheStatus, DataReaderCacheStatusUnmanaged>
    {
        /// <summary>
        /// The base class gets the managed name in global:: form, while the dynamic struct itself
        /// is named with :: scoping. CreateDynamicType is called with false, so the type comes from
        /// the factory GetTypeFactory returns for false rather than the one external callers get by
        /// default.
        /// </summary>
        internal DataReaderCacheStatusPlugin()
            : base("global::DDSMonitoring.DataReaderCacheStatus", false, CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Builds a struct from 21 Int64 members. It returns the struct through the type support
        /// factory, tied to DataReaderCacheStatusUnmanaged by the generic argument of
        /// CreateTypeWithAccessInfo.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // isPublic selects which type factory supplies the primitive and struct types; both
            // factories come from the ServiceEnvironment singleton.
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Names match the field names of DataReaderCacheStatusUnmanaged exactly, and indices
            // run 0 to 20 without gaps in declaration order. For example, sample_count is the
            // second field and has index 1, and compressed_sample_count is the twenty-first and
            // has index 20.
            StructMember[] structMembers = new StructMember[]
            {
                new StructMember ("sample_count_peak",                                          typeFactory.GetPrimitiveType<System.Int64>        (), 0, false, false, false),
                new StructMember ("sample_count",                                               typeFactory.GetPrimitiveType<System.Int64>        (), 1, false, false, false),
                new StructMember ("old_source_timestamp_dropped_sample_count",                  typeFactory.GetPrimitiveType<System.Int64>        (), 2, false, false, false),
                new StructMember ("tolerance_source_timestamp_dropped_sample_count",            typeFactory.GetPrimitiveType<System.Int64>        (), 3, false, false, false),
                new StructMember ("ownership_dropped_sample_count",                             typeFactory.GetPrimitiveType<System.Int64>        (), 4, false, false, false),
                new StructMember ("content_filter_dropped_sample_count",                        typeFactory.GetPrimitiveType<System.Int64>        (), 5, false, false, false),
                new StructMember ("time_based_filter_dropped_sample_count",                     typeFactory.GetPrimitiveType<System.Int64>        (), 6, false, false, false),
                new StructMember ("expired_dropped_sample_count",                               typeFactory.GetPrimitiveType<System.Int64>        (), 7, false, false, false),
                new StructMember ("virtual_duplicate_dropped_sample_count",                     typeFactory.GetPrimitiveType<System.Int64>        (), 8, false, false, false),
                new StructMember ("replaced_dropped_sample_count",                              typeFactory.GetPrimitiveType<System.Int64>        (), 9, false, false, false),
                new StructMember ("writer_removed_batch_sample_dropped_sample_count",           typeFactory.GetPrimitiveType<System.Int64>        (), 10, false, false, false),
                new StructMember ("total_samples_dropped_by_instance_replacement",              typeFactory.GetPrimitiveType<System.Int64>        (), 11, false, false, false),
                new StructMember ("alive_instance_count",                                       typeFactory.GetPrimitiveType<System.Int64>        (), 12, false, false, false),
                new StructMember ("alive_instance_count_peak",                                  typeFactory.GetPrimitiveType<System.Int64>        (), 13, false, false, false),
                new StructMember ("no_writers_instance_count",                                  typeFactory.GetPrimitiveType<System.Int64>        (), 14, false, false, false),
                new StructMember ("no_writers_instance_count_peak",                             typeFactory.GetPrimitiveType<System.Int64>        (), 15, false, false, false),
                new StructMember ("disposed_instance_count",                                    typeFactory.GetPrimitiveType<System.Int64>        (), 16, false, false, false),
                new StructMember ("disposed_instance_count_peak",                               typeFactory.GetPrimitiveType<System.Int64>        (), 17, false, false, false),
                new StructMember ("detached_instance_count",                                    typeFactory.GetPrimitiveType<System.Int64>        (), 18, false, false, false),
                new StructMember ("detached_instance_count_peak",                               typeFactory.GetPrimitiveType<System.Int64>        (), 19, false, false, false),
                new StructMember ("compressed_sample_count",                                    typeFactory.GetPrimitiveType<System.Int64>        (), 20, false, false, false),
            };

            // Appendable extensibility, as defined by OMG XTypes, allows new members only at the
            // end, so a new counter goes after compressed_sample_count with index 21.
            // DDSMonitoring::DataReaderCacheStatus is the name the built struct carries.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderCacheStatusUnmanaged>(
                typeFactory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DDSMonitoring::DataReaderCacheStatus").AddMembers(structMembers));
        }
    }
}
