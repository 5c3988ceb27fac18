/*
 * Defines the monitoring data types that describe a writer's protocol counters, its reliable cache
 * events, the activity of reliable readers, and compression settings. Every class follows the same
 * pattern. A parameterless constructor sets up the nested members, a constructor takes every
 * field, and a copy constructor builds fresh nested instances. Clone goes through that copy
 * constructor. GetHashCode and Equals cover the same set of properties, so equal instances hash
 * alike as long as the nested types keep that rule too. ToString hands formatting to a matching
 * Support singleton, so the text layout is defined outside these classes.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DDSMonitoring
{
    /// <summary>
    /// Information about messages sent by a DataWriter as tracked
    /// by its current protocol (primarily reliability).
    /// </summary>
    public class DataWriterProtocolStatus : IEquatable<DataWriterProtocolStatus>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// Most scalar counters come in pairs: a running value and a matching _change value. This
        /// class only stores both. Nothing here computes one from the other, so whoever fills the
        /// object must keep the pair consistent.
        /// </summary>
        public long pushed_sample_count { get; set; }
        public long pushed_sample_count_change { get; set; }
        public long pushed_sample_bytes { get; set; }
        public long pushed_sample_bytes_change { get; set; }
        public long filtered_sample_count { get; set; }
        public long filtered_sample_count_change { get; set; }
        public long filtered_sample_bytes { get; set; }
        public long filtered_sample_bytes_change { get; set; }
        public long sent_heartbeat_count { get; set; }
        public long sent_heartbeat_count_change { get; set; }
        public long sent_heartbeat_bytes { get; set; }
        public long sent_heartbeat_bytes_change { get; set; }
        public long pulled_sample_count { get; set; }
        public long pulled_sample_count_change { get; set; }
        public long pulled_sample_bytes { get; set; }
        public long pulled_sample_bytes_change { get; set; }
        public long received_ack_count { get; set; }
        public long received_ack_count_change { get; set; }
        public long received_ack_bytes { get; set; }
        public long received_ack_bytes_change { get; set; }
        public long received_nack_count { get; set; }
        public long received_nack_count_change { get; set; }
        public long received_nack_bytes { get; set; }
        public long received_nack_bytes_change { get; set; }
        public long sent_gap_count { get; set; }
        public long sent_gap_count_change { get; set; }
        public long sent_gap_bytes { get; set; }
        public long sent_gap_bytes_change { get; set; }
        public long rejected_sample_count { get; set; }
        public long rejected_sample_count_change { get; set; }
        /// <summary>
        /// The only int among the scalar fields. The others are long, so its range stops at
        /// int.MaxValue.
        /// </summary>
        public int send_window_size { get; set; }
        /// <summary>
        /// The sequence-number and handle members are the only non-primitive properties.
        /// Constructors, copying, hashing and equality all treat them separately from the long
        /// counters.
        /// </summary>
        public SequenceNumber_t first_available_sequence_number { get; set; }
        public SequenceNumber_t last_available_sequence_number { get; set; }
        public SequenceNumber_t first_unacknowledged_sample_sequence_number { get; set; }
        public SequenceNumber_t first_available_sample_virtual_sequence_number { get; set; }
        public SequenceNumber_t last_available_sample_virtual_sequence_number { get; set; }
        public SequenceNumber_t first_unacknowledged_sample_virtual_sequence_number { get; set; }
        /// <summary>
        /// The one handle-typed member. The copy constructor and equality rely on its own
        /// constructor and Equals.
        /// </summary>
        public RENLAREXInstanceHandle first_unacknowledged_sample_subscription_handle { get; set; }
        public SequenceNumber_t first_unelapsed_keep_duration_sample_sequence_number { get; set; }
        /// <summary>
        /// Unlike the sample counters above, the fragment counters have no _change companion. Only
        /// the running values are kept.
        /// </summary>
        public long pushed_fragment_count { get; set; }
        public long pushed_fragment_bytes { get; set; }
        public long pulled_fragment_count { get; set; }
        public long pulled_fragment_bytes { get; set; }
        public long received_nack_fragment_count { get; set; }
        public long received_nack_fragment_bytes { get; set; }

        /// <summary>
        /// Sets up all eight nested members so that Equals and GetHashCode on a new instance have
        /// an object to work with. Every long and int counter stays at zero.
        /// </summary>
        public DataWriterProtocolStatus()
        {
            first_available_sequence_number = new SequenceNumber_t();
            last_available_sequence_number = new SequenceNumber_t();
            first_unacknowledged_sample_sequence_number = new SequenceNumber_t();
            first_available_sample_virtual_sequence_number = new SequenceNumber_t();
            last_available_sample_virtual_sequence_number = new SequenceNumber_t();
            first_unacknowledged_sample_virtual_sequence_number = new SequenceNumber_t();
            first_unacknowledged_sample_subscription_handle = new RENLAREXInstanceHandle();
            first_unelapsed_keep_duration_sample_sequence_number = new SequenceNumber_t();
        }

        /// <summary>
        /// Stores each argument as given. The nested sequence-number and handle arguments are
        /// assigned as passed, not rebuilt, so whatever the caller supplied becomes this object's
        /// member.
        /// </summary>
        public DataWriterProtocolStatus(
            long pushed_sample_count,
            long pushed_sample_count_change,
            long pushed_sample_bytes,
            long pushed_sample_bytes_change,
            long filtered_sample_count,
            long filtered_sample_count_change,
            long filtered_sample_bytes,
            long filtered_sample_bytes_change,
            long sent_heartbeat_count,
            long sent_heartbeat_count_change,
            long sent_heartbeat_bytes,
            long sent_heartbeat_bytes_change,
            long pulled_sample_count,
            long pulled_sample_count_change,
            long pulled_sample_bytes,
            long pulled_sample_bytes_change,
            long received_ack_count,
            long received_ack_count_change,
            long received_ack_bytes,
            long received_ack_bytes_change,
            long received_nack_count,
            long received_nack_count_change,
            long received_nack_bytes,
            long received_nack_bytes_change,
            long sent_gap_count,
            long sent_gap_count_change,
            long sent_gap_bytes,
            long sent_gap_bytes_change,
            long rejected_sample_count,
            long rejected_sample_count_change,
            int send_window_size,
            SequenceNumber_t first_available_sequence_number,
            SequenceNumber_t last_available_sequence_number,
            SequenceNumber_t first_unacknowledged_sample_sequence_number,
            SequenceNumber_t first_available_sample_virtual_sequence_number,
            SequenceNumber_t last_available_sample_virtual_sequence_number,
            SequenceNumber_t first_unacknowledged_sample_virtual_sequence_number,
            RENLAREXInstanceHandle first_unacknowledged_sample_subscription_handle,
            SequenceNumber_t first_unelapsed_keep_duration_sample_sequence_number,
            long pushed_fragment_count,
            long pushed_fragment_bytes,
            long pulled_fragment_count,
            long pulled_fragment_bytes,
            long received_nack_fragment_count,
            long received_nack_fragment_bytes)
        {
            // The this. prefix is required because every parameter has the same name as its
            // property. Without it, each line would assign the parameter to itself and leave the
            // property at zero.
            this.pushed_sample_count = pushed_sample_count;
            this.pushed_sample_count_change = pushed_sample_count_change;
            this.pushed_sample_bytes = pushed_sample_bytes;
            this.pushed_sample_bytes_change = pushed_sample_bytes_change;
            this.filtered_sample_count = filtered_sample_count;
            this.filtered_sample_count_change = filtered_sample_count_change;
            this.filtered_sample_bytes = filtered_sample_bytes;
            this.filtered_sample_bytes_change = filtered_sample_bytes_change;
            this.sent_heartbeat_count = sent_heartbeat_count;
            this.sent_heartbeat_count_change = sent_heartbeat_count_change;
            this.sent_heartbeat_bytes = sent_heartbeat_bytes;
            this.sent_heartbeat_bytes_change = sent_heartbeat_bytes_change;
            this.pulled_sample_count = pulled_sample_count;
            this.pulled_sample_count_change = pulled_sample_count_change;
            this.pulled_sample_bytes = pulled_sample_bytes;
            this.pulled_sample_bytes_change = pulled_sample_bytes_change;
            this.received_ack_count = received_ack_count;
            this.received_ack_count_change = received_ack_count_change;
            this.received_ack_bytes = received_ack_bytes;
            this.received_ack_bytes_change = received_ack_bytes_change;
            this.received_nack_count = received_nack_count;
            this.received_nack_count_change = received_nack_count_change;
            this.received_nack_bytes = received_nack_bytes;
            this.received_nack_bytes_change = received_nack_bytes_change;
            this.sent_gap_count = sent_gap_count;
            this.sent_gap_count_change = sent_gap_count_change;
            this.sent_gap_bytes = sent_gap_bytes;
            this.sent_gap_bytes_change = sent_gap_bytes_change;
            this.rejected_sample_count = rejected_sample_count;
            this.rejected_sample_count_change = rejected_sample_count_change;
            this.send_window_size = send_window_size;
            this.first_available_sequence_number = first_available_sequence_number;
            this.last_available_sequence_number = last_available_sequence_number;
            this.first_unacknowledged_sample_sequence_number = first_unacknowledged_sample_sequence_number;
            this.first_available_sample_virtual_sequence_number = first_available_sample_virtual_sequence_number;
            this.last_available_sample_virtual_sequence_number = last_available_sample_virtual_sequence_number;
            this.first_unacknowledged_sample_virtual_sequence_number = first_unacknowledged_sample_virtual_sequence_number;
            this.first_unacknowledged_sample_subscription_handle = first_unacknowledged_sample_subscription_handle;
            this.first_unelapsed_keep_duration_sample_sequence_number = first_unelapsed_keep_duration_sample_sequence_number;
            this.pushed_fragment_count = pushed_fragment_count;
            this.pushed_fragment_bytes = pushed_fragment_bytes;
            this.pulled_fragment_count = pulled_fragment_count;
            this.pulled_fragment_bytes = pulled_fragment_bytes;
            this.received_nack_fragment_count = received_nack_fragment_count;
            this.received_nack_fragment_bytes = received_nack_fragment_bytes;
        }

        /// <summary>
        /// Copy constructor used by Clone. Primitive counters are copied by value. Each nested
        /// member is rebuilt through its type's own constructor, so the new instance never holds
        /// the same nested reference as the source.
        /// </summary>
        public DataWriterProtocolStatus(DataWriterProtocolStatus other)
        {
            // With a null source, the constructor returns before any assignment. All counters stay
            // zero and the nested members stay at their type defaults, because the parameterless
            // constructor is not chained here.
            if (other == null)
            {
                return;
            }
            pushed_sample_count = other.pushed_sample_count;
            pushed_sample_count_change = other.pushed_sample_count_change;
            pushed_sample_bytes = other.pushed_sample_bytes;
            pushed_sample_bytes_change = other.pushed_sample_bytes_change;
            filtered_sample_count = other.filtered_sample_count;
            filtered_sample_count_change = other.filtered_sample_count_change;
            filtered_sample_bytes = other.filtered_sample_bytes;
            filtered_sample_bytes_change = other.filtered_sample_bytes_change;
            sent_heartbeat_count = other.sent_heartbeat_count;
            sent_heartbeat_count_change = other.sent_heartbeat_count_change;
            sent_heartbeat_bytes = other.sent_heartbeat_bytes;
            sent_heartbeat_bytes_change = other.sent_heartbeat_bytes_change;
            pulled_sample_count = other.pulled_sample_count;
            pulled_sample_count_change = other.pulled_sample_count_change;
            pulled_sample_bytes = other.pulled_sample_bytes;
            pulled_sample_bytes_change = other.pulled_sample_bytes_change;
            received_ack_count = other.received_ack_count;
            received_ack_count_change = other.received_ack_count_change;
            received_ack_bytes = other.received_ack_bytes;
            received_ack_bytes_change = other.received_ack_bytes_change;
            received_nack_count = other.received_nack_count;
            received_nack_count_change = other.received_nack_count_change;
            received_nack_bytes = other.received_nack_bytes;
            received_nack_bytes_change = other.received_nack_bytes_change;
            sent_gap_count = other.sent_gap_count;
            sent_gap_count_change = other.sent_gap_count_change;
            sent_gap_bytes = other.sent_gap_bytes;
            sent_gap_bytes_change = other.sent_gap_bytes_change;
            rejected_sample_count = other.rejected_sample_count;
            rejected_sample_count_change = other.rejected_sample_count_change;
            send_window_size = other.send_window_size;
            // Builds a new object from the source's value instead of sharing the source's
            // reference. Reassigning a nested property on either instance afterwards leaves the
            // other untouched.
            first_available_sequence_number = new SequenceNumber_t(other.first_available_sequence_number);
            last_available_sequence_number = new SequenceNumber_t(other.last_available_sequence_number);
            first_unacknowledged_sample_sequence_number = new SequenceNumber_t(other.first_unacknowledged_sample_sequence_number);
            first_available_sample_virtual_sequence_number = new SequenceNumber_t(other.first_available_sample_virtual_sequence_number);
            last_available_sample_virtual_sequence_number = new SequenceNumber_t(other.last_available_sample_virtual_sequence_number);
            first_unacknowledged_sample_virtual_sequence_number = new SequenceNumber_t(other.first_unacknowledged_sample_virtual_sequence_number);
            first_unacknowledged_sample_subscription_handle = new RENLAREXInstanceHandle(other.first_unacknowledged_sample_subscription_handle);
            first_unelapsed_keep_duration_sample_sequence_number = new SequenceNumber_t(other.first_unelapsed_keep_duration_sample_sequence_number);
            pushed_fragment_count = other.pushed_fragment_count;
            pushed_fragment_bytes = other.pushed_fragment_bytes;
            pulled_fragment_count = other.pulled_fragment_count;
            pulled_fragment_bytes = other.pulled_fragment_bytes;
            received_nack_fragment_count = other.received_nack_fragment_count;
            received_nack_fragment_bytes = other.received_nack_fragment_bytes;
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, typed as Object to satisfy ICloneable.
        /// Callers must cast the result back to DataWriterProtocolStatus.
        /// </summary>
        public Object Clone()
        {
            return new DataWriterProtocolStatus(this);
        }

        /// <summary>
        /// Folds every property, in declaration order, into a System.HashCode, matching the set of
        /// fields Equals compares. Equal instances therefore produce the same hash, provided the
        /// nested types keep their own hash and equality consistent.
        /// </summary>
        public override int GetHashCode()
        {
            // System.HashCode is seeded randomly per process, so the resulting values differ
            // between runs. They must not be stored or sent elsewhere for comparison.
            var __h = default(System.HashCode);
            __h.Add(pushed_sample_count);
            __h.Add(pushed_sample_count_change);
            __h.Add(pushed_sample_bytes);
            __h.Add(pushed_sample_bytes_change);
            __h.Add(filtered_sample_count);
            __h.Add(filtered_sample_count_change);
            __h.Add(filtered_sample_bytes);
            __h.Add(filtered_sample_bytes_change);
            __h.Add(sent_heartbeat_count);
            __h.Add(sent_heartbeat_count_change);
            __h.Add(sent_heartbeat_bytes);
            __h.Add(sent_heartbeat_bytes_change);
            __h.Add(pulled_sample_count);
            __h.Add(pulled_sample_count_change);
            __h.Add(pulled_sample_bytes);
            __h.Add(pulled_sample_bytes_change);
            __h.Add(received_ack_count);
            __h.Add(received_ack_count_change);
            __h.Add(received_ack_bytes);
            __h.Add(received_ack_bytes_change);
            __h.Add(received_nack_count);
            __h.Add(received_nack_count_change);
            __h.Add(received_nack_bytes);
            __h.Add(received_nack_bytes_change);
            __h.Add(sent_gap_count);
            __h.Add(sent_gap_count_change);
            __h.Add(sent_gap_bytes);
            __h.Add(sent_gap_bytes_change);
            __h.Add(rejected_sample_count);
            __h.Add(rejected_sample_count_change);
            __h.Add(send_window_size);
            // Nested members are hashed through their own GetHashCode. Changing any value inside
            // them, or any counter here, changes the result. An instance mutated while it serves
            // as a dictionary key or set member stays filed under its old hash.
            __h.Add(first_available_sequence_number);
            __h.Add(last_available_sequence_number);
            __h.Add(first_unacknowledged_sample_sequence_number);
            __h.Add(first_available_sample_virtual_sequence_number);
            __h.Add(last_available_sample_virtual_sequence_number);
            __h.Add(first_unacknowledged_sample_virtual_sequence_number);
            __h.Add(first_unacknowledged_sample_subscription_handle);
            __h.Add(first_unelapsed_keep_duration_sample_sequence_number);
            __h.Add(pushed_fragment_count);
            __h.Add(pushed_fragment_bytes);
            __h.Add(pulled_fragment_count);
            __h.Add(pulled_fragment_bytes);
            __h.Add(received_nack_fragment_count);
            __h.Add(received_nack_fragment_bytes);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Returns false for null and true at once for the same reference. Otherwise it compares
        /// all forty-five properties. Any single differing counter, such as pushed_sample_bytes of
        /// 100 against 101, makes the result false.
        /// </summary>
        public Boolean Equals(DataWriterProtocolStatus other)
        {
            if (other == null)
            {
                return false;
            }

            // This shortcut skips the long field comparison when both sides are the same object. A
            // clone is a different object, so comparing with a clone always goes through the full
            // comparison.
            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The && chain short-circuits, so the comparison stops at the first differing
            // property. The nested members are compared through their own Equals, called on this
            // instance's member.
            return pushed_sample_count.Equals(other.pushed_sample_count) && pushed_sample_count_change.Equals(other.pushed_sample_count_change) && pushed_sample_bytes.Equals(other.pushed_sample_bytes) && pushed_sample_bytes_change.Equals(other.pushed_sample_bytes_change) && filtered_sample_count.Equals(other.filtered_sample_count) && filtered_sample_count_change.Equals(other.filtered_sample_count_change) && filtered_sample_bytes.Equals(other.filtered_sample_bytes) && filtered_sample_bytes_change.Equals(other.filtered_sample_bytes_change) && sent_heartbeat_count.Equals(other.sent_heartbeat_count) && sent_heartbeat_count_change.Equals(other.sent_heartbeat_count_change) && sent_heartbeat_bytes.Equals(other.sent_heartbeat_bytes) && sent_heartbeat_bytes_change.Equals(other.sent_heartbeat_bytes_change) && pulled_sample_count.Equals(other.pulled_sample_count) && pulled_sample_count_change.Equals(other.pulled_sample_count_change) && pulled_sample_bytes.Equals(other.pulled_sample_bytes) && pulled_sample_bytes_change.Equals(other.pulled_sample_bytes_change) && received_ack_count.Equals(other.received_ack_count) && received_ack_count_change.Equals(other.received_ack_count_change) && received_ack_bytes.Equals(other.received_ack_bytes) && received_ack_bytes_change.Equals(other.received_ack_bytes_change) && received_nack_count.Equals(other.received_nack_count) && received_nack_count_change.Equals(other.received_nack_count_change) && received_nack_bytes.Equals(other.received_nack_bytes) && received_nack_bytes_change.Equals(other.received_nack_bytes_change) && sent_gap_count.Equals(other.sent_gap_count) && sent_gap_count_change.Equals(other.sent_gap_count_change) && sent_gap_bytes.Equals(other.sent_gap_bytes) && sent_gap_bytes_change.Equals(other.sent_gap_bytes_change) && rejected_sample_count.Equals(other.rejected_sample_count) && rejected_sample_count_change.Equals(other.rejected_sample_count_change) && send_window_size.Equals(other.send_window_size) && first_available_sequence_number.Equals(other.first_available_sequence_number) && last_available_sequence_number.Equals(other.last_available_sequence_number) && first_unacknowledged_sample_sequence_number.Equals(other.first_unacknowledged_sample_sequence_number) && first_available_sample_virtual_sequence_number.Equals(other.first_available_sample_virtual_sequence_number) && last_available_sample_virtual_sequence_number.Equals(other.last_available_sample_virtual_sequence_number) && first_unacknowledged_sample_virtual_sequence_number.Equals(other.first_unacknowledged_sample_virtual_sequence_number) && first_unacknowledged_sample_subscription_handle.Equals(other.first_unacknowledged_sample_subscription_handle) && first_unelapsed_keep_duration_sample_sequence_number.Equals(other.first_unelapsed_keep_duration_sample_sequence_number) && pushed_fragment_count.Equals(other.pushed_fragment_count) && pushed_fragment_bytes.Equals(other.pushed_fragment_bytes) && pulled_fragment_count.Equals(other.pulled_fragment_count) && pulled_fragment_bytes.Equals(other.pulled_fragment_bytes) && received_nack_fragment_count.Equals(other.received_nack_fragment_count) && received_nack_fragment_bytes.Equals(other.received_nack_fragment_bytes);
        }

        /// <summary>
        /// Uses as, so a null argument or an object of another type becomes null. The typed Equals
        /// then returns false for it.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as DataWriterProtocolStatus);
        }

        /// <summary>
        /// Formatting is handed to the shared DataWriterProtocolStatusSupport instance. The text
        /// shape is set there, not in this class.
        /// </summary>
        public override string ToString()
        {
            return DataWriterProtocolStatusSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Count of one kind of reliable writer cache event.
    /// </summary>
    public class ReliableWriterCacheEventCount : IEquatable<ReliableWriterCacheEventCount>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// The running count of one cache event and its paired change value. Both are int, so each
        /// stays within int range.
        /// </summary>
        public int total_count { get; set; }
        public int total_count_change { get; set; }

        /// <summary>
        /// Leaves both counts at zero. There are no nested members to set up.
        /// </summary>
        public ReliableWriterCacheEventCount()
        {
        }

        /// <summary>
        /// Stores the total and the change exactly as given. No relation between the two values is
        /// checked.
        /// </summary>
        public ReliableWriterCacheEventCount(int total_count, int total_count_change)
        {
            this.total_count = total_count;
            this.total_count_change = total_count_change;
        }

        /// <summary>
        /// With a null source, both counts stay zero. Otherwise both ints are copied, so the copy
        /// shares nothing with the source.
        /// </summary>
        public ReliableWriterCacheEventCount(ReliableWriterCacheEventCount other)
        {
            if (other == null)
            {
                return;
            }
            total_count = other.total_count;
            total_count_change = other.total_count_change;
        }

        /// <summary>
        /// Returns an independent copy typed as Object. Changing the copy's counts never affects
        /// the original.
        /// </summary>
        public Object Clone()
        {
            return new ReliableWriterCacheEventCount(this);
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares. For example, (total 3, change 1) always
        /// hashes alike within one process.
        /// </summary>
        public override int GetHashCode()
        {
            var __h = default(System.HashCode);
            __h.Add(total_count);
            __h.Add(total_count_change);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise both ints must match: (3,
        /// 1) equals (3, 1), but (3, 1) does not equal (3, 0).
        /// </summary>
        public Boolean Equals(ReliableWriterCacheEventCount other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return total_count.Equals(other.total_count) && total_count_change.Equals(other.total_count_change);
        }

        /// <summary>
        /// Casts with as, so any non-matching type or null yields false through the typed overload.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as ReliableWriterCacheEventCount);
        }

        /// <summary>
        /// Text formatting comes from the ReliableWriterCacheEventCountSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return ReliableWriterCacheEventCountSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Status indicating reliable writer cache changes.
    /// 
    ///             This status indicates reliable writer cache state transitions.
    ///             There are four possible transitions:
    ///             - Cache is no long empty ("cache available")
    ///             - Cache is no longer full ("cache not full")
    ///             - Unack'ed sample count drops below low watermark ("cache low watermark")
    ///             - Unack'ed sample count exceeds high watermark ("cache high watermark")
    ///         
    /// </summary>
    public class ReliableWriterCacheChangedStatus : IEquatable<ReliableWriterCacheChangedStatus>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// Number of times the reliable writer cache has become empty.
        /// 
        ///                 This count does not increment the first time that the cache is
        ///                 created. It must transition from non-empty to empty first.
        ///         
        /// </summary>
        public ReliableWriterCacheEventCount empty_reliable_writer_cache { get; set; }
        /// <summary>
        /// Number of times the reliable writer cache has become full.
        /// 
        ///                 This count does not increment when the DataWriter's
        ///                 WriterResourceLimits::max_samples is set to LENGTH_UNLIMITED since
        ///                 that would represent a cache that is never full.
        ///         
        /// </summary>
        public ReliableWriterCacheEventCount full_reliable_writer_cache { get; set; }
        /// <summary>
        /// Number of times the number of unacknowledged samples drops below
        ///                 the low watermark.
        ///                 
        ///                 This count does not increment when the DataWriter's
        ///                 ReliabilityQosPolicy has its low watermark set to 0.
        ///         
        /// </summary>
        public ReliableWriterCacheEventCount low_watermark_reliable_writer_cache { get; set; }
        /// <summary>
        /// Number of times the number of unacknowledged samples exceeds
        ///                 the high watermark.
        ///                 
        ///                 This count does not increment when the DataWriter's
        ///                 ReliabilityQoSPolicy has its high watermark set to LENGTH_UNLIMITED.
        ///         
        /// </summary>
        public ReliableWriterCacheEventCount high_watermark_reliable_writer_cache { get; set; }
        /// <summary>
        /// The current and peak counts are int. The replaced count is long. No code here keeps the
        /// peak at or above the current value.
        /// </summary>
        public int unacknowledged_sample_count { get; set; }
        public int unacknowledged_sample_count_peak { get; set; }
        /// <summary>
        /// The only long in this class. Every other scalar here is int.
        /// </summary>
        public long replaced_unacknowledged_sample_count { get; set; }

        /// <summary>
        /// Creates the four event counters, each starting at (0, 0), so Equals and GetHashCode have
        /// objects to use on a new instance.
        /// </summary>
        public ReliableWriterCacheChangedStatus()
        {
            empty_reliable_writer_cache = new ReliableWriterCacheEventCount();
            full_reliable_writer_cache = new ReliableWriterCacheEventCount();
            low_watermark_reliable_writer_cache = new ReliableWriterCacheEventCount();
            high_watermark_reliable_writer_cache = new ReliableWriterCacheEventCount();
        }

        /// <summary>
        /// The four event-count arguments are stored by reference. Changing one of those objects
        /// later through the caller's variable also changes this status.
        /// </summary>
        public ReliableWriterCacheChangedStatus(
            ReliableWriterCacheEventCount empty_reliable_writer_cache,
            ReliableWriterCacheEventCount full_reliable_writer_cache,
            ReliableWriterCacheEventCount low_watermark_reliable_writer_cache,
            ReliableWriterCacheEventCount high_watermark_reliable_writer_cache,
            int unacknowledged_sample_count,
            int unacknowledged_sample_count_peak,
            long replaced_unacknowledged_sample_count)
        {
            // The this. prefix separates each property from the parameter of the same name.
            // Without it, the assignment would only touch the parameter.
            this.empty_reliable_writer_cache = empty_reliable_writer_cache;
            this.full_reliable_writer_cache = full_reliable_writer_cache;
            this.low_watermark_reliable_writer_cache = low_watermark_reliable_writer_cache;
            this.high_watermark_reliable_writer_cache = high_watermark_reliable_writer_cache;
            this.unacknowledged_sample_count = unacknowledged_sample_count;
            this.unacknowledged_sample_count_peak = unacknowledged_sample_count_peak;
            this.replaced_unacknowledged_sample_count = replaced_unacknowledged_sample_count;
        }

        /// <summary>
        /// With a null source, the constructor returns at once. The four event-count properties
        /// then stay null, because the parameterless constructor is not chained, and the three
        /// scalars stay zero.
        /// </summary>
        public ReliableWriterCacheChangedStatus(ReliableWriterCacheChangedStatus other)
        {
            if (other == null)
            {
                return;
            }
            // Each event count is rebuilt through its copy constructor, which copies only ints.
            // After this, changing a count on the clone, such as
            // empty_reliable_writer_cache.total_count, leaves the source unchanged.
            empty_reliable_writer_cache = new ReliableWriterCacheEventCount(other.empty_reliable_writer_cache);
            full_reliable_writer_cache = new ReliableWriterCacheEventCount(other.full_reliable_writer_cache);
            low_watermark_reliable_writer_cache = new ReliableWriterCacheEventCount(other.low_watermark_reliable_writer_cache);
            high_watermark_reliable_writer_cache = new ReliableWriterCacheEventCount(other.high_watermark_reliable_writer_cache);
            unacknowledged_sample_count = other.unacknowledged_sample_count;
            unacknowledged_sample_count_peak = other.unacknowledged_sample_count_peak;
            replaced_unacknowledged_sample_count = other.replaced_unacknowledged_sample_count;
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, so the four nested event counts are
        /// separate objects from the source's.
        /// </summary>
        public Object Clone()
        {
            return new ReliableWriterCacheChangedStatus(this);
        }

        /// <summary>
        /// Nested event counts contribute through their own field-based GetHashCode. Two statuses
        /// with matching counts and scalars therefore hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var __h = default(System.HashCode);
            __h.Add(empty_reliable_writer_cache);
            __h.Add(full_reliable_writer_cache);
            __h.Add(low_watermark_reliable_writer_cache);
            __h.Add(high_watermark_reliable_writer_cache);
            __h.Add(unacknowledged_sample_count);
            __h.Add(unacknowledged_sample_count_peak);
            __h.Add(replaced_unacknowledged_sample_count);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise the four event counts are
        /// compared by their own Equals, then the three scalars.
        /// </summary>
        public Boolean Equals(ReliableWriterCacheChangedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Calls Equals on this instance's event-count members directly. The comparison is
            // field by field, so separately built counts with equal values compare equal.
            return empty_reliable_writer_cache.Equals(other.empty_reliable_writer_cache) && full_reliable_writer_cache.Equals(other.full_reliable_writer_cache) && low_watermark_reliable_writer_cache.Equals(other.low_watermark_reliable_writer_cache) && high_watermark_reliable_writer_cache.Equals(other.high_watermark_reliable_writer_cache) && unacknowledged_sample_count.Equals(other.unacknowledged_sample_count) && unacknowledged_sample_count_peak.Equals(other.unacknowledged_sample_count_peak) && replaced_unacknowledged_sample_count.Equals(other.replaced_unacknowledged_sample_count);
        }

        /// <summary>
        /// A null argument or a different type becomes null through as, and the typed overload
        /// returns false.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as ReliableWriterCacheChangedStatus);
        }

        /// <summary>
        /// Formatting comes from the ReliableWriterCacheChangedStatusSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return ReliableWriterCacheChangedStatusSupport.Instance.ToString(this);
        }
    }

    /// <summary>
    /// Status indicating that the activity level of reliable readers changed.
    /// 
    ///             This status indicates that given DataWriter began communicating with a
    ///             new reliable DataReader or that an existing DataReader became inactive.
    ///             The RENLAREXNdsSubscriptionMatchedStatus status indicates that the
    ///             DataWriter and a matching DataReader are able to communicate, but not
    ///             when their communication begins or ends. Applications can use
    ///             DataWriter::get_datareader_protocol_status() to determine whether the
    ///             communication is active.
    ///         
    /// </summary>
    public class ReliableReaderActivityChangedStatus : IEquatable<ReliableReaderActivityChangedStatus>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// Number of reliable DataReaders actively acknowledging samples.
        /// 
        ///                 This value includes reliable DataReaders that were once inactive,
        ///                 but that started acknowledging new samples. See active_count_change
        ///                 to determine the number of DataReaders that have transition from
        ///                 inactive to active.
        ///         
        /// </summary>
        public int active_count { get; set; }
        /// <summary>
        /// Number of reliable DataReaders that have been inactive too long.
        /// 
        ///                 This value can include reliable DataReaders that were once active, but
        ///                 that stopped acknowledging samples. In other words, a value greater than
        ///                 0 does not imply that all reliable DataReaders are inactive.
        ///                 
        ///                 To determine whether a DataWriter has been unsuccessful delivering a
        ///                 sample to a specific matching DataReader, use DataWriter::wait_for_acknowledgments()
        ///                 or subscribe to the publication_matched event.
        ///         
        /// </summary>
        public int inactive_count { get; set; }
        /// <summary>
        /// Change in the number of reliable DataReaders actively acknowledging sample.
        /// 
        ///                 If one reliable DataReader was previously inactive and becomes active,
        ///                 this field is incremented by 1. If one active DataReader becomes
        ///                 inactive, this field is decremented by 1.
        ///         
        /// </summary>
        public int active_count_change { get; set; }
        /// <summary>
        /// Change in the number of reliable DataReaders that are inactive. 
        /// 
        ///                 If an active DataReader becomes inactive, this field is incremented by
        ///                 1. If an inactive DataReader becomes active, this field is decremented
        ///                 by 1.
        ///         
        /// </summary>
        public int inactive_count_change { get; set; }
        /// <summary>
        /// Handle to the last DataReader that update this status.
        /// 
        ///                 If multiple reliable DataReaders become active or inactive before
        ///                 on_reliable_reader_activity_changed() executes, the full set of handles
        ///                 can be found using DataWriter::get_matched_subscriptions().
        ///         
        /// </summary>
        public RENLAREXInstanceHandle last_instance_handle { get; set; }

        /// <summary>
        /// Only the handle needs setting up. All four counts start at zero.
        /// </summary>
        public ReliableReaderActivityChangedStatus()
        {
            last_instance_handle = new RENLAREXInstanceHandle();
        }

        /// <summary>
        /// Stores the handle argument as given along with the four counts. No relation between the
        /// counts and their change values is enforced.
        /// </summary>
        public ReliableReaderActivityChangedStatus(
            int active_count,
            int inactive_count,
            int active_count_change,
            int inactive_count_change,
            RENLAREXInstanceHandle last_instance_handle)
        {
            // Each this. assignment targets the property rather than the parameter that shares its
            // name.
            this.active_count = active_count;
            this.inactive_count = inactive_count;
            this.active_count_change = active_count_change;
            this.inactive_count_change = inactive_count_change;
            this.last_instance_handle = last_instance_handle;
        }

        /// <summary>
        /// With a null source, the constructor returns early. The counts stay zero and
        /// last_instance_handle stays at its type default, since the parameterless constructor is
        /// not chained.
        /// </summary>
        public ReliableReaderActivityChangedStatus(ReliableReaderActivityChangedStatus other)
        {
            if (other == null)
            {
                return;
            }
            active_count = other.active_count;
            inactive_count = other.inactive_count;
            active_count_change = other.active_count_change;
            inactive_count_change = other.inactive_count_change;
            // The handle is rebuilt from the source's handle rather than sharing its reference.
            last_instance_handle = new RENLAREXInstanceHandle(other.last_instance_handle);
        }

        /// <summary>
        /// Returns a copy made by the copy constructor, typed as Object.
        /// </summary>
        public Object Clone()
        {
            return new ReliableReaderActivityChangedStatus(this);
        }

        /// <summary>
        /// Hashes the four counts and the handle, the same five properties that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var __h = default(System.HashCode);
            __h.Add(active_count);
            __h.Add(inactive_count);
            __h.Add(active_count_change);
            __h.Add(inactive_count_change);
            __h.Add(last_instance_handle);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise the four counts and the
        /// handle must all match.
        /// </summary>
        public Boolean Equals(ReliableReaderActivityChangedStatus other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The handle is compared with the static object.Equals, which returns true when both
            // are null and false when only one is. It calls the handle's Equals only when both are
            // present.
            return active_count.Equals(other.active_count) && inactive_count.Equals(other.inactive_count) && active_count_change.Equals(other.active_count_change) && inactive_count_change.Equals(other.inactive_count_change) && object.Equals(last_instance_handle, other.last_instance_handle);
        }

        /// <summary>
        /// Casts with as, so null or any other type ends up as a false result.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as ReliableReaderActivityChangedStatus);
        }

        /// <summary>
        /// Text formatting is provided by the ReliableReaderActivityChangedStatusSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return ReliableReaderActivityChangedStatusSupport.Instance.ToString(this);
        }
    }


    /// <summary>
    /// Bit mask of compression ids.
    /// 
    ///         Valid "compression id" values are defined in the namespace
    ///         NDDS_SERIALIZATION_COMPRESSION_ID_.
    /// </summary>
    public class CompressionIdMask : IEquatable<CompressionIdMask>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// A single unsigned value. Bit operations on it are left to callers, since this class adds
        /// none.
        /// </summary>
        public uint Value { get; set; }

        /// <summary>
        /// Value stays 0, which means no bits are set.
        /// </summary>
        public CompressionIdMask()
        {
        }

        /// <summary>
        /// Stores the mask as given. No bits are checked against any known set.
        /// </summary>
        public CompressionIdMask(uint Value)
        {
            this.Value = Value;
        }

        /// <summary>
        /// With a null source, Value stays 0. Otherwise the uint is copied, so the copy is fully
        /// independent.
        /// </summary>
        public CompressionIdMask(CompressionIdMask other)
        {
            if (other == null)
            {
                return;
            }
            Value = other.Value;
        }

        /// <summary>
        /// Returns an independent copy typed as Object. Changing its Value never affects the
        /// original.
        /// </summary>
        public Object Clone()
        {
            return new CompressionIdMask(this);
        }

        /// <summary>
        /// Hashes only Value, so two masks with Value 5 produce the same hash within one process.
        /// </summary>
        public override int GetHashCode()
        {
            var __h = default(System.HashCode);
            __h.Add(Value);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Masks are equal exactly when their Value fields match. A mask of 5 equals another mask
        /// of 5, but not a mask of 4.
        /// </summary>
        public Boolean Equals(CompressionIdMask other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return Value.Equals(other.Value);
        }

        /// <summary>
        /// A null argument or a different type yields false through the typed overload.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as CompressionIdMask);
        }

        /// <summary>
        /// Formatting comes from the CompressionIdMaskSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return CompressionIdMaskSupport.Instance.ToString(this);
        }
    }
    
    /// <summary>
    /// Compression settings for DataWriters and DataReaders.
    /// 
    ///         This struct is used to set serialization/deserialization rules for
    ///         DataWriters and DataReaders. You can set serialization settings that use
    ///         a compression level as well as a minimum size threshold for compression.
    /// </summary>
    public class CompressionSettings_t : IEquatable<CompressionSettings_t>, ICloneable, IDataTransportType
    {
        /// <summary>
        /// Controls which compression IDs are allowed for a reader
        ///                 that supports compression.
        ///                 
        ///                 For example, a reader can set the mask to allow only compression id
        ///                 #NDDS_SERIALIZATION_COMPRESSION_ID_LZ4_MEDIUM and
        ///                 #NDDS_SERIALIZATION_COMPRESSION_ID_RLE, which would reject
        ///                 any packets from writers that used any other compression method.
        /// </summary>
        public uint compression_ids { get; set; }
        /// <summary>
        /// Controls how much compression writer attempts before sending
        ///                 packet.
        ///                 
        ///                 This field can be useful to tradeoff between compression time and
        ///                 bandwidth usage. The minimum value is NDDS_SERIALIZATION_COMPRESSION_LEVEL_DEFAULT
        ///                 which uses the default level for each compression library.
        ///         
        /// </summary>
        public uint writer_compression_level { get; set; }
        /// <summary>
        /// The minimum serialized size (bytes) before a fragment will be
        ///                 compressed.
        ///                 
        ///                 Fragments with a smaller size will not be compressed. If this is set to
        ///                 0, the default value, then the packet will be compressed every time
        ///                 unless compression is disabled.
        ///         
        /// </summary>
        public int writer_compression_threshold { get; set; }

        /// <summary>
        /// All three settings stay 0.
        /// </summary>
        public CompressionSettings_t()
        {
        }

        /// <summary>
        /// Stores the three settings as given. No range is checked for the level or the threshold.
        /// </summary>
        public CompressionSettings_t(uint compression_ids, uint writer_compression_level, int writer_compression_threshold)
        {
            this.compression_ids = compression_ids;
            this.writer_compression_level = writer_compression_level;
            this.writer_compression_threshold = writer_compression_threshold;
        }

        /// <summary>
        /// With a null source, all three settings stay 0. Otherwise the three values are copied, so
        /// the copy is independent of the source.
        /// </summary>
        public CompressionSettings_t(CompressionSettings_t other)
        {
            if (other == null)
            {
                return;
            }
            compression_ids = other.compression_ids;
            writer_compression_level = other.writer_compression_level;
            writer_compression_threshold = other.writer_compression_threshold;
        }

        /// <summary>
        /// Returns an independent copy typed as Object.
        /// </summary>
        public Object Clone()
        {
            return new CompressionSettings_t(this);
        }

        /// <summary>
        /// Hashes the ids, the level and the threshold, matching the three fields that Equals
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            var __h = default(System.HashCode);
            __h.Add(compression_ids);
            __h.Add(writer_compression_level);
            __h.Add(writer_compression_threshold);
            return __h.ToHashCode();
        }

        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise all three settings must
        /// match, so a threshold of 0 against 1 makes otherwise identical settings unequal.
        /// </summary>
        public Boolean Equals(CompressionSettings_t other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return compression_ids.Equals(other.compression_ids) && writer_compression_level.Equals(other.writer_compression_level) && writer_compression_threshold.Equals(other.writer_compression_threshold);
        }

        /// <summary>
        /// A null argument or a different type yields false through the typed overload.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return Equals(obj as CompressionSettings_t);
        }

        /// <summary>
        /// Text formatting is provided by the CompressionSettings_tSupport singleton.
        /// </summary>
        public override string ToString()
        {
            return CompressionSettings_tSupport.Instance.ToString(this);
        }
    }

}
