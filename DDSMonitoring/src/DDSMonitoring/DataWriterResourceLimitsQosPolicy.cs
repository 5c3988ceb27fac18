/*
 * Holds the resource-limit settings of a data writer as a mutable value object: integer
 * capacities, boolean switches, a replacement-kind enum and one nested allocation-settings object.
 * It can be built three ways: with defaults, with every value given, or as a copy of another
 * instance, and Clone goes through the copy constructor. Equals and GetHashCode cover the same
 * properties in the same declaration order, so a new property needs a line in each constructor, in
 * the hash and in the comparison. Text formatting is handed to
 * DataWriterResourceLimitsQosPolicySupport.Instance.
 */
namespace DDSMonitoring
{
    using System;

    using Renlarex.Types;

    #region DataWriterResourceLimitsQosPolicy

    /// <summary>
    /// These QoS policies control behavior specific to DataWriters
    /// </summary>
    public class DataWriterResourceLimitsQosPolicy : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, ICloneable, IEquatable<DataWriterResourceLimitsQosPolicy>
    {
        /// <summary>
        /// Like every int and bool property here, this starts at 0 or false unless a constructor or
        /// the setter changes it. No setter checks ranges or that an initial_ value stays at or
        /// below its max_ partner.
        /// </summary>
        public int initial_concurrent_blocking_threads { get; set; } = default(int);

        public int max_concurrent_blocking_threads { get; set; } = default(int);

        public int max_remote_reader_filters { get; set; } = default(int);

        /// <summary>
        /// Specifies the initial number of pre-allocated batches to be used by this
        /// DataWriter.
        /// </summary>
        public int initial_batches { get; set; } = default(int);

        /// <summary>
        /// Specifies a maximum limit on the number of pre-allocated batches to be
        /// used by this DataWriter.
        /// </summary>
        public int max_batches { get; set; } = default(int);

        /// <summary>
        /// Specifies the maximum length of a cookie.
        /// </summary>
        public int cookie_max_length { get; set; } = default(int);

        /// <summary>
        /// Specifies how to select an entry of the instance resource pool when a new
        /// instance is written and the DataWriter has no more resources.
        /// 
        /// Default quality of service setting: UNREGISTERED_INSTANCE_REPLACEMENT
        /// </summary>
        public DataWriterResourceLimitsInstanceReplacementKind instance_replacement { get; set; } = default(DataWriterResourceLimitsInstanceReplacementKind);

        public bool replace_empty_instances { get; set; } = default(bool);

        public bool autoregister_instances { get; set; } = default(bool);

        public int initial_virtual_writers { get; set; } = default(int);

        public int max_virtual_writers { get; set; } = default(int);

        /// <summary>
        /// The maximum capacity provisioned for matching readers.
        /// </summary>
        public int max_remote_readers { get; set; } = default(int);

        public int max_app_ack_remote_readers { get; set; } = default(int);

        /// <summary>
        /// The initial value of the maximum number of active topic queries in a
        /// DataWriter
        /// </summary>
        public int initial_active_topic_queries { get; set; } = default(int);

        /// <summary>
        /// The hard limit of the maximum number of active topic queries in a
        /// DataWriter
        /// </summary>
        public int max_active_topic_queries { get; set; } = default(int);

        /// <summary>
        /// This policy controls how memory is allocated for buffers to hold writer
        /// data samples
        /// </summary>
        public AllocationSettings_t writer_loaned_sample_allocation { get; set; } = default(AllocationSettings_t);

        public bool initialize_writer_loaned_sample { get; set; } = default(bool);

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DataWriterResourceLimitsQosPolicy()
        {
            // The default constructor sets only these two properties, and every other one keeps
            // its initializer value of 0 or false. The enum is set explicitly, so the documented
            // default holds whatever numeric value that member has.
            this.instance_replacement = DataWriterResourceLimitsInstanceReplacementKind.UNREGISTERED_INSTANCE_REPLACEMENT;
            // Gives each default-built policy its own allocation-settings object, so two such
            // policies never share one.
            this.writer_loaned_sample_allocation = new AllocationSettings_t();
        }

        /// <summary>
        /// Initializing constructor.
        /// </summary>
        public DataWriterResourceLimitsQosPolicy(
        int initial_concurrent_blocking_threads,
        int max_concurrent_blocking_threads,
        int max_remote_reader_filters,
        int initial_batches,
        int max_batches,
        int cookie_max_length,
        DataWriterResourceLimitsInstanceReplacementKind instance_replacement,
        bool replace_empty_instances,
        bool autoregister_instances,
        int initial_virtual_writers,
        int max_virtual_writers,
        int max_remote_readers,
        int max_app_ack_remote_readers,
        int initial_active_topic_queries,
        int max_active_topic_queries,
        AllocationSettings_t writer_loaned_sample_allocation,
        bool initialize_writer_loaned_sample)
        {
            // Each argument is stored as given, with no validation. The allocation settings are
            // assigned directly here, while the copy constructor passes them through their own
            // copy constructor.
            this.initial_concurrent_blocking_threads = initial_concurrent_blocking_threads;
            this.max_concurrent_blocking_threads = max_concurrent_blocking_threads;
            this.max_remote_reader_filters = max_remote_reader_filters;
            this.initial_batches = initial_batches;
            this.max_batches = max_batches;
            this.cookie_max_length = cookie_max_length;
            this.instance_replacement = instance_replacement;
            this.replace_empty_instances = replace_empty_instances;
            this.autoregister_instances = autoregister_instances;
            this.initial_virtual_writers = initial_virtual_writers;
            this.max_virtual_writers = max_virtual_writers;
            this.max_remote_readers = max_remote_readers;
            this.max_app_ack_remote_readers = max_app_ack_remote_readers;
            this.initial_active_topic_queries = initial_active_topic_queries;
            this.max_active_topic_queries = max_active_topic_queries;
            this.writer_loaned_sample_allocation = writer_loaned_sample_allocation;
            this.initialize_writer_loaned_sample = initialize_writer_loaned_sample;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public DataWriterResourceLimitsQosPolicy(DataWriterResourceLimitsQosPolicy other)
        {
            // A null source returns before any assignment, so the result carries the property
            // initializers' values rather than the default constructor's. The enum then holds
            // default(DataWriterResourceLimitsInstanceReplacementKind) and the allocation settings
            // hold default(AllocationSettings_t).
            if (other == null)
            {
                return;
            }
            // The int, bool and enum properties are copied directly. Only the nested allocation
            // settings go through their own copy constructor, so the copy owns separate settings.
            this.initial_concurrent_blocking_threads = other.initial_concurrent_blocking_threads;
            this.max_concurrent_blocking_threads = other.max_concurrent_blocking_threads;
            this.max_remote_reader_filters = other.max_remote_reader_filters;
            this.initial_batches = other.initial_batches;
            this.max_batches = other.max_batches;
            this.cookie_max_length = other.cookie_max_length;
            this.instance_replacement = other.instance_replacement;
            this.replace_empty_instances = other.replace_empty_instances;
            this.autoregister_instances = other.autoregister_instances;
            this.initial_virtual_writers = other.initial_virtual_writers;
            this.max_virtual_writers = other.max_virtual_writers;
            this.max_remote_readers = other.max_remote_readers;
            this.max_app_ack_remote_readers = other.max_app_ack_remote_readers;
            this.initial_active_topic_queries = other.initial_active_topic_queries;
            this.max_active_topic_queries = other.max_active_topic_queries;
            this.writer_loaned_sample_allocation = new AllocationSettings_t(other.writer_loaned_sample_allocation);
            this.initialize_writer_loaned_sample = other.initialize_writer_loaned_sample;
        }

        /// <summary>
        /// Returns a new instance built by the copy constructor, typed as object as ICloneable
        /// requires, so callers cast it back to DataWriterResourceLimitsQosPolicy.
        /// </summary>
        public object Clone() => new DataWriterResourceLimitsQosPolicy(this);

        /// <summary>
        /// Folds every property into one System.HashCode in declaration order. Its seed is random
        /// per process, so the result is stable only within one run and must not be stored. Because
        /// every property has a setter, changing one after the instance is used as a dictionary or
        /// set key moves it to a different hash.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hash = default(System.HashCode);
            hash.Add(this.initial_concurrent_blocking_threads);
            hash.Add(this.max_concurrent_blocking_threads);
            hash.Add(this.max_remote_reader_filters);
            hash.Add(this.initial_batches);
            hash.Add(this.max_batches);
            hash.Add(this.cookie_max_length);
            hash.Add(this.instance_replacement);
            hash.Add(this.replace_empty_instances);
            hash.Add(this.autoregister_instances);
            hash.Add(this.initial_virtual_writers);
            hash.Add(this.max_virtual_writers);
            hash.Add(this.max_remote_readers);
            hash.Add(this.max_app_ack_remote_readers);
            hash.Add(this.initial_active_topic_queries);
            hash.Add(this.max_active_topic_queries);
            // The nested settings contribute through their own GetHashCode, and a null value adds
            // 0.
            hash.Add(this.writer_loaned_sample_allocation);
            hash.Add(this.initialize_writer_loaned_sample);
            return hash.ToHashCode();
        }

        /// <summary>
        /// A same-reference check gives a quick true. After that, every property is compared with
        /// &amp;&amp; in declaration order, stopping at the first mismatch, so two instances that
        /// differ only in initialize_writer_loaned_sample run every other comparison before
        /// returning false.
        /// </summary>
        public bool Equals(DataWriterResourceLimitsQosPolicy other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return this.initial_concurrent_blocking_threads.Equals(other.initial_concurrent_blocking_threads)
            && this.max_concurrent_blocking_threads.Equals(other.max_concurrent_blocking_threads)
            && this.max_remote_reader_filters.Equals(other.max_remote_reader_filters)
            && this.initial_batches.Equals(other.initial_batches)
            && this.max_batches.Equals(other.max_batches)
            && this.cookie_max_length.Equals(other.cookie_max_length)
            && this.instance_replacement.Equals(other.instance_replacement)
            && this.replace_empty_instances.Equals(other.replace_empty_instances)
            && this.autoregister_instances.Equals(other.autoregister_instances)
            && this.initial_virtual_writers.Equals(other.initial_virtual_writers)
            && this.max_virtual_writers.Equals(other.max_virtual_writers)
            && this.max_remote_readers.Equals(other.max_remote_readers)
            && this.max_app_ack_remote_readers.Equals(other.max_app_ack_remote_readers)
            && this.initial_active_topic_queries.Equals(other.initial_active_topic_queries)
            && this.max_active_topic_queries.Equals(other.max_active_topic_queries)
            && this.writer_loaned_sample_allocation.Equals(other.writer_loaned_sample_allocation)
            && this.initialize_writer_loaned_sample.Equals(other.initialize_writer_loaned_sample)
            ;
        }

        /// <summary>
        /// The as cast turns null, or any object that is not a DataWriterResourceLimitsQosPolicy,
        /// into null, and the typed overload then returns false.
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as DataWriterResourceLimitsQosPolicy);

        /// <summary>
        /// Formatting comes from the Support type's shared Instance, and this class holds no text
        /// layout of its own.
        /// </summary>
        public override string ToString() => DataWriterResourceLimitsQosPolicySupport.Instance.ToString(this);
    }
    #endregion // DataWriterResourceLimitsQosPolicy
}
