/*
 * Holds a reader's resource limits, which are twenty-four integer counts, three flags, an
 * allocation-settings object and an instance-replacement settings object, as a mutable value
 * object that can be copied, compared and hashed by content. No value is checked, so negative
 * counts, or an initial count above its matching max, pass through unchanged. The parameterless
 * constructor leaves counts at zero and flags false but allocates the two nested objects. The full
 * constructor keeps the references passed in, and the copy constructor that Clone relies on
 * rebuilds both nested objects. Equals and GetHashCode visit all twenty-nine properties in the
 * same order.
 */
using System;
using Omg.Types;
using Renlarex.Types;
using Omg.Types.Support;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class DataReaderResourceLimitsQosPolicy : IDataTransportType ,ICloneable ,IEquatable<DataReaderResourceLimitsQosPolicy>
    {
        /// <summary>
        /// Count limits are plain ints stored exactly as assigned. Nothing here clamps or validates
        /// them, so a value such as -1 or int.MaxValue is kept and compared like any other.
        /// </summary>
        public int max_remote_writers{ get ; set ; }
        public int max_remote_writers_per_instance{ get ; set ; }
        public int max_samples_per_remote_writer{ get ; set ; }
        public int max_infos{ get ; set ; }
        public int initial_remote_writers{ get ; set ; }
        public int initial_remote_writers_per_instance{ get ; set ; }
        public int initial_infos{ get ; set ; }
        public int initial_outstanding_reads{ get ; set ; }
        public int max_outstanding_reads{ get ; set ; }
        public int max_samples_per_read{ get ; set ; }
        public bool disable_fragmentation_support{ get ; set ; }
        public int max_fragmented_samples{ get ; set ; }
        public int initial_fragmented_samples{ get ; set ; }
        public int max_fragmented_samples_per_remote_writer{ get ; set ; }
        public int max_fragments_per_sample{ get ; set ; }
        public bool dynamically_allocate_fragmented_samples{ get ; set ; }
        public int max_total_instances{ get ; set ; }
        public int max_remote_virtual_writers{ get ; set ; }
        public int intial_remote_virtual_writers{ get ; set ; }
        public int max_remote_virtual_writers_per_instance{ get ; set ; }
        public int initial_remote_virtual_writers_per_instance{ get ; set ; }
        public int max_remote_writers_per_sample{ get ; set ; }
        public int max_query_condition_filters{ get ; set ; }
        public int max_app_ack_response_length{ get ; set ; }
        public bool keep_minimum_state_for_instances{ get ; set ; }
        public int initial_topic_queries{ get ; set ; }
        public int max_topic_queries{ get ; set ; }
        /// <summary>
        /// This property can be null after the full constructor receives null or after copying from
        /// a null source. The parameterless constructor always allocates it.
        /// </summary>
        public AllocationSettings_t shmem_ref_transfer_mode_attached_segment_allocation{ get ; set ; }
        /// <summary>
        /// Its three removal kinds take part in Equals and GetHashCode through that class's own
        /// value-based members. Two policies holding separately built but identical replacement
        /// settings therefore still compare equal.
        /// </summary>
        public DDS_DataReaderResourceLimitsInstanceReplacementSettings instance_replacement{ get ; set ; }


        /// <summary>
        /// Example: after this constructor max_total_instances is 0,
        /// keep_minimum_state_for_instances is false, and instance_replacement holds
        /// NO_INSTANCE_REMOVAL for alive, disposed and no-writers instances.
        /// </summary>
        public DataReaderResourceLimitsQosPolicy() {
this.shmem_ref_transfer_mode_attached_segment_allocation = new AllocationSettings_t();
this.instance_replacement = new DDS_DataReaderResourceLimitsInstanceReplacementSettings();
        }


        /// <summary>
        /// There are twenty-nine positional arguments, twenty-four of them int, so a misplaced
        /// argument compiles without complaint. Their order matches the property order used by
        /// Equals and GetHashCode.
        /// </summary>
        public DataReaderResourceLimitsQosPolicy(
            int max_remote_writers, 
            int max_remote_writers_per_instance, 
            int max_samples_per_remote_writer, 
            int max_infos, 
            int initial_remote_writers, 
            int initial_remote_writers_per_instance, 
            int initial_infos, 
            int initial_outstanding_reads, 
            int max_outstanding_reads, 
            int max_samples_per_read, 
            bool disable_fragmentation_support, 
            int max_fragmented_samples, 
            int initial_fragmented_samples, 
            int max_fragmented_samples_per_remote_writer, 
            int max_fragments_per_sample, 
            bool dynamically_allocate_fragmented_samples, 
            int max_total_instances, 
            int max_remote_virtual_writers, 
            int intial_remote_virtual_writers, 
            int max_remote_virtual_writers_per_instance, 
            int initial_remote_virtual_writers_per_instance, 
            int max_remote_writers_per_sample, 
            int max_query_condition_filters, 
            int max_app_ack_response_length, 
            bool keep_minimum_state_for_instances, 
            int initial_topic_queries, 
            int max_topic_queries, 
            AllocationSettings_t shmem_ref_transfer_mode_attached_segment_allocation, 
            DDS_DataReaderResourceLimitsInstanceReplacementSettings instance_replacement)
        {
            this.max_remote_writers = max_remote_writers;
            this.max_remote_writers_per_instance = max_remote_writers_per_instance;
            this.max_samples_per_remote_writer = max_samples_per_remote_writer;
            this.max_infos = max_infos;
            this.initial_remote_writers = initial_remote_writers;
            this.initial_remote_writers_per_instance = initial_remote_writers_per_instance;
            this.initial_infos = initial_infos;
            this.initial_outstanding_reads = initial_outstanding_reads;
            this.max_outstanding_reads = max_outstanding_reads;
            this.max_samples_per_read = max_samples_per_read;
            this.disable_fragmentation_support = disable_fragmentation_support;
            this.max_fragmented_samples = max_fragmented_samples;
            this.initial_fragmented_samples = initial_fragmented_samples;
            this.max_fragmented_samples_per_remote_writer = max_fragmented_samples_per_remote_writer;
            this.max_fragments_per_sample = max_fragments_per_sample;
            this.dynamically_allocate_fragmented_samples = dynamically_allocate_fragmented_samples;
            this.max_total_instances = max_total_instances;
            this.max_remote_virtual_writers = max_remote_virtual_writers;
            this.intial_remote_virtual_writers = intial_remote_virtual_writers;
            this.max_remote_virtual_writers_per_instance = max_remote_virtual_writers_per_instance;
            this.initial_remote_virtual_writers_per_instance = initial_remote_virtual_writers_per_instance;
            this.max_remote_writers_per_sample = max_remote_writers_per_sample;
            this.max_query_condition_filters = max_query_condition_filters;
            this.max_app_ack_response_length = max_app_ack_response_length;
            this.keep_minimum_state_for_instances = keep_minimum_state_for_instances;
            this.initial_topic_queries = initial_topic_queries;
            this.max_topic_queries = max_topic_queries;
            // Both objects are stored by reference, not copied. instance_replacement has settable
            // properties, so a change made through the caller's reference also changes this
            // policy.
            this.shmem_ref_transfer_mode_attached_segment_allocation = shmem_ref_transfer_mode_attached_segment_allocation;
            this.instance_replacement = instance_replacement;
        }

        public DataReaderResourceLimitsQosPolicy(DataReaderResourceLimitsQosPolicy other)
        {
            // A null source returns at once. Every count stays 0, every flag false and both nested
            // objects null, unlike after the parameterless constructor.
            if (other == null) {
                return;
            }
            
            // Value-typed properties are copied directly, so the copy's counts and flags are
            // independent of the source.
            this.max_remote_writers = other.max_remote_writers;
            this.max_remote_writers_per_instance = other.max_remote_writers_per_instance;
            this.max_samples_per_remote_writer = other.max_samples_per_remote_writer;
            this.max_infos = other.max_infos;
            this.initial_remote_writers = other.initial_remote_writers;
            this.initial_remote_writers_per_instance = other.initial_remote_writers_per_instance;
            this.initial_infos = other.initial_infos;
            this.initial_outstanding_reads = other.initial_outstanding_reads;
            this.max_outstanding_reads = other.max_outstanding_reads;
            this.max_samples_per_read = other.max_samples_per_read;
            this.disable_fragmentation_support = other.disable_fragmentation_support;
            this.max_fragmented_samples = other.max_fragmented_samples;
            this.initial_fragmented_samples = other.initial_fragmented_samples;
            this.max_fragmented_samples_per_remote_writer = other.max_fragmented_samples_per_remote_writer;
            this.max_fragments_per_sample = other.max_fragments_per_sample;
            this.dynamically_allocate_fragmented_samples = other.dynamically_allocate_fragmented_samples;
            this.max_total_instances = other.max_total_instances;
            this.max_remote_virtual_writers = other.max_remote_virtual_writers;
            this.intial_remote_virtual_writers = other.intial_remote_virtual_writers;
            this.max_remote_virtual_writers_per_instance = other.max_remote_virtual_writers_per_instance;
            this.initial_remote_virtual_writers_per_instance = other.initial_remote_virtual_writers_per_instance;
            this.max_remote_writers_per_sample = other.max_remote_writers_per_sample;
            this.max_query_condition_filters = other.max_query_condition_filters;
            this.max_app_ack_response_length = other.max_app_ack_response_length;
            this.keep_minimum_state_for_instances = other.keep_minimum_state_for_instances;
            this.initial_topic_queries = other.initial_topic_queries;
            this.max_topic_queries = other.max_topic_queries;
            // Nested objects are rebuilt rather than shared. If other.instance_replacement is
            // null, its copy constructor returns early, and this copy gets a new settings object
            // with every removal kind at the enum's zero value instead of null.
            this.shmem_ref_transfer_mode_attached_segment_allocation = new AllocationSettings_t(other.shmem_ref_transfer_mode_attached_segment_allocation);
            this.instance_replacement = new DDS_DataReaderResourceLimitsInstanceReplacementSettings(other.instance_replacement);
        }

        /// <summary>
        /// Clone goes through the copy constructor, so the result shares neither nested object with
        /// the original. Callers cast the returned object.
        /// </summary>
        public object Clone() {
            return new DataReaderResourceLimitsQosPolicy(this);
        }

        /// <summary>
        /// The hash is built from the same twenty-nine values that Equals compares, in the same
        /// order. All properties are settable, so changing a policy while it sits in a dictionary
        /// or set changes its hash.
        /// </summary>
        override public int GetHashCode() {
            var _hash = new System.HashCode();
            _hash.Add(max_remote_writers);
            _hash.Add(max_remote_writers_per_instance);
            _hash.Add(max_samples_per_remote_writer);
            _hash.Add(max_infos);
            _hash.Add(initial_remote_writers);
            _hash.Add(initial_remote_writers_per_instance);
            _hash.Add(initial_infos);
            _hash.Add(initial_outstanding_reads);
            _hash.Add(max_outstanding_reads);
            _hash.Add(max_samples_per_read);
            _hash.Add(disable_fragmentation_support);
            _hash.Add(max_fragmented_samples);
            _hash.Add(initial_fragmented_samples);
            _hash.Add(max_fragmented_samples_per_remote_writer);
            _hash.Add(max_fragments_per_sample);
            _hash.Add(dynamically_allocate_fragmented_samples);
            _hash.Add(max_total_instances);
            _hash.Add(max_remote_virtual_writers);
            _hash.Add(intial_remote_virtual_writers);
            _hash.Add(max_remote_virtual_writers_per_instance);
            _hash.Add(initial_remote_virtual_writers_per_instance);
            _hash.Add(max_remote_writers_per_sample);
            _hash.Add(max_query_condition_filters);
            _hash.Add(max_app_ack_response_length);
            _hash.Add(keep_minimum_state_for_instances);
            _hash.Add(initial_topic_queries);
            _hash.Add(max_topic_queries);
            _hash.Add(shmem_ref_transfer_mode_attached_segment_allocation);
            _hash.Add(instance_replacement);
            return _hash.ToHashCode();        
        }
        /// <summary>
        /// A null argument returns false and the same reference returns true. Otherwise each
        /// property is checked in declaration order until one differs.
        /// </summary>
        public bool Equals(DataReaderResourceLimitsQosPolicy other) {
            if (other == null) {
                return false;
            }

            if ((object)this == (object)other) {
                return true;
            }

            
            // Example: two policies that are equal except for max_topic_queries, 8 against 16,
            // pass the first twenty-six checks and return false at the max_topic_queries line.
            if (!this.max_remote_writers.Equals(other.max_remote_writers)) { return false;}
            if (!this.max_remote_writers_per_instance.Equals(other.max_remote_writers_per_instance)) { return false;}
            if (!this.max_samples_per_remote_writer.Equals(other.max_samples_per_remote_writer)) { return false;}
            if (!this.max_infos.Equals(other.max_infos)) { return false;}
            if (!this.initial_remote_writers.Equals(other.initial_remote_writers)) { return false;}
            if (!this.initial_remote_writers_per_instance.Equals(other.initial_remote_writers_per_instance)) { return false;}
            if (!this.initial_infos.Equals(other.initial_infos)) { return false;}
            if (!this.initial_outstanding_reads.Equals(other.initial_outstanding_reads)) { return false;}
            if (!this.max_outstanding_reads.Equals(other.max_outstanding_reads)) { return false;}
            if (!this.max_samples_per_read.Equals(other.max_samples_per_read)) { return false;}
            if (!this.disable_fragmentation_support.Equals(other.disable_fragmentation_support)) { return false;}
            if (!this.max_fragmented_samples.Equals(other.max_fragmented_samples)) { return false;}
            if (!this.initial_fragmented_samples.Equals(other.initial_fragmented_samples)) { return false;}
            if (!this.max_fragmented_samples_per_remote_writer.Equals(other.max_fragmented_samples_per_remote_writer)) { return false;}
            if (!this.max_fragments_per_sample.Equals(other.max_fragments_per_sample)) { return false;}
            if (!this.dynamically_allocate_fragmented_samples.Equals(other.dynamically_allocate_fragmented_samples)) { return false;}
            if (!this.max_total_instances.Equals(other.max_total_instances)) { return false;}
            if (!this.max_remote_virtual_writers.Equals(other.max_remote_virtual_writers)) { return false;}
            if (!this.intial_remote_virtual_writers.Equals(other.intial_remote_virtual_writers)) { return false;}
            if (!this.max_remote_virtual_writers_per_instance.Equals(other.max_remote_virtual_writers_per_instance)) { return false;}
            if (!this.initial_remote_virtual_writers_per_instance.Equals(other.initial_remote_virtual_writers_per_instance)) { return false;}
            if (!this.max_remote_writers_per_sample.Equals(other.max_remote_writers_per_sample)) { return false;}
            if (!this.max_query_condition_filters.Equals(other.max_query_condition_filters)) { return false;}
            if (!this.max_app_ack_response_length.Equals(other.max_app_ack_response_length)) { return false;}
            if (!this.keep_minimum_state_for_instances.Equals(other.keep_minimum_state_for_instances)) { return false;}
            if (!this.initial_topic_queries.Equals(other.initial_topic_queries)) { return false;}
            if (!this.max_topic_queries.Equals(other.max_topic_queries)) { return false;}
            // Nested comparisons call the nested types' own Equals. For instance_replacement that
            // compares its three removal kinds.
            if (!this.shmem_ref_transfer_mode_attached_segment_allocation.Equals(other.shmem_ref_transfer_mode_attached_segment_allocation)) { return false;}
            if (!this.instance_replacement.Equals(other.instance_replacement)) { return false;}
            
            return true;
        }

        /// <summary>
        /// Any argument that is not a DataReaderResourceLimitsQosPolicy becomes null through the as
        /// cast and compares unequal.
        /// </summary>
        public override bool Equals(Object obj) {
            return Equals(obj as DataReaderResourceLimitsQosPolicy);
        }

        /// <summary>
        /// Text formatting is done by the support singleton, not by this class.
        /// </summary>
        public override string ToString() {
            return DataReaderResourceLimitsQosPolicySupport.Instance.ToString(this);
        }
    }
}                    
