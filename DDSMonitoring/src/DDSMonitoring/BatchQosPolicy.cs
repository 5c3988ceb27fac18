/*
 * Holds batching settings as a value object with seven properties, which can be set directly,
 * filled from constructor arguments, or deep-copied from another instance. Clone goes through the
 * copy constructor, so the copy gets its own Duration_t objects and copies the scalar fields by
 * value. Equals compares all seven fields, and GetHashCode feeds the same seven into
 * System.HashCode, so the two stay consistent. ToString hands the formatting to
 * BatchQosPolicySupport.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
    public class BatchQosPolicy : IDataTransportType ,System.ICloneable,System.IEquatable<BatchQosPolicy>
    {
        public bool enable { get; set; }

        public int max_data_bytes { get; set; }

        public int max_meta_data_bytes { get; set; }

        public int max_samples { get; set; }

        public Duration_t max_flush_delay { get; set; }

        public Duration_t source_timestamp_resolution { get; set; }

        public bool thread_safe_write { get; set; }

        /// <summary>
        /// Gives both Duration_t properties fresh instances, so Equals and the copy constructor can
        /// dereference them. The remaining fields keep their zero or false defaults.
        /// </summary>
        public BatchQosPolicy() {
            max_flush_delay = new Duration_t();
            source_timestamp_resolution = new Duration_t();
        }

        /// <summary>
        /// Stores the given Duration_t references as they are, so later changes to those objects
        /// show through this policy.
        /// </summary>
        public BatchQosPolicy(
            bool enable,
            int max_data_bytes,
            int max_meta_data_bytes,
            int max_samples,
            Duration_t max_flush_delay,
            Duration_t source_timestamp_resolution,
            bool thread_safe_write) {
            this.enable = enable;
            this.max_data_bytes = max_data_bytes;
            this.max_meta_data_bytes = max_meta_data_bytes;
            this.max_samples = max_samples;
            this.max_flush_delay = max_flush_delay;
            this.source_timestamp_resolution = source_timestamp_resolution;
            this.thread_safe_write = thread_safe_write;
        }

        /// <summary>
        /// Makes a deep copy by rebuilding each Duration_t through its own copy constructor. A null
        /// source returns early, which leaves both Duration_t properties null instead of holding
        /// the instances the parameterless constructor makes.
        /// </summary>
        public BatchQosPolicy(BatchQosPolicy other) {
            if (other == null) {
                return;
            }
            enable = other.enable;
            max_data_bytes = other.max_data_bytes;
            max_meta_data_bytes = other.max_meta_data_bytes;
            max_samples = other.max_samples;
            max_flush_delay = new Duration_t(other.max_flush_delay);
            source_timestamp_resolution = new Duration_t(other.source_timestamp_resolution);
            thread_safe_write = other.thread_safe_write;
        }

        public object Clone() {
            return new BatchQosPolicy(this);
        }

        public override int GetHashCode() {
            var __h = new System.HashCode();
            __h.Add(enable);
            __h.Add(max_data_bytes);
            __h.Add(max_meta_data_bytes);
            __h.Add(max_samples);
            __h.Add(max_flush_delay);
            __h.Add(source_timestamp_resolution);
            __h.Add(thread_safe_write);
            return __h.ToHashCode();
        }

        public bool Equals(BatchQosPolicy other) {
            if (other == null) {
                return false;
            }
            if (object.ReferenceEquals(this, other)) {
                return true;
            }

            // Compares fields in declaration order and stops at the first mismatch. The Duration_t
            // comparisons call Equals on this instance's values, so those values must not be null
            // here.
            return
                enable.Equals(other.enable) &&
                max_data_bytes.Equals(other.max_data_bytes) &&
                max_meta_data_bytes.Equals(other.max_meta_data_bytes) &&
                max_samples.Equals(other.max_samples) &&
                max_flush_delay.Equals(other.max_flush_delay) &&
                source_timestamp_resolution.Equals(other.source_timestamp_resolution) &&
                thread_safe_write.Equals(other.thread_safe_write);
        }

        /// <summary>
        /// The "as" cast turns an object of any other type into null, and the typed overload
        /// answers null with false.
        /// </summary>
        public override bool Equals(object obj) {
            return Equals(obj as BatchQosPolicy);
        }

        public override string ToString() {
            return BatchQosPolicySupport.Instance.ToString(this);
        }
    }
}
