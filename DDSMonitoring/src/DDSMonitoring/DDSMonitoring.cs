/*
 * Holds the monitoring status structures as mutable classes: one counter record for a data
 * reader's cache, one for a reader's protocol traffic, one for a data writer's cache, and the
 * two-part sequence number that the reader protocol record nests three times. Each class has the
 * same members: an empty constructor, a constructor taking every field in declaration order, a
 * copy constructor that Clone builds on, a field-by-field Equals with a GetHashCode over the same
 * fields, and a ToString handed to a matching Support type's Instance. Instances share no state
 * with each other, and no method needs another to run first. When a field is added, the full
 * constructor, copy constructor, Equals and GetHashCode must all gain it together, or copies and
 * comparisons start to disagree.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring {
/// <summary>
/// This class represents the strongly typed equivalent of the Connext DDS type 'DDS::DataReaderCacheStatus'.
/// </summary>
public class DataReaderCacheStatus : IDataTransportType , ICloneable, IEquatable<DataReaderCacheStatus>
{
    /// <summary>
    /// Every counter in this record is a 64-bit long and starts at 0 through default(long). The
    /// class stores whatever it is given, so nothing ties a peak to its current value and nothing
    /// rejects negative numbers.
    /// </summary>
    public long sample_count_peak { get; set; } = default(long);

    public long sample_count { get; set; } = default(long);

    public long old_source_timestamp_dropped_sample_count { get; set; } = default(long);

    public long tolerance_source_timestamp_dropped_sample_count { get; set; } = default(long);

    public long ownership_dropped_sample_count { get; set; } = default(long);

    public long content_filter_dropped_sample_count { get; set; } = default(long);

    public long time_based_filter_dropped_sample_count { get; set; } = default(long);

    public long expired_dropped_sample_count { get; set; } = default(long);

    public long virtual_duplicate_dropped_sample_count { get; set; } = default(long);

    public long replaced_dropped_sample_count { get; set; } = default(long);

    public long writer_removed_batch_sample_dropped_sample_count { get; set; } = default(long);

    public long total_samples_dropped_by_instance_replacement { get; set; } = default(long);

    public long alive_instance_count { get; set; } = default(long);

    public long alive_instance_count_peak { get; set; } = default(long);

    public long no_writers_instance_count { get; set; } = default(long);

    public long no_writers_instance_count_peak { get; set; } = default(long);

    public long disposed_instance_count { get; set; } = default(long);

    public long disposed_instance_count_peak { get; set; } = default(long);

    public long detached_instance_count { get; set; } = default(long);

    public long detached_instance_count_peak { get; set; } = default(long);

    public long compressed_sample_count { get; set; } = default(long);

    /// <summary>
    /// Leaves all 21 counters at 0, so two instances built this way are Equal and give the same
    /// hash.
    /// </summary>
    public DataReaderCacheStatus() { }

    /// <summary>
    /// Takes all 21 counters by position in the order the properties are declared. Every parameter
    /// is a long, so swapping two arguments still compiles and stores values under the wrong names.
    /// Named arguments keep the mapping visible at the call site.
    /// </summary>
    public DataReaderCacheStatus(
        long sample_count_peak,
        long sample_count,
        long old_source_timestamp_dropped_sample_count,
        long tolerance_source_timestamp_dropped_sample_count,
        long ownership_dropped_sample_count,
        long content_filter_dropped_sample_count,
        long time_based_filter_dropped_sample_count,
        long expired_dropped_sample_count,
        long virtual_duplicate_dropped_sample_count,
        long replaced_dropped_sample_count,
        long writer_removed_batch_sample_dropped_sample_count,
        long total_samples_dropped_by_instance_replacement,
        long alive_instance_count,
        long alive_instance_count_peak,
        long no_writers_instance_count,
        long no_writers_instance_count_peak,
        long disposed_instance_count,
        long disposed_instance_count_peak,
        long detached_instance_count,
        long detached_instance_count_peak,
        long compressed_sample_count)
    {
        // The "this." prefix is needed on each line because the parameters share the property
        // names; without it each parameter would be assigned to itself and the property would stay
        // 0.
        this.sample_count_peak = sample_count_peak;
        this.sample_count = sample_count;
        this.old_source_timestamp_dropped_sample_count = old_source_timestamp_dropped_sample_count;
        this.tolerance_source_timestamp_dropped_sample_count = tolerance_source_timestamp_dropped_sample_count;
        this.ownership_dropped_sample_count = ownership_dropped_sample_count;
        this.content_filter_dropped_sample_count = content_filter_dropped_sample_count;
        this.time_based_filter_dropped_sample_count = time_based_filter_dropped_sample_count;
        this.expired_dropped_sample_count = expired_dropped_sample_count;
        this.virtual_duplicate_dropped_sample_count = virtual_duplicate_dropped_sample_count;
        this.replaced_dropped_sample_count = replaced_dropped_sample_count;
        this.writer_removed_batch_sample_dropped_sample_count =
            writer_removed_batch_sample_dropped_sample_count;
        this.total_samples_dropped_by_instance_replacement =
            total_samples_dropped_by_instance_replacement;
        this.alive_instance_count = alive_instance_count;
        this.alive_instance_count_peak = alive_instance_count_peak;
        this.no_writers_instance_count = no_writers_instance_count;
        this.no_writers_instance_count_peak = no_writers_instance_count_peak;
        this.disposed_instance_count = disposed_instance_count;
        this.disposed_instance_count_peak = disposed_instance_count_peak;
        this.detached_instance_count = detached_instance_count;
        this.detached_instance_count_peak = detached_instance_count_peak;
        this.compressed_sample_count = compressed_sample_count;
    }

    /// <summary>
    /// Copy constructor that creates a deep copy of the given instance
    /// </summary>
    public DataReaderCacheStatus(DataReaderCacheStatus other)
    {
        // A null source is not treated as an error. The constructor returns early and the new
        // instance keeps every counter at 0, so copying null gives a zeroed record rather than an
        // exception.
        if (other == null)
        {
            return;
        }
        // Every field is a long, so plain assignment already produces an independent copy; there
        // are no nested objects that need their own copying here.
        sample_count_peak = other.sample_count_peak;
        sample_count = other.sample_count;
        old_source_timestamp_dropped_sample_count = other.old_source_timestamp_dropped_sample_count;
        tolerance_source_timestamp_dropped_sample_count =
            other.tolerance_source_timestamp_dropped_sample_count;
        ownership_dropped_sample_count = other.ownership_dropped_sample_count;
        content_filter_dropped_sample_count = other.content_filter_dropped_sample_count;
        time_based_filter_dropped_sample_count = other.time_based_filter_dropped_sample_count;
        expired_dropped_sample_count = other.expired_dropped_sample_count;
        virtual_duplicate_dropped_sample_count = other.virtual_duplicate_dropped_sample_count;
        replaced_dropped_sample_count = other.replaced_dropped_sample_count;
        writer_removed_batch_sample_dropped_sample_count =
            other.writer_removed_batch_sample_dropped_sample_count;
        total_samples_dropped_by_instance_replacement =
            other.total_samples_dropped_by_instance_replacement;
        alive_instance_count = other.alive_instance_count;
        alive_instance_count_peak = other.alive_instance_count_peak;
        no_writers_instance_count = other.no_writers_instance_count;
        no_writers_instance_count_peak = other.no_writers_instance_count_peak;
        disposed_instance_count = other.disposed_instance_count;
        disposed_instance_count_peak = other.disposed_instance_count_peak;
        detached_instance_count = other.detached_instance_count;
        detached_instance_count_peak = other.detached_instance_count_peak;
        compressed_sample_count = other.compressed_sample_count;
    }

    /// <summary>
    /// Returns object, as ICloneable requires, so callers must cast back. The result is a separate
    /// instance that is Equal to the source and shares nothing with it, because the copy
    /// constructor copies only value-type counters.
    /// </summary>
    public object Clone()
    {
        return new DataReaderCacheStatus(this);
    }



    /// <summary>
    /// Feeds the same 21 fields that Equals compares into System.HashCode, so equal instances
    /// always hash alike. Every property is settable, so changing one after the instance is used as
    /// a dictionary key or placed in a hash set leaves it filed under its old hash, and lookups
    /// stop finding it.
    /// </summary>
    public override int GetHashCode()
    {
        // The combined value depends on the order of the Add calls and on a per-process random
        // seed, so these hashes must not be stored or compared across program runs.
        var hashCode = new HashCode();
        hashCode.Add(sample_count_peak);
        hashCode.Add(sample_count);
        hashCode.Add(old_source_timestamp_dropped_sample_count);
        hashCode.Add(tolerance_source_timestamp_dropped_sample_count);
        hashCode.Add(ownership_dropped_sample_count);
        hashCode.Add(content_filter_dropped_sample_count);
        hashCode.Add(time_based_filter_dropped_sample_count);
        hashCode.Add(expired_dropped_sample_count);
        hashCode.Add(virtual_duplicate_dropped_sample_count);
        hashCode.Add(replaced_dropped_sample_count);
        hashCode.Add(writer_removed_batch_sample_dropped_sample_count);
        hashCode.Add(total_samples_dropped_by_instance_replacement);
        hashCode.Add(alive_instance_count);
        hashCode.Add(alive_instance_count_peak);
        hashCode.Add(no_writers_instance_count);
        hashCode.Add(no_writers_instance_count_peak);
        hashCode.Add(disposed_instance_count);
        hashCode.Add(disposed_instance_count_peak);
        hashCode.Add(detached_instance_count);
        hashCode.Add(detached_instance_count_peak);
        hashCode.Add(compressed_sample_count);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Two distinct instances are equal only when each of the 21 counters matches; there is no
    /// tolerance and no field is skipped.
    /// </summary>
    public bool Equals(DataReaderCacheStatus other)
    {
        // The class defines no == operator, so this is a plain reference check, and a null
        // argument yields false instead of an exception.
        if (other == null)
        {
            return false;
        }
        // This shortcut for comparing an instance with itself skips the 21 comparisons; the result
        // is the same either way.
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // The && chain stops at the first counter that differs, so the order affects only speed.
        // For example, two records that differ only in compressed_sample_count, 3 against 4, run
        // through all 20 earlier comparisons before returning false.
        return sample_count_peak.Equals(other.sample_count_peak) && sample_count.Equals(other.sample_count) && old_source_timestamp_dropped_sample_count.Equals(other.old_source_timestamp_dropped_sample_count) && tolerance_source_timestamp_dropped_sample_count.Equals(other.tolerance_source_timestamp_dropped_sample_count) && ownership_dropped_sample_count.Equals(other.ownership_dropped_sample_count) && content_filter_dropped_sample_count.Equals(other.content_filter_dropped_sample_count) && time_based_filter_dropped_sample_count.Equals(other.time_based_filter_dropped_sample_count) && expired_dropped_sample_count.Equals(other.expired_dropped_sample_count) && virtual_duplicate_dropped_sample_count.Equals(other.virtual_duplicate_dropped_sample_count) && replaced_dropped_sample_count.Equals(other.replaced_dropped_sample_count) && writer_removed_batch_sample_dropped_sample_count.Equals(other.writer_removed_batch_sample_dropped_sample_count) && total_samples_dropped_by_instance_replacement.Equals(other.total_samples_dropped_by_instance_replacement) && alive_instance_count.Equals(other.alive_instance_count) && alive_instance_count_peak.Equals(other.alive_instance_count_peak) && no_writers_instance_count.Equals(other.no_writers_instance_count) && no_writers_instance_count_peak.Equals(other.no_writers_instance_count_peak) && disposed_instance_count.Equals(other.disposed_instance_count) && disposed_instance_count_peak.Equals(other.disposed_instance_count_peak) && detached_instance_count.Equals(other.detached_instance_count) && detached_instance_count_peak.Equals(other.detached_instance_count_peak) && compressed_sample_count.Equals(other.compressed_sample_count);
    }

    /// <summary>
    /// The as-cast turns null and objects of any other type into null, which the typed Equals
    /// reports as false. An instance of a derived class still passes the cast and is compared on
    /// these 21 fields alone.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as DataReaderCacheStatus);
    }

    /// <summary>
    /// Conversion to human readable string
    /// </summary>
    public override string ToString()
    {
        // The text layout comes from DataReaderCacheStatusSupport's Instance, so any change to the
        // printed form belongs there and not in this class.
        return DataReaderCacheStatusSupport.Instance.ToString(this);
    }
}

/// <summary>
/// This class represents the strongly typed equivalent of the Connext DDS type 'DDS::SequenceNumber_t'.
/// </summary>
public class SequenceNumber_t : IDataTransportType , ICloneable, IEquatable<SequenceNumber_t>
{
    /// <summary>
    /// This is the upper, signed half of the sequence number. Together with low it forms one 64-bit
    /// value; for example, high 1 and low 5 stand for 1 × 4294967296 + 5 = 4294967301.
    /// </summary>
    public int high { get; set; } = default(int);

    /// <summary>
    /// This is the lower half, unsigned so that it covers 0 through 4294967295. The class never
    /// combines the two halves, so callers must do any arithmetic or ordering on whole sequence
    /// numbers themselves.
    /// </summary>
    public uint low { get; set; } = default(uint);

    /// <summary>
    /// Both halves start at 0, which gives sequence number zero.
    /// </summary>
    public SequenceNumber_t() { }

    /// <summary>
    /// Stores both halves exactly as given, with no range check or normalisation.
    /// </summary>
    public SequenceNumber_t(
        int high,
        uint low)
    {
        this.high = high;
        this.low = low;
    }

    /// <summary>
    /// Copy constructor that creates a deep copy of the given instance
    /// </summary>
    public SequenceNumber_t(SequenceNumber_t other)
    {
        // A null source leaves high and low at 0 instead of throwing. The reader protocol record's
        // copy constructor depends on this: when a source sequence number is null, the copy gets a
        // zeroed pair.
        if (other == null)
        {
            return;
        }
        high = other.high;
        low = other.low;
    }

    /// <summary>
    /// Goes through the copy constructor, so the clone is a new pair holding the same two values,
    /// returned as object.
    /// </summary>
    public object Clone()
    {
        return new SequenceNumber_t(this);
    }



    /// <summary>
    /// Hashes the two halves in the same order Equals compares them, so equal pairs always produce
    /// equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(high);
        hashCode.Add(low);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Equality is checked half by half. For example, high 0 with low 4294967295 and high 1 with
    /// low 0 are unequal, even though the numbers they stand for are one apart.
    /// </summary>
    public bool Equals(SequenceNumber_t other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return high.Equals(other.high) && low.Equals(other.low);
    }

    /// <summary>
    /// The as-cast maps null and objects of any other type to null, so they compare unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as SequenceNumber_t);
    }

    /// <summary>
    /// Conversion to human readable string
    /// </summary>
    public override string ToString()
    {
        // The printed form comes from SequenceNumber_tSupport's Instance.
        return SequenceNumber_tSupport.Instance.ToString(this);
    }
}

/// <summary>
/// This class represents the strongly typed equivalent of the Connext DDS type 'DDS::DataReaderProtocolStatus'.
/// </summary>
public class DataReaderProtocolStatus : IDataTransportType , ICloneable, IEquatable<DataReaderProtocolStatus>
{
    /// <summary>
    /// Most of this record comes in pairs: a running total and a matching _change counter for each
    /// message kind. The class treats each one as an independent long and computes nothing between
    /// them.
    /// </summary>
    public long received_sample_count { get; set; } = default(long);

    public long received_sample_count_change { get; set; } = default(long);

    public long received_sample_bytes { get; set; } = default(long);

    public long received_sample_bytes_change { get; set; } = default(long);

    public long duplicate_sample_count { get; set; } = default(long);

    public long duplicate_sample_count_change { get; set; } = default(long);

    public long duplicate_sample_bytes { get; set; } = default(long);

    public long duplicate_sample_bytes_change { get; set; } = default(long);

    public long filtered_sample_count { get; set; } = default(long);

    public long filtered_sample_count_change { get; set; } = default(long);

    public long filtered_sample_bytes { get; set; } = default(long);

    public long filtered_sample_bytes_change { get; set; } = default(long);

    public long received_heartbeat_count { get; set; } = default(long);

    public long received_heartbeat_count_change { get; set; } = default(long);

    public long received_heartbeat_bytes { get; set; } = default(long);

    public long received_heartbeat_bytes_change { get; set; } = default(long);

    public long sent_ack_count { get; set; } = default(long);

    public long sent_ack_count_change { get; set; } = default(long);

    public long sent_ack_bytes { get; set; } = default(long);

    public long sent_ack_bytes_change { get; set; } = default(long);

    public long sent_nack_count { get; set; } = default(long);

    public long sent_nack_count_change { get; set; } = default(long);

    public long sent_nack_bytes { get; set; } = default(long);

    public long sent_nack_bytes_change { get; set; } = default(long);

    public long received_gap_count { get; set; } = default(long);

    public long received_gap_count_change { get; set; } = default(long);

    public long received_gap_bytes { get; set; } = default(long);

    public long received_gap_bytes_change { get; set; } = default(long);

    public long rejected_sample_count { get; set; } = default(long);

    public long rejected_sample_count_change { get; set; } = default(long);

    /// <summary>
    /// The three sequence numbers are reference-type members, unlike the counters. Each constructor
    /// below handles them differently, so check each one before relying on them being non-null or
    /// unshared.
    /// </summary>
    public SequenceNumber_t first_available_sample_sequence_number { get; set; }

    public SequenceNumber_t last_available_sample_sequence_number { get; set; }

    public SequenceNumber_t last_committed_sample_sequence_number { get; set; }

    /// <summary>
    /// This is the only 32-bit counter in the record; Equals and GetHashCode handle it like the
    /// others.
    /// </summary>
    public int uncommitted_sample_count { get; set; } = default(int);

    public long out_of_range_rejected_sample_count { get; set; } = default(long);

    public long received_fragment_count { get; set; } = default(long);

    public long dropped_fragment_count { get; set; } = default(long);

    public long reassembled_sample_count { get; set; } = default(long);

    public long sent_nack_fragment_count { get; set; } = default(long);

    public long sent_nack_fragment_bytes { get; set; } = default(long);

    /// <summary>
    /// Unlike the other empty constructors, this one allocates three zeroed SequenceNumber_t
    /// objects. A fresh instance therefore has non-null sequence numbers, which Equals calls into
    /// directly.
    /// </summary>
    public DataReaderProtocolStatus()
    {
        first_available_sample_sequence_number = new SequenceNumber_t();

        last_available_sample_sequence_number = new SequenceNumber_t();

        last_committed_sample_sequence_number = new SequenceNumber_t();

    }

    /// <summary>
    /// Takes all 40 values in declaration order. The 37 numeric parameters are longs apart from one
    /// int, so misordered arguments compile without complaint; named arguments keep the mapping
    /// readable.
    /// </summary>
    public DataReaderProtocolStatus(
        long received_sample_count,
        long received_sample_count_change,
        long received_sample_bytes,
        long received_sample_bytes_change,
        long duplicate_sample_count,
        long duplicate_sample_count_change,
        long duplicate_sample_bytes,
        long duplicate_sample_bytes_change,
        long filtered_sample_count,
        long filtered_sample_count_change,
        long filtered_sample_bytes,
        long filtered_sample_bytes_change,
        long received_heartbeat_count,
        long received_heartbeat_count_change,
        long received_heartbeat_bytes,
        long received_heartbeat_bytes_change,
        long sent_ack_count,
        long sent_ack_count_change,
        long sent_ack_bytes,
        long sent_ack_bytes_change,
        long sent_nack_count,
        long sent_nack_count_change,
        long sent_nack_bytes,
        long sent_nack_bytes_change,
        long received_gap_count,
        long received_gap_count_change,
        long received_gap_bytes,
        long received_gap_bytes_change,
        long rejected_sample_count,
        long rejected_sample_count_change,
        SequenceNumber_t first_available_sample_sequence_number,
        SequenceNumber_t last_available_sample_sequence_number,
        SequenceNumber_t last_committed_sample_sequence_number,
        int uncommitted_sample_count,
        long out_of_range_rejected_sample_count,
        long received_fragment_count,
        long dropped_fragment_count,
        long reassembled_sample_count,
        long sent_nack_fragment_count,
        long sent_nack_fragment_bytes)
    {
        this.received_sample_count = received_sample_count;
        this.received_sample_count_change = received_sample_count_change;
        this.received_sample_bytes = received_sample_bytes;
        this.received_sample_bytes_change = received_sample_bytes_change;
        this.duplicate_sample_count = duplicate_sample_count;
        this.duplicate_sample_count_change = duplicate_sample_count_change;
        this.duplicate_sample_bytes = duplicate_sample_bytes;
        this.duplicate_sample_bytes_change = duplicate_sample_bytes_change;
        this.filtered_sample_count = filtered_sample_count;
        this.filtered_sample_count_change = filtered_sample_count_change;
        this.filtered_sample_bytes = filtered_sample_bytes;
        this.filtered_sample_bytes_change = filtered_sample_bytes_change;
        this.received_heartbeat_count = received_heartbeat_count;
        this.received_heartbeat_count_change = received_heartbeat_count_change;
        this.received_heartbeat_bytes = received_heartbeat_bytes;
        this.received_heartbeat_bytes_change = received_heartbeat_bytes_change;
        this.sent_ack_count = sent_ack_count;
        this.sent_ack_count_change = sent_ack_count_change;
        this.sent_ack_bytes = sent_ack_bytes;
        this.sent_ack_bytes_change = sent_ack_bytes_change;
        this.sent_nack_count = sent_nack_count;
        this.sent_nack_count_change = sent_nack_count_change;
        this.sent_nack_bytes = sent_nack_bytes;
        this.sent_nack_bytes_change = sent_nack_bytes_change;
        this.received_gap_count = received_gap_count;
        this.received_gap_count_change = received_gap_count_change;
        this.received_gap_bytes = received_gap_bytes;
        this.received_gap_bytes_change = received_gap_bytes_change;
        this.rejected_sample_count = rejected_sample_count;
        this.rejected_sample_count_change = rejected_sample_count_change;
        // These three lines store the caller's objects themselves, not copies. Later changes to
        // those SequenceNumber_t instances show up in this record, and a null argument is stored
        // as null.
        this.first_available_sample_sequence_number =
            first_available_sample_sequence_number;
        this.last_available_sample_sequence_number =
            last_available_sample_sequence_number;
        this.last_committed_sample_sequence_number =
            last_committed_sample_sequence_number;
        this.uncommitted_sample_count = uncommitted_sample_count;
        this.out_of_range_rejected_sample_count = out_of_range_rejected_sample_count;
        this.received_fragment_count = received_fragment_count;
        this.dropped_fragment_count = dropped_fragment_count;
        this.reassembled_sample_count = reassembled_sample_count;
        this.sent_nack_fragment_count = sent_nack_fragment_count;
        this.sent_nack_fragment_bytes = sent_nack_fragment_bytes;
    }

    /// <summary>
    /// Copy constructor that creates a deep copy of the given instance
    /// </summary>
    public DataReaderProtocolStatus(DataReaderProtocolStatus other)
    {
        // A null source returns at once. This constructor does not chain to the parameterless one,
        // so in that case the three sequence numbers stay null while the counters are 0.
        if (other == null)
        {
            return;
        }
        received_sample_count = other.received_sample_count;
        received_sample_count_change = other.received_sample_count_change;
        received_sample_bytes = other.received_sample_bytes;
        received_sample_bytes_change = other.received_sample_bytes_change;
        duplicate_sample_count = other.duplicate_sample_count;
        duplicate_sample_count_change = other.duplicate_sample_count_change;
        duplicate_sample_bytes = other.duplicate_sample_bytes;
        duplicate_sample_bytes_change = other.duplicate_sample_bytes_change;
        filtered_sample_count = other.filtered_sample_count;
        filtered_sample_count_change = other.filtered_sample_count_change;
        filtered_sample_bytes = other.filtered_sample_bytes;
        filtered_sample_bytes_change = other.filtered_sample_bytes_change;
        received_heartbeat_count = other.received_heartbeat_count;
        received_heartbeat_count_change = other.received_heartbeat_count_change;
        received_heartbeat_bytes = other.received_heartbeat_bytes;
        received_heartbeat_bytes_change = other.received_heartbeat_bytes_change;
        sent_ack_count = other.sent_ack_count;
        sent_ack_count_change = other.sent_ack_count_change;
        sent_ack_bytes = other.sent_ack_bytes;
        sent_ack_bytes_change = other.sent_ack_bytes_change;
        sent_nack_count = other.sent_nack_count;
        sent_nack_count_change = other.sent_nack_count_change;
        sent_nack_bytes = other.sent_nack_bytes;
        sent_nack_bytes_change = other.sent_nack_bytes_change;
        received_gap_count = other.received_gap_count;
        received_gap_count_change = other.received_gap_count_change;
        received_gap_bytes = other.received_gap_bytes;
        received_gap_bytes_change = other.received_gap_bytes_change;
        rejected_sample_count = other.rejected_sample_count;
        rejected_sample_count_change = other.rejected_sample_count_change;
        // Each sequence number is rebuilt through SequenceNumber_t's copy constructor, so the copy
        // shares none of them with the source. A null sequence number in the source becomes a
        // zero-valued SequenceNumber_t here rather than null.
        first_available_sample_sequence_number = new SequenceNumber_t( other.first_available_sample_sequence_number);
        last_available_sample_sequence_number = new SequenceNumber_t( other.last_available_sample_sequence_number);
        last_committed_sample_sequence_number = new SequenceNumber_t( other.last_committed_sample_sequence_number);
        uncommitted_sample_count = other.uncommitted_sample_count;
        out_of_range_rejected_sample_count = other.out_of_range_rejected_sample_count;
        received_fragment_count = other.received_fragment_count;
        dropped_fragment_count = other.dropped_fragment_count;
        reassembled_sample_count = other.reassembled_sample_count;
        sent_nack_fragment_count = other.sent_nack_fragment_count;
        sent_nack_fragment_bytes = other.sent_nack_fragment_bytes;
    }

    /// <summary>
    /// Returns a deep copy as object for ICloneable. The copy constructor gives the clone its own
    /// three sequence-number objects, so changing the clone's sequence numbers leaves the source
    /// untouched.
    /// </summary>
    public object Clone()
    {
        return new DataReaderProtocolStatus(this);
    }



    /// <summary>
    /// Covers the same 40 members as Equals. For the three sequence numbers, HashCode.Add uses
    /// their own GetHashCode, so the hash follows their high and low values rather than object
    /// identity, and it matches value-based Equals.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(received_sample_count);
        hashCode.Add(received_sample_count_change);
        hashCode.Add(received_sample_bytes);
        hashCode.Add(received_sample_bytes_change);
        hashCode.Add(duplicate_sample_count);
        hashCode.Add(duplicate_sample_count_change);
        hashCode.Add(duplicate_sample_bytes);
        hashCode.Add(duplicate_sample_bytes_change);
        hashCode.Add(filtered_sample_count);
        hashCode.Add(filtered_sample_count_change);
        hashCode.Add(filtered_sample_bytes);
        hashCode.Add(filtered_sample_bytes_change);
        hashCode.Add(received_heartbeat_count);
        hashCode.Add(received_heartbeat_count_change);
        hashCode.Add(received_heartbeat_bytes);
        hashCode.Add(received_heartbeat_bytes_change);
        hashCode.Add(sent_ack_count);
        hashCode.Add(sent_ack_count_change);
        hashCode.Add(sent_ack_bytes);
        hashCode.Add(sent_ack_bytes_change);
        hashCode.Add(sent_nack_count);
        hashCode.Add(sent_nack_count_change);
        hashCode.Add(sent_nack_bytes);
        hashCode.Add(sent_nack_bytes_change);
        hashCode.Add(received_gap_count);
        hashCode.Add(received_gap_count_change);
        hashCode.Add(received_gap_bytes);
        hashCode.Add(received_gap_bytes_change);
        hashCode.Add(rejected_sample_count);
        hashCode.Add(rejected_sample_count_change);
        hashCode.Add(first_available_sample_sequence_number);
        hashCode.Add(last_available_sample_sequence_number);
        hashCode.Add(last_committed_sample_sequence_number);
        hashCode.Add(uncommitted_sample_count);
        hashCode.Add(out_of_range_rejected_sample_count);
        hashCode.Add(received_fragment_count);
        hashCode.Add(dropped_fragment_count);
        hashCode.Add(reassembled_sample_count);
        hashCode.Add(sent_nack_fragment_count);
        hashCode.Add(sent_nack_fragment_bytes);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Two distinct records are equal only when all 37 numeric values match and each pair of
    /// sequence numbers is equal by SequenceNumber_t.Equals, that is, by value and not by
    /// reference.
    /// </summary>
    public bool Equals(DataReaderProtocolStatus other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // The chain stops at the first mismatch. Each sequence number is compared by calling
        // Equals on this record's member with the other record's member as the argument.
        return received_sample_count.Equals(other.received_sample_count) && received_sample_count_change.Equals(other.received_sample_count_change) && received_sample_bytes.Equals(other.received_sample_bytes) && received_sample_bytes_change.Equals(other.received_sample_bytes_change) && duplicate_sample_count.Equals(other.duplicate_sample_count) && duplicate_sample_count_change.Equals(other.duplicate_sample_count_change) && duplicate_sample_bytes.Equals(other.duplicate_sample_bytes) && duplicate_sample_bytes_change.Equals(other.duplicate_sample_bytes_change) && filtered_sample_count.Equals(other.filtered_sample_count) && filtered_sample_count_change.Equals(other.filtered_sample_count_change) && filtered_sample_bytes.Equals(other.filtered_sample_bytes) && filtered_sample_bytes_change.Equals(other.filtered_sample_bytes_change) && received_heartbeat_count.Equals(other.received_heartbeat_count) && received_heartbeat_count_change.Equals(other.received_heartbeat_count_change) && received_heartbeat_bytes.Equals(other.received_heartbeat_bytes) && received_heartbeat_bytes_change.Equals(other.received_heartbeat_bytes_change) && sent_ack_count.Equals(other.sent_ack_count) && sent_ack_count_change.Equals(other.sent_ack_count_change) && sent_ack_bytes.Equals(other.sent_ack_bytes) && sent_ack_bytes_change.Equals(other.sent_ack_bytes_change) && sent_nack_count.Equals(other.sent_nack_count) && sent_nack_count_change.Equals(other.sent_nack_count_change) && sent_nack_bytes.Equals(other.sent_nack_bytes) && sent_nack_bytes_change.Equals(other.sent_nack_bytes_change) && received_gap_count.Equals(other.received_gap_count) && received_gap_count_change.Equals(other.received_gap_count_change) && received_gap_bytes.Equals(other.received_gap_bytes) && received_gap_bytes_change.Equals(other.received_gap_bytes_change) && rejected_sample_count.Equals(other.rejected_sample_count) && rejected_sample_count_change.Equals(other.rejected_sample_count_change) && first_available_sample_sequence_number.Equals(other.first_available_sample_sequence_number) && last_available_sample_sequence_number.Equals(other.last_available_sample_sequence_number) && last_committed_sample_sequence_number.Equals(other.last_committed_sample_sequence_number) && uncommitted_sample_count.Equals(other.uncommitted_sample_count) && out_of_range_rejected_sample_count.Equals(other.out_of_range_rejected_sample_count) && received_fragment_count.Equals(other.received_fragment_count) && dropped_fragment_count.Equals(other.dropped_fragment_count) && reassembled_sample_count.Equals(other.reassembled_sample_count) && sent_nack_fragment_count.Equals(other.sent_nack_fragment_count) && sent_nack_fragment_bytes.Equals(other.sent_nack_fragment_bytes);
    }

    /// <summary>
    /// The as-cast maps null and unrelated types to null, and the typed overload rejects those.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as DataReaderProtocolStatus);
    }

    /// <summary>
    /// Conversion to human readable string
    /// </summary>
    public override string ToString()
    {
        // Formatting is handed to DataReaderProtocolStatusSupport's Instance.
        return DataReaderProtocolStatusSupport.Instance.ToString(this);
    }
}

/// <summary>
/// This class represents the strongly typed equivalent of the Connext DDS type 'DDS::DataWriterCacheStatus'.
/// </summary>
public class DataWriterCacheStatus : IDataTransportType , ICloneable, IEquatable<DataWriterCacheStatus>
{
    /// <summary>
    /// Eight 64-bit counters starting at 0. As in the reader cache record, nothing relates a count
    /// to its peak or rejects negative values.
    /// </summary>
    public long sample_count_peak { get; set; } = default(long);

    public long sample_count { get; set; } = default(long);

    public long alive_instance_count { get; set; } = default(long);

    public long alive_instance_count_peak { get; set; } = default(long);

    public long disposed_instance_count { get; set; } = default(long);

    public long disposed_instance_count_peak { get; set; } = default(long);

    public long unregistered_instance_count { get; set; } = default(long);

    public long unregistered_instance_count_peak { get; set; } = default(long);

    /// <summary>
    /// All eight counters stay at 0; this record has no nested objects to allocate.
    /// </summary>
    public DataWriterCacheStatus() { }

    /// <summary>
    /// The parameters follow declaration order and are all longs, so swapped arguments compile;
    /// named arguments make the mapping explicit.
    /// </summary>
    public DataWriterCacheStatus(
        long sample_count_peak,
        long sample_count,
        long alive_instance_count,
        long alive_instance_count_peak,
        long disposed_instance_count,
        long disposed_instance_count_peak,
        long unregistered_instance_count,
        long unregistered_instance_count_peak)
    {
        this.sample_count_peak = sample_count_peak;
        this.sample_count = sample_count;
        this.alive_instance_count = alive_instance_count;
        this.alive_instance_count_peak = alive_instance_count_peak;
        this.disposed_instance_count = disposed_instance_count;
        this.disposed_instance_count_peak = disposed_instance_count_peak;
        this.unregistered_instance_count = unregistered_instance_count;
        this.unregistered_instance_count_peak = unregistered_instance_count_peak;
    }

    /// <summary>
    /// Copy constructor that creates a deep copy of the given instance
    /// </summary>
    public DataWriterCacheStatus(DataWriterCacheStatus other)
    {
        // A null source leaves a zeroed record instead of throwing.
        if (other == null)
        {
            return;
        }
        sample_count_peak = other.sample_count_peak;
        sample_count = other.sample_count;
        alive_instance_count = other.alive_instance_count;
        alive_instance_count_peak = other.alive_instance_count_peak;
        disposed_instance_count = other.disposed_instance_count;
        disposed_instance_count_peak = other.disposed_instance_count_peak;
        unregistered_instance_count = other.unregistered_instance_count;
        unregistered_instance_count_peak = other.unregistered_instance_count_peak;
    }

    /// <summary>
    /// The copy constructor copies only longs, so the clone is fully independent of its source.
    /// </summary>
    public object Clone()
    {
        return new DataWriterCacheStatus(this);
    }

 

    /// <summary>
    /// Hashes the same eight fields that Equals compares, so equal records hash alike. Changing a
    /// record while it sits in a hash-based collection leaves it under its old hash, where lookups
    /// no longer find it.
    /// </summary>
    public override int GetHashCode()
    {
        var hashCode = new HashCode();
        hashCode.Add(sample_count_peak);
        hashCode.Add(sample_count);
        hashCode.Add(alive_instance_count);
        hashCode.Add(alive_instance_count_peak);
        hashCode.Add(disposed_instance_count);
        hashCode.Add(disposed_instance_count_peak);
        hashCode.Add(unregistered_instance_count);
        hashCode.Add(unregistered_instance_count_peak);
        return hashCode.ToHashCode();
    }

    /// <summary>
    /// Null gives false and the same reference gives true; otherwise all eight counters must match.
    /// </summary>
    public bool Equals(DataWriterCacheStatus other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return sample_count_peak.Equals(other.sample_count_peak) && sample_count.Equals(other.sample_count) && alive_instance_count.Equals(other.alive_instance_count) && alive_instance_count_peak.Equals(other.alive_instance_count_peak) && disposed_instance_count.Equals(other.disposed_instance_count) && disposed_instance_count_peak.Equals(other.disposed_instance_count_peak) && unregistered_instance_count.Equals(other.unregistered_instance_count) && unregistered_instance_count_peak.Equals(other.unregistered_instance_count_peak);
    }

    /// <summary>
    /// The same as-cast pattern applies: null or any other type compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        return Equals(obj as DataWriterCacheStatus);
    }

    /// <summary>
    /// Conversion to human readable string
    /// </summary>
    public override string ToString()
    {
        // The text comes from DataWriterCacheStatusSupport's Instance.
        return DataWriterCacheStatusSupport.Instance.ToString(this);
    }
}
}
