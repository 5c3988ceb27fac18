/*
 * Holds six fragmentation settings, two booleans and four Int32 counts, as a mutable record with
 * field-by-field copy, equality and hashing. Every property is a value type, so the copy
 * constructor's assignments give a fully independent copy. The parameterless constructor leaves
 * all counts at 0 and both flags false. Equals and GetHashCode cover the same six properties in
 * the same order, and ToString is handed to
 * DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport.Instance.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class DiscoveryBuiltinReaderFragmentationResourceLimits_t : ICloneable, IEquatable<DiscoveryBuiltinReaderFragmentationResourceLimits_t>, IDataTransportType
    {
        /// <summary>
        /// No property checks its value, so negative counts, or initial_fragmented_samples above
        /// max_fragmented_samples, are stored as given.
        /// </summary>
        public System.Boolean disable_fragmentation_support
        { 
            get;
            set;
        }

        public System.Int32 max_fragmented_samples
        { 
            get;
            set;
        }

        public System.Int32 initial_fragmented_samples
        { 
            get;
            set;
        }

        public System.Int32 max_fragmented_samples_per_remote_writer
        { 
            get;
            set;
        }

        public System.Int32 max_fragments_per_sample
        { 
            get;
            set;
        }

        public System.Boolean dynamically_allocate_fragmented_samples
        { 
            get;
            set;
        }

        public DiscoveryBuiltinReaderFragmentationResourceLimits_t() 
        {

        }

        /// <summary>
        /// Arguments map one to one onto the properties in declaration order and are stored without
        /// range checks.
        /// </summary>
        public DiscoveryBuiltinReaderFragmentationResourceLimits_t(System.Boolean disable_fragmentation_support, System.Int32 max_fragmented_samples, System.Int32 initial_fragmented_samples, System.Int32 max_fragmented_samples_per_remote_writer, System.Int32 max_fragments_per_sample, System.Boolean dynamically_allocate_fragmented_samples) 
        { 
            this.disable_fragmentation_support = disable_fragmentation_support;

            this.max_fragmented_samples = max_fragmented_samples;

            this.initial_fragmented_samples = initial_fragmented_samples;

            this.max_fragmented_samples_per_remote_writer = max_fragmented_samples_per_remote_writer;

            this.max_fragments_per_sample = max_fragments_per_sample;

            this.dynamically_allocate_fragmented_samples = dynamically_allocate_fragmented_samples;

        }

        public DiscoveryBuiltinReaderFragmentationResourceLimits_t(DiscoveryBuiltinReaderFragmentationResourceLimits_t other)
        {
            // A null source yields the same all-default object as the parameterless constructor,
            // with zeros and false.
            if (other == null) {
                return;
            }

            disable_fragmentation_support = other.disable_fragmentation_support;

            max_fragmented_samples = other.max_fragmented_samples;

            initial_fragmented_samples = other.initial_fragmented_samples;

            max_fragmented_samples_per_remote_writer = other.max_fragmented_samples_per_remote_writer;

            max_fragments_per_sample = other.max_fragments_per_sample;

            dynamically_allocate_fragmented_samples = other.dynamically_allocate_fragmented_samples;
        } 

        public object Clone()
        {
            // Because every property is a value type, the clone shares no state with this
            // instance.
            return new DiscoveryBuiltinReaderFragmentationResourceLimits_t(this);
        }

        public override int GetHashCode()
        {
            // The hash inputs mirror Equals. System.HashCode is seeded per process, so these
            // values are not stable across runs.
            var hashCode = new System.HashCode();
            hashCode.Add(disable_fragmentation_support);
            hashCode.Add(max_fragmented_samples);
            hashCode.Add(initial_fragmented_samples);
            hashCode.Add(max_fragmented_samples_per_remote_writer);
            hashCode.Add(max_fragments_per_sample);
            hashCode.Add(dynamically_allocate_fragmented_samples);
            return hashCode.ToHashCode();
        }

        public bool Equals(DiscoveryBuiltinReaderFragmentationResourceLimits_t other)
        {
            // Null is never equal, and an identical reference returns true before any property is
            // read.
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // Compares the six values in declaration order and stops at the first mismatch. For
            // example, two objects differing only in max_fragments_per_sample pass four checks and
            // fail on the fifth.
            return disable_fragmentation_support.Equals(other.disable_fragmentation_support) && 
                   max_fragmented_samples.Equals(other.max_fragmented_samples) && 
                   initial_fragmented_samples.Equals(other.initial_fragmented_samples) && 
                   max_fragmented_samples_per_remote_writer.Equals(other.max_fragmented_samples_per_remote_writer) && 
                   max_fragments_per_sample.Equals(other.max_fragments_per_sample) && 
                   dynamically_allocate_fragmented_samples.Equals(other.dynamically_allocate_fragmented_samples);
        }

        public override bool Equals(object obj) 
        {
            // Objects of other types turn into null through as and compare unequal.
            return Equals(obj as DiscoveryBuiltinReaderFragmentationResourceLimits_t);
        }

        public override System.String ToString()
        {
            // Formatting is delegated to the shared Support instance.
            return DiscoveryBuiltinReaderFragmentationResourceLimits_tSupport.Instance.ToString(this);
        }
    }
}
