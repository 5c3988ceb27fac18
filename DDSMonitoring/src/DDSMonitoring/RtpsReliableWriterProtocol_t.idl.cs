/*
 * Holds a reliable-writer protocol configuration of twenty-nine properties: Int32 counts and
 * factors, booleans, and eleven Duration_t periods and delays. The parameterless constructor gives
 * each Duration_t property a fresh Duration_t and leaves numbers at 0 and flags false. The full
 * constructor takes all twenty-nine in declaration order and stores them as passed. The copy
 * constructor rebuilds every Duration_t through new Duration_t(...), copies the rest by value, and
 * is what Clone uses. Equals and GetHashCode visit the same twenty-nine properties in the same
 * order, and ToString hands formatting to RtpsReliableWriterProtocol_tSupport.Instance.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    public class RtpsReliableWriterProtocol_t : ICloneable, IEquatable<RtpsReliableWriterProtocol_t>, IDataTransportType
    {
        /// <summary>
        /// low_watermark and high_watermark are independent Int32 properties; nothing here requires
        /// low_watermark to stay at or below high_watermark.
        /// </summary>
        public System.Int32 low_watermark
        { 
            get;
            set;
        }

        public System.Int32 high_watermark
        { 
            get;
            set;
        }

        /// <summary>
        /// The four heartbeat periods are Duration_t objects. The parameterless constructor
        /// replaces them with new instances and the copy constructor rebuilds them, so their
        /// contents and units are governed by Duration_t.
        /// </summary>
        public Duration_t heartbeat_period
        { 
            get;
            set;
        }

        public Duration_t fast_heartbeat_period
        { 
            get;
            set;
        }

        public Duration_t late_joiner_heartbeat_period
        { 
            get;
            set;
        }

        public Duration_t virtual_heartbeat_period
        { 
            get;
            set;
        }

        /// <summary>
        /// samples_per_virtual_heartbeat, max_heartbeat_retries and heartbeats_per_max_samples are
        /// raw Int32 values with no range check, so zero or negative numbers are stored as given.
        /// </summary>
        public System.Int32 samples_per_virtual_heartbeat
        { 
            get;
            set;
        }

        public System.Int32 max_heartbeat_retries
        { 
            get;
            set;
        }

        /// <summary>
        /// Boolean flags such as this stay false under the parameterless constructor and after
        /// copying from null.
        /// </summary>
        public System.Boolean inactivate_nonprogressing_readers
        { 
            get;
            set;
        }

        public System.Int32 heartbeats_per_max_samples
        { 
            get;
            set;
        }

        /// <summary>
        /// min_nack_response_delay and max_nack_response_delay are separate Duration_t objects, and
        /// no ordering between them is enforced.
        /// </summary>
        public Duration_t min_nack_response_delay
        { 
            get;
            set;
        }

        public Duration_t max_nack_response_delay
        { 
            get;
            set;
        }

        public Duration_t nack_suppression_duration
        { 
            get;
            set;
        }

        /// <summary>
        /// This is an Int32 stored without bounds; the class ties it to no other property.
        /// </summary>
        public System.Int32 max_bytes_per_nack_response
        { 
            get;
            set;
        }

        /// <summary>
        /// The disable_positive_acks_ group holds three Duration_t values, two booleans and two
        /// Int32 factors. Like the rest, they are plain properties that are copied, compared and
        /// hashed one by one.
        /// </summary>
        public Duration_t disable_positive_acks_min_sample_keep_duration
        { 
            get;
            set;
        }

        public Duration_t disable_positive_acks_max_sample_keep_duration
        { 
            get;
            set;
        }

        public Duration_t disable_positive_acks_sample_min_separation
        { 
            get;
            set;
        }

        public System.Boolean disable_positive_acks_enable_adaptive_sample_keep_duration
        { 
            get;
            set;
        }

        public System.Boolean disable_positive_acks_enable_spin_wait
        { 
            get;
            set;
        }

        /// <summary>
        /// Both factors are raw Int32 values. This class never scales or divides by them, so a 0
        /// here raises nothing at this level.
        /// </summary>
        public System.Int32 disable_positive_acks_decrease_sample_keep_duration_factor
        { 
            get;
            set;
        }

        public System.Int32 disable_positive_acks_increase_sample_keep_duration_factor
        { 
            get;
            set;
        }

        /// <summary>
        /// min_send_window_size and max_send_window_Size are stored independently, with the second
        /// spelled with a capital S that callers must match. A minimum above the maximum is not
        /// rejected here.
        /// </summary>
        public System.Int32 min_send_window_size
        { 
            get;
            set;
        }

        public System.Int32 max_send_window_Size
        { 
            get;
            set;
        }

        /// <summary>
        /// send_window_update_period is the only Duration_t among the send-window settings, so
        /// among those settings only it gets a new instance in the parameterless and copy
        /// constructors.
        /// </summary>
        public Duration_t send_window_update_period
        { 
            get;
            set;
        }

        public System.Int32 send_window_increase_factor
        { 
            get;
            set;
        }

        public System.Int32 send_window_decrease_factor
        { 
            get;
            set;
        }

        public System.Boolean enable_multicast_periodic_heartbeat
        { 
            get;
            set;
        }

        public System.Int32 multicast_resend_threshold
        { 
            get;
            set;
        }

        public System.Boolean disable_repair_piggyback_heartbeat
        { 
            get;
            set;
        }

        /// <summary>
        /// Only the eleven Duration_t properties get explicit values here; the Int32 and bool
        /// properties keep 0 and false.
        /// </summary>
        public RtpsReliableWriterProtocol_t() 
        {

            heartbeat_period = new Duration_t();

            fast_heartbeat_period = new Duration_t();

            late_joiner_heartbeat_period = new Duration_t();

            virtual_heartbeat_period = new Duration_t();

            min_nack_response_delay = new Duration_t();

            max_nack_response_delay = new Duration_t();

            nack_suppression_duration = new Duration_t();

            disable_positive_acks_min_sample_keep_duration = new Duration_t();

            disable_positive_acks_max_sample_keep_duration = new Duration_t();

            disable_positive_acks_sample_min_separation = new Duration_t();

            send_window_update_period = new Duration_t();

        }

        /// <summary>
        /// Parameters follow property declaration order exactly, so positional calls must keep that
        /// order. The Duration_t arguments are stored as given, and if Duration_t is a reference
        /// type they stay shared with the caller.
        /// </summary>
        public RtpsReliableWriterProtocol_t(System.Int32 low_watermark, System.Int32 high_watermark, Duration_t heartbeat_period, Duration_t fast_heartbeat_period, Duration_t late_joiner_heartbeat_period, Duration_t virtual_heartbeat_period, System.Int32 samples_per_virtual_heartbeat, System.Int32 max_heartbeat_retries, System.Boolean inactivate_nonprogressing_readers, System.Int32 heartbeats_per_max_samples, Duration_t min_nack_response_delay, Duration_t max_nack_response_delay, Duration_t nack_suppression_duration, System.Int32 max_bytes_per_nack_response, Duration_t disable_positive_acks_min_sample_keep_duration, Duration_t disable_positive_acks_max_sample_keep_duration, Duration_t disable_positive_acks_sample_min_separation, System.Boolean disable_positive_acks_enable_adaptive_sample_keep_duration, System.Boolean disable_positive_acks_enable_spin_wait, System.Int32 disable_positive_acks_decrease_sample_keep_duration_factor, System.Int32 disable_positive_acks_increase_sample_keep_duration_factor, System.Int32 min_send_window_size, System.Int32 max_send_window_Size, Duration_t send_window_update_period, System.Int32 send_window_increase_factor, System.Int32 send_window_decrease_factor, System.Boolean enable_multicast_periodic_heartbeat, System.Int32 multicast_resend_threshold, System.Boolean disable_repair_piggyback_heartbeat) 
        { 
            this.low_watermark = low_watermark;

            this.high_watermark = high_watermark;

            this.heartbeat_period = heartbeat_period;

            this.fast_heartbeat_period = fast_heartbeat_period;

            this.late_joiner_heartbeat_period = late_joiner_heartbeat_period;

            this.virtual_heartbeat_period = virtual_heartbeat_period;

            this.samples_per_virtual_heartbeat = samples_per_virtual_heartbeat;

            this.max_heartbeat_retries = max_heartbeat_retries;

            this.inactivate_nonprogressing_readers = inactivate_nonprogressing_readers;

            this.heartbeats_per_max_samples = heartbeats_per_max_samples;

            this.min_nack_response_delay = min_nack_response_delay;

            this.max_nack_response_delay = max_nack_response_delay;

            this.nack_suppression_duration = nack_suppression_duration;

            this.max_bytes_per_nack_response = max_bytes_per_nack_response;

            this.disable_positive_acks_min_sample_keep_duration = disable_positive_acks_min_sample_keep_duration;

            this.disable_positive_acks_max_sample_keep_duration = disable_positive_acks_max_sample_keep_duration;

            this.disable_positive_acks_sample_min_separation = disable_positive_acks_sample_min_separation;

            this.disable_positive_acks_enable_adaptive_sample_keep_duration = disable_positive_acks_enable_adaptive_sample_keep_duration;

            this.disable_positive_acks_enable_spin_wait = disable_positive_acks_enable_spin_wait;

            this.disable_positive_acks_decrease_sample_keep_duration_factor = disable_positive_acks_decrease_sample_keep_duration_factor;

            this.disable_positive_acks_increase_sample_keep_duration_factor = disable_positive_acks_increase_sample_keep_duration_factor;

            this.min_send_window_size = min_send_window_size;

            this.max_send_window_Size = max_send_window_Size;

            this.send_window_update_period = send_window_update_period;

            this.send_window_increase_factor = send_window_increase_factor;

            this.send_window_decrease_factor = send_window_decrease_factor;

            this.enable_multicast_periodic_heartbeat = enable_multicast_periodic_heartbeat;

            this.multicast_resend_threshold = multicast_resend_threshold;

            this.disable_repair_piggyback_heartbeat = disable_repair_piggyback_heartbeat;

        }

        public RtpsReliableWriterProtocol_t(RtpsReliableWriterProtocol_t other)
        {
            // A null source returns before any assignment, so the Duration_t properties are not
            // given new instances as in the parameterless constructor and stay at their type
            // default.
            if (other == null) {
                return;
            }

            low_watermark = other.low_watermark;

            high_watermark = other.high_watermark;

            // Each Duration_t is rebuilt through Duration_t's copy constructor instead of taking
            // the source's reference. The Int32 and bool properties in between are copied by
            // value.
            heartbeat_period = new Duration_t(other.heartbeat_period);

            fast_heartbeat_period = new Duration_t(other.fast_heartbeat_period);

            late_joiner_heartbeat_period = new Duration_t(other.late_joiner_heartbeat_period);

            virtual_heartbeat_period = new Duration_t(other.virtual_heartbeat_period);

            samples_per_virtual_heartbeat = other.samples_per_virtual_heartbeat;

            max_heartbeat_retries = other.max_heartbeat_retries;

            inactivate_nonprogressing_readers = other.inactivate_nonprogressing_readers;

            heartbeats_per_max_samples = other.heartbeats_per_max_samples;

            min_nack_response_delay = new Duration_t(other.min_nack_response_delay);

            max_nack_response_delay = new Duration_t(other.max_nack_response_delay);

            nack_suppression_duration = new Duration_t(other.nack_suppression_duration);

            max_bytes_per_nack_response = other.max_bytes_per_nack_response;

            disable_positive_acks_min_sample_keep_duration = new Duration_t(other.disable_positive_acks_min_sample_keep_duration);

            disable_positive_acks_max_sample_keep_duration = new Duration_t(other.disable_positive_acks_max_sample_keep_duration);

            disable_positive_acks_sample_min_separation = new Duration_t(other.disable_positive_acks_sample_min_separation);

            disable_positive_acks_enable_adaptive_sample_keep_duration = other.disable_positive_acks_enable_adaptive_sample_keep_duration;

            disable_positive_acks_enable_spin_wait = other.disable_positive_acks_enable_spin_wait;

            disable_positive_acks_decrease_sample_keep_duration_factor = other.disable_positive_acks_decrease_sample_keep_duration_factor;

            disable_positive_acks_increase_sample_keep_duration_factor = other.disable_positive_acks_increase_sample_keep_duration_factor;

            min_send_window_size = other.min_send_window_size;

            max_send_window_Size = other.max_send_window_Size;

            // This is the last Duration_t copy; the remaining five properties are value types.
            send_window_update_period = new Duration_t(other.send_window_update_period);

            send_window_increase_factor = other.send_window_increase_factor;

            send_window_decrease_factor = other.send_window_decrease_factor;

            enable_multicast_periodic_heartbeat = other.enable_multicast_periodic_heartbeat;

            multicast_resend_threshold = other.multicast_resend_threshold;

            disable_repair_piggyback_heartbeat = other.disable_repair_piggyback_heartbeat;
        } 

        public object Clone()
        {
            // Clone is exactly the copy constructor, so it copies the Duration_t objects in the
            // same way.
            return new RtpsReliableWriterProtocol_t(this);
        }

        public override int GetHashCode()
        {
            // There are twenty-nine Add calls in declaration order, matching Equals.
            // System.HashCode uses a per-process random seed, so results differ between runs and
            // suit only in-memory lookups. Changing any property after insertion into a hash-based
            // collection changes this value.
            var hashCode = new System.HashCode();
            hashCode.Add(low_watermark);
            hashCode.Add(high_watermark);
            hashCode.Add(heartbeat_period);
            hashCode.Add(fast_heartbeat_period);
            hashCode.Add(late_joiner_heartbeat_period);
            hashCode.Add(virtual_heartbeat_period);
            hashCode.Add(samples_per_virtual_heartbeat);
            hashCode.Add(max_heartbeat_retries);
            hashCode.Add(inactivate_nonprogressing_readers);
            hashCode.Add(heartbeats_per_max_samples);
            hashCode.Add(min_nack_response_delay);
            hashCode.Add(max_nack_response_delay);
            hashCode.Add(nack_suppression_duration);
            hashCode.Add(max_bytes_per_nack_response);
            hashCode.Add(disable_positive_acks_min_sample_keep_duration);
            hashCode.Add(disable_positive_acks_max_sample_keep_duration);
            hashCode.Add(disable_positive_acks_sample_min_separation);
            hashCode.Add(disable_positive_acks_enable_adaptive_sample_keep_duration);
            hashCode.Add(disable_positive_acks_enable_spin_wait);
            hashCode.Add(disable_positive_acks_decrease_sample_keep_duration_factor);
            hashCode.Add(disable_positive_acks_increase_sample_keep_duration_factor);
            hashCode.Add(min_send_window_size);
            hashCode.Add(max_send_window_Size);
            hashCode.Add(send_window_update_period);
            hashCode.Add(send_window_increase_factor);
            hashCode.Add(send_window_decrease_factor);
            hashCode.Add(enable_multicast_periodic_heartbeat);
            hashCode.Add(multicast_resend_threshold);
            hashCode.Add(disable_repair_piggyback_heartbeat);
            return hashCode.ToHashCode();
        }

        public bool Equals(RtpsReliableWriterProtocol_t other)
        {
            // A null argument compares unequal, and a same-reference argument returns true before
            // any of the twenty-nine comparisons.
            if (other == null) {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // The && chain stops at the first mismatch. For example, two objects differing only in
            // multicast_resend_threshold pass twenty-seven checks and fail on the twenty-eighth.
            // The Duration_t properties compare through Duration_t.Equals, so its rule decides
            // whether equal periods held in different objects match.
            return low_watermark.Equals(other.low_watermark) && 
                   high_watermark.Equals(other.high_watermark) && 
                   heartbeat_period.Equals(other.heartbeat_period) && 
                   fast_heartbeat_period.Equals(other.fast_heartbeat_period) && 
                   late_joiner_heartbeat_period.Equals(other.late_joiner_heartbeat_period) && 
                   virtual_heartbeat_period.Equals(other.virtual_heartbeat_period) && 
                   samples_per_virtual_heartbeat.Equals(other.samples_per_virtual_heartbeat) && 
                   max_heartbeat_retries.Equals(other.max_heartbeat_retries) && 
                   inactivate_nonprogressing_readers.Equals(other.inactivate_nonprogressing_readers) && 
                   heartbeats_per_max_samples.Equals(other.heartbeats_per_max_samples) && 
                   min_nack_response_delay.Equals(other.min_nack_response_delay) && 
                   max_nack_response_delay.Equals(other.max_nack_response_delay) && 
                   nack_suppression_duration.Equals(other.nack_suppression_duration) && 
                   max_bytes_per_nack_response.Equals(other.max_bytes_per_nack_response) && 
                   disable_positive_acks_min_sample_keep_duration.Equals(other.disable_positive_acks_min_sample_keep_duration) && 
                   disable_positive_acks_max_sample_keep_duration.Equals(other.disable_positive_acks_max_sample_keep_duration) && 
                   disable_positive_acks_sample_min_separation.Equals(other.disable_positive_acks_sample_min_separation) && 
                   disable_positive_acks_enable_adaptive_sample_keep_duration.Equals(other.disable_positive_acks_enable_adaptive_sample_keep_duration) && 
                   disable_positive_acks_enable_spin_wait.Equals(other.disable_positive_acks_enable_spin_wait) && 
                   disable_positive_acks_decrease_sample_keep_duration_factor.Equals(other.disable_positive_acks_decrease_sample_keep_duration_factor) && 
                   disable_positive_acks_increase_sample_keep_duration_factor.Equals(other.disable_positive_acks_increase_sample_keep_duration_factor) && 
                   min_send_window_size.Equals(other.min_send_window_size) && 
                   max_send_window_Size.Equals(other.max_send_window_Size) && 
                   send_window_update_period.Equals(other.send_window_update_period) && 
                   send_window_increase_factor.Equals(other.send_window_increase_factor) && 
                   send_window_decrease_factor.Equals(other.send_window_decrease_factor) && 
                   enable_multicast_periodic_heartbeat.Equals(other.enable_multicast_periodic_heartbeat) && 
                   multicast_resend_threshold.Equals(other.multicast_resend_threshold) && 
                   disable_repair_piggyback_heartbeat.Equals(other.disable_repair_piggyback_heartbeat);
        }

        public override bool Equals(object obj) 
        {
            // Any object that is not an RtpsReliableWriterProtocol_t becomes null through as and
            // compares unequal.
            return Equals(obj as RtpsReliableWriterProtocol_t);
        }

        public override System.String ToString()
        {
            // Formatting is delegated to the shared RtpsReliableWriterProtocol_tSupport.Instance,
            // so this class holds no text layout of its own.
            return RtpsReliableWriterProtocol_tSupport.Instance.ToString(this);
        }
    }
}
