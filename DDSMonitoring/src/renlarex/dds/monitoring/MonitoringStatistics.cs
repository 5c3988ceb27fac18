// Generated data types of the DDS monitoring topics (renlarex::dds::monitoring): the entity and
// status statistics that the type plugins of this part read and write. Each class holds the
// members its plugin converts, in the plugin's order; key members carry the Key annotation.
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.dds.monitoring
{
    /// <summary>
    /// DataReaderCacheStatusStatistics wraps a single DataReaderCacheStatus so that it can travel
    /// as its own IDataTransportType. DataReaderEntityStatistics holds one of these, and that
    /// class's copy, Equals, hash and ToString all pass through this class's versions.
    /// </summary>
    public class DataReaderCacheStatusStatistics : IDataTransportType, ICloneable, IEquatable<DataReaderCacheStatusStatistics>
    {
        /// <summary>
        /// No Key annotation, so on its own this type has no instance key.
        /// </summary>
        public global::DDSMonitoring.DataReaderCacheStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataReaderCacheStatusStatistics()
        {
            // A fresh wrapper always starts with a non-null status.
            status = new global::DDSMonitoring.DataReaderCacheStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataReaderCacheStatusStatistics(DataReaderCacheStatusStatistics other) : this()
        {
            // On null the status built by this() remains.
            if (other == null)
            {
                return;
            }
            // A null status stays null in the copy; otherwise the copy gets a new
            // DataReaderCacheStatus built by that type's copy constructor.
            status = other.status == null ? null : new global::DDSMonitoring.DataReaderCacheStatus(other.status);
        }

        /// <summary>
        /// Used by callers that need an object-typed deep copy.
        /// </summary>
        public object Clone() => new DataReaderCacheStatusStatistics(this);

        /// <summary>
        /// The hash is that of the one member. A containing statistics class adds this value
        /// through HashCode.Add, so a change to status changes the container's hash too.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataReaderCacheStatusStatistics);

        public bool Equals(DataReaderCacheStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The whole comparison is object.Equals on status: two null statuses are equal, one
            // null is not, otherwise DataReaderCacheStatus decides.
            return Equals(status, other.status);
        }

        /// <summary>
        /// Yields "DataReaderCacheStatusStatistics[status = S]", where S is the status's own
        /// ToString, or nothing when status is null.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataReaderCacheStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataReaderEntityMatchedPublicationStatistics keys a reader's protocol status by reader key,
    /// publication handle and period, so one reader gets a separate instance per matched
    /// publication handle and per period.
    /// </summary>
    public class DataReaderEntityMatchedPublicationStatistics : IDataTransportType, ICloneable, IEquatable<DataReaderEntityMatchedPublicationStatistics>
    {
        /// <summary>
        /// First of three key members; all three together identify the instance.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t datareader_key { get; set; }

        /// <summary>
        /// Second key member, of type RENLAREXInstanceHandle, deep-copied like the others.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.RENLAREXInstanceHandle publication_handle { get; set; }

        /// <summary>
        /// Third key member. Samples differing only in period are separate instances even for the
        /// same reader and publication.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// A wrapper type defined in this namespace, so copying, equality and hashing recurse into
        /// DataReaderProtocolStatusStatistics and from there into its status.
        /// </summary>
        public global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics datareader_protocol_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataReaderEntityMatchedPublicationStatistics()
        {
            // Four fresh objects; the last one builds its own DataReaderProtocolStatus, so a new
            // sample is non-null two levels down.
            datareader_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            publication_handle = new global::DDSMonitoring.RENLAREXInstanceHandle();
            period = new global::DDSMonitoring.Duration_t();
            datareader_protocol_status = new global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataReaderEntityMatchedPublicationStatistics(DataReaderEntityMatchedPublicationStatistics other) : this()
        {
            // With a null source the four defaults remain.
            if (other == null)
            {
                return;
            }
            // Each key member is rebuilt through its copy constructor, or left null when the
            // source's is null.
            datareader_key = other.datareader_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.datareader_key);
            publication_handle = other.publication_handle == null ? null : new global::DDSMonitoring.RENLAREXInstanceHandle(other.publication_handle);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            // This goes through the DataReaderProtocolStatusStatistics copy constructor, which in
            // turn copies its status. The clone's protocol status object is therefore a different
            // object at both levels.
            datareader_protocol_status = other.datareader_protocol_status == null ? null : new global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics(other.datareader_protocol_status);
        }

        /// <summary>
        /// Deep copy through the copy constructor, returned as object.
        /// </summary>
        public object Clone() => new DataReaderEntityMatchedPublicationStatistics(this);

        /// <summary>
        /// Four members are hashed; the last contributes the wrapper's hash, which is the hash of
        /// its status.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(datareader_key);
            hashCode.Add(publication_handle);
            hashCode.Add(period);
            hashCode.Add(datareader_protocol_status);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Another type or null yields false through the typed overload.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as DataReaderEntityMatchedPublicationStatistics);

        public bool Equals(DataReaderEntityMatchedPublicationStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The three keys are compared first, then the wrapper. object.Equals on the wrapper
            // reaches DataReaderProtocolStatusStatistics.Equals(object), then its typed Equals,
            // and finally compares the two status members.
            return Equals(datareader_key, other.datareader_key)
                && Equals(publication_handle, other.publication_handle)
                && Equals(period, other.period)
                && Equals(datareader_protocol_status, other.datareader_protocol_status);
        }

        /// <summary>
        /// The nested wrapper prints in full, for example "…, datareader_protocol_status =
        /// DataReaderProtocolStatusStatistics[status = S]]".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataReaderEntityMatchedPublicationStatistics[");
            builder.Append("datareader_key = ").Append(datareader_key);
            builder.Append(", publication_handle = ").Append(publication_handle);
            builder.Append(", period = ").Append(period);
            builder.Append(", datareader_protocol_status = ").Append(datareader_protocol_status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataReaderEntityStatistics gathers one reader's identifying data and eight status wrappers,
    /// keyed by reader key and period. Each wrapper is one of the single-status classes in this
    /// file, so construction, copying, equality, hashing and printing all fan out into them.
    /// </summary>
    public class DataReaderEntityStatistics : IDataTransportType, ICloneable, IEquatable<DataReaderEntityStatistics>
    {
        /// <summary>
        /// Key member together with period below.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t datareader_key { get; set; }

        /// <summary>
        /// Second key member; samples differing only in period are separate instances.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// The three BuiltinTopicKey_t members that follow are not keys; they are deep-copied and
        /// compared but do not select the instance.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t participant_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t subscriber_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t topic_key { get; set; }

        /// <summary>
        /// Starts false; compared with ==.
        /// </summary>
        public bool is_content_filtered { get; set; }

        /// <summary>
        /// Starts empty; may be set to null, which then prints as nothing.
        /// </summary>
        public string topic_name { get; set; }

        /// <summary>
        /// The numbers start at 0, since the constructor leaves value members alone.
        /// </summary>
        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// From here to datareader_protocol_status, each member is a wrapper from this file holding
        /// one status object. The constructor creates all eight, so a new sample has none null.
        /// </summary>
        public global::renlarex.dds.monitoring.SampleRejectedStatusStatistics sample_rejected_status { get; set; }

        public global::renlarex.dds.monitoring.LivelinessChangedStatusStatistics liveliness_changed_status { get; set; }

        public global::renlarex.dds.monitoring.RequestedDeadlineMissedStatusStatistics requested_deadline_missed_status { get; set; }

        public global::renlarex.dds.monitoring.RequestedIncompatibleQosStatusStatistics requested_incompatible_qos_status { get; set; }

        public global::renlarex.dds.monitoring.SampleLostStatusStatistics sample_lost_status { get; set; }

        public global::renlarex.dds.monitoring.SubscriptionMatchedStatusStatistics subscription_matched_status { get; set; }

        /// <summary>
        /// Wrapper around DataReaderCacheStatus, whose class appears above.
        /// </summary>
        public global::renlarex.dds.monitoring.DataReaderCacheStatusStatistics datareader_cache_status { get; set; }

        /// <summary>
        /// Same wrapper type as in DataReaderEntityMatchedPublicationStatistics, so code that reads
        /// one can read the other.
        /// </summary>
        public global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics datareader_protocol_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataReaderEntityStatistics()
        {
            // Building one sample allocates the two keys, three more keys and eight wrappers, and
            // each wrapper also allocates its status.
            datareader_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            period = new global::DDSMonitoring.Duration_t();
            participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            subscriber_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            topic_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // The only string member starts empty.
            topic_name = string.Empty;
            // Each wrapper constructor below creates its own status, so no two samples share a
            // status object.
            sample_rejected_status = new global::renlarex.dds.monitoring.SampleRejectedStatusStatistics();
            liveliness_changed_status = new global::renlarex.dds.monitoring.LivelinessChangedStatusStatistics();
            requested_deadline_missed_status = new global::renlarex.dds.monitoring.RequestedDeadlineMissedStatusStatistics();
            requested_incompatible_qos_status = new global::renlarex.dds.monitoring.RequestedIncompatibleQosStatusStatistics();
            sample_lost_status = new global::renlarex.dds.monitoring.SampleLostStatusStatistics();
            subscription_matched_status = new global::renlarex.dds.monitoring.SubscriptionMatchedStatusStatistics();
            datareader_cache_status = new global::renlarex.dds.monitoring.DataReaderCacheStatusStatistics();
            datareader_protocol_status = new global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataReaderEntityStatistics(DataReaderEntityStatistics other) : this()
        {
            // Returning keeps every default made by this().
            if (other == null)
            {
                return;
            }
            // The copy constructor first runs this(), which builds a full set of defaults, then
            // replaces each one here. A null member in the source becomes null in the copy.
            datareader_key = other.datareader_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.datareader_key);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            participant_key = other.participant_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_key);
            subscriber_key = other.subscriber_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.subscriber_key);
            topic_key = other.topic_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.topic_key);
            // Plain value copies from here to process_id; topic_name is shared as an immutable
            // string.
            is_content_filtered = other.is_content_filtered;
            topic_name = other.topic_name;
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // Each wrapper is rebuilt through its own shown copy constructor, which rebuilds its
            // status. The copy therefore shares no wrapper or status object with the source.
            sample_rejected_status = other.sample_rejected_status == null ? null : new global::renlarex.dds.monitoring.SampleRejectedStatusStatistics(other.sample_rejected_status);
            liveliness_changed_status = other.liveliness_changed_status == null ? null : new global::renlarex.dds.monitoring.LivelinessChangedStatusStatistics(other.liveliness_changed_status);
            requested_deadline_missed_status = other.requested_deadline_missed_status == null ? null : new global::renlarex.dds.monitoring.RequestedDeadlineMissedStatusStatistics(other.requested_deadline_missed_status);
            requested_incompatible_qos_status = other.requested_incompatible_qos_status == null ? null : new global::renlarex.dds.monitoring.RequestedIncompatibleQosStatusStatistics(other.requested_incompatible_qos_status);
            sample_lost_status = other.sample_lost_status == null ? null : new global::renlarex.dds.monitoring.SampleLostStatusStatistics(other.sample_lost_status);
            subscription_matched_status = other.subscription_matched_status == null ? null : new global::renlarex.dds.monitoring.SubscriptionMatchedStatusStatistics(other.subscription_matched_status);
            datareader_cache_status = other.datareader_cache_status == null ? null : new global::renlarex.dds.monitoring.DataReaderCacheStatusStatistics(other.datareader_cache_status);
            datareader_protocol_status = other.datareader_protocol_status == null ? null : new global::renlarex.dds.monitoring.DataReaderProtocolStatusStatistics(other.datareader_protocol_status);
        }

        /// <summary>
        /// Returns the full deep copy described above, boxed as object.
        /// </summary>
        public object Clone() => new DataReaderEntityStatistics(this);

        /// <summary>
        /// All eighteen members are hashed. Each wrapper contributes its status's hash, so a change
        /// deep inside one status changes this sample's hash.
        /// </summary>
        public override int GetHashCode()
        {
            // The seed differs per process, so this hash is for in-memory lookups only.
            var hashCode = new HashCode();
            hashCode.Add(datareader_key);
            hashCode.Add(period);
            hashCode.Add(participant_key);
            hashCode.Add(subscriber_key);
            hashCode.Add(topic_key);
            hashCode.Add(is_content_filtered);
            hashCode.Add(topic_name);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(sample_rejected_status);
            hashCode.Add(liveliness_changed_status);
            hashCode.Add(requested_deadline_missed_status);
            hashCode.Add(requested_incompatible_qos_status);
            hashCode.Add(sample_lost_status);
            hashCode.Add(subscription_matched_status);
            hashCode.Add(datareader_cache_status);
            hashCode.Add(datareader_protocol_status);
            // The member order in the Add calls above fixes the result; keep it aligned with the
            // member set Equals uses.
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Non-matching types and null fall through to false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as DataReaderEntityStatistics);

        /// <summary>
        /// For example, if two samples differ only in sample_lost_status, every earlier comparison
        /// passes, and the chain fails when SampleLostStatusStatistics.Equals compares the two
        /// status objects.
        /// </summary>
        public bool Equals(DataReaderEntityStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Keys first, then the other keys and the scalars, then the eight wrappers; the first
            // mismatch ends the walk.
            return Equals(datareader_key, other.datareader_key)
                && Equals(period, other.period)
                && Equals(participant_key, other.participant_key)
                && Equals(subscriber_key, other.subscriber_key)
                && Equals(topic_key, other.topic_key)
                && is_content_filtered == other.is_content_filtered
                && topic_name == other.topic_name
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(sample_rejected_status, other.sample_rejected_status)
                && Equals(liveliness_changed_status, other.liveliness_changed_status)
                && Equals(requested_deadline_missed_status, other.requested_deadline_missed_status)
                && Equals(requested_incompatible_qos_status, other.requested_incompatible_qos_status)
                && Equals(sample_lost_status, other.sample_lost_status)
                && Equals(subscription_matched_status, other.subscription_matched_status)
                && Equals(datareader_cache_status, other.datareader_cache_status)
                && Equals(datareader_protocol_status, other.datareader_protocol_status);
        }

        /// <summary>
        /// Output can grow long: each wrapper prints as "Name[status = …]" inside the outer
        /// brackets, in declaration order.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataReaderEntityStatistics[");
            builder.Append("datareader_key = ").Append(datareader_key);
            builder.Append(", period = ").Append(period);
            builder.Append(", participant_key = ").Append(participant_key);
            builder.Append(", subscriber_key = ").Append(subscriber_key);
            builder.Append(", topic_key = ").Append(topic_key);
            builder.Append(", is_content_filtered = ").Append(is_content_filtered);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            // Nested wrappers print their own "SampleRejectedStatusStatistics[…]" text through
            // their ToString.
            builder.Append(", sample_rejected_status = ").Append(sample_rejected_status);
            builder.Append(", liveliness_changed_status = ").Append(liveliness_changed_status);
            builder.Append(", requested_deadline_missed_status = ").Append(requested_deadline_missed_status);
            builder.Append(", requested_incompatible_qos_status = ").Append(requested_incompatible_qos_status);
            builder.Append(", sample_lost_status = ").Append(sample_lost_status);
            builder.Append(", subscription_matched_status = ").Append(subscription_matched_status);
            builder.Append(", datareader_cache_status = ").Append(datareader_cache_status);
            builder.Append(", datareader_protocol_status = ").Append(datareader_protocol_status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataReaderProtocolStatusStatistics wraps one DataReaderProtocolStatus. Both
    /// DataReaderEntityStatistics and DataReaderEntityMatchedPublicationStatistics embed it.
    /// </summary>
    public class DataReaderProtocolStatusStatistics : IDataTransportType, ICloneable, IEquatable<DataReaderProtocolStatusStatistics>
    {
        /// <summary>
        /// Sole member; no key.
        /// </summary>
        public global::DDSMonitoring.DataReaderProtocolStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataReaderProtocolStatusStatistics()
        {
            // A new wrapper never holds a null status.
            status = new global::DDSMonitoring.DataReaderProtocolStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataReaderProtocolStatusStatistics(DataReaderProtocolStatusStatistics other) : this()
        {
            // Null source: keep the default status.
            if (other == null)
            {
                return;
            }
            // The copy owns a status object built from the source's, or null if the source had
            // none.
            status = other.status == null ? null : new global::DDSMonitoring.DataReaderProtocolStatus(other.status);
        }

        /// <summary>
        /// Object-typed deep copy.
        /// </summary>
        public object Clone() => new DataReaderProtocolStatusStatistics(this);

        /// <summary>
        /// Hash of the single status, 0 when it is null.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataReaderProtocolStatusStatistics);

        /// <summary>
        /// Equal exactly when object.Equals finds the two status members equal.
        /// </summary>
        public bool Equals(DataReaderProtocolStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Equals(status, other.status);
        }

        /// <summary>
        /// Prints "DataReaderProtocolStatusStatistics[status = S]".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataReaderProtocolStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterCacheStatusStatistics wraps one DataWriterCacheStatus for
    /// DataWriterEntityStatistics.
    /// </summary>
    public class DataWriterCacheStatusStatistics : IDataTransportType, ICloneable, IEquatable<DataWriterCacheStatusStatistics>
    {
        /// <summary>
        /// Only member; not a key.
        /// </summary>
        public global::DDSMonitoring.DataWriterCacheStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterCacheStatusStatistics()
        {
            // The status default is created here, so containers that build this wrapper get a
            // non-null status.
            status = new global::DDSMonitoring.DataWriterCacheStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterCacheStatusStatistics(DataWriterCacheStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Null status is preserved as null; otherwise the status is rebuilt through its copy
            // constructor.
            status = other.status == null ? null : new global::DDSMonitoring.DataWriterCacheStatus(other.status);
        }

        public object Clone() => new DataWriterCacheStatusStatistics(this);

        /// <summary>
        /// Same value as hashing status alone, since it is the only input.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataWriterCacheStatusStatistics);

        public bool Equals(DataWriterCacheStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // object.Equals handles the null cases; DataWriterCacheStatus decides otherwise.
            return Equals(status, other.status);
        }

        /// <summary>
        /// A null status prints as "DataWriterCacheStatusStatistics[status = ]".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataWriterCacheStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterEntityMatchedSubscriptionStatistics keys a writer's protocol status by writer key,
    /// subscription handle and period. It is the writer-side counterpart of the matched publication
    /// class above.
    /// </summary>
    public class DataWriterEntityMatchedSubscriptionStatistics : IDataTransportType, ICloneable, IEquatable<DataWriterEntityMatchedSubscriptionStatistics>
    {
        /// <summary>
        /// First of three key members.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }

        /// <summary>
        /// RENLAREXInstanceHandle key; the locator-keyed class below uses a Locator_t here instead.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.RENLAREXInstanceHandle subscription_handle { get; set; }

        /// <summary>
        /// Period is part of the key here as well.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// Wrapper from this file; copies and comparisons recurse into its status.
        /// </summary>
        public global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics datawriter_protocol_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterEntityMatchedSubscriptionStatistics()
        {
            // All four members start as fresh objects, and the wrapper adds a fresh
            // DataWriterProtocolStatus.
            datawriter_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            subscription_handle = new global::DDSMonitoring.RENLAREXInstanceHandle();
            period = new global::DDSMonitoring.Duration_t();
            datawriter_protocol_status = new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterEntityMatchedSubscriptionStatistics(DataWriterEntityMatchedSubscriptionStatistics other) : this()
        {
            // A null source leaves the defaults untouched.
            if (other == null)
            {
                return;
            }
            // Null-preserving copies of the three keys.
            datawriter_key = other.datawriter_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.datawriter_key);
            subscription_handle = other.subscription_handle == null ? null : new global::DDSMonitoring.RENLAREXInstanceHandle(other.subscription_handle);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            // Uses the shown DataWriterProtocolStatusStatistics copy constructor, so the copy
            // holds its own wrapper and status objects.
            datawriter_protocol_status = other.datawriter_protocol_status == null ? null : new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics(other.datawriter_protocol_status);
        }

        /// <summary>
        /// Deep copy as object.
        /// </summary>
        public object Clone() => new DataWriterEntityMatchedSubscriptionStatistics(this);

        /// <summary>
        /// Four members hashed; the wrapper's contribution is its status's hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(datawriter_key);
            hashCode.Add(subscription_handle);
            hashCode.Add(period);
            hashCode.Add(datawriter_protocol_status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataWriterEntityMatchedSubscriptionStatistics);

        public bool Equals(DataWriterEntityMatchedSubscriptionStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Keys first, then the wrapper, whose Equals compares the two status members.
            return Equals(datawriter_key, other.datawriter_key)
                && Equals(subscription_handle, other.subscription_handle)
                && Equals(period, other.period)
                && Equals(datawriter_protocol_status, other.datawriter_protocol_status);
        }

        /// <summary>
        /// The wrapper prints nested inside this class's brackets.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataWriterEntityMatchedSubscriptionStatistics[");
            builder.Append("datawriter_key = ").Append(datawriter_key);
            builder.Append(", subscription_handle = ").Append(subscription_handle);
            builder.Append(", period = ").Append(period);
            builder.Append(", datawriter_protocol_status = ").Append(datawriter_protocol_status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterEntityMatchedSubscriptionWithLocatorStatistics has the same shape as the class
    /// above, but the subscription is identified by a Locator_t key instead of an instance handle.
    /// </summary>
    public class DataWriterEntityMatchedSubscriptionWithLocatorStatistics : IDataTransportType, ICloneable, IEquatable<DataWriterEntityMatchedSubscriptionWithLocatorStatistics>
    {
        /// <summary>
        /// Key member together with subscription_locator and period.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }

        /// <summary>
        /// Locator_t key; the same writer and period give separate instances per locator value.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Locator_t subscription_locator { get; set; }

        /// <summary>
        /// Third key member.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// Same wrapper type as in the handle-keyed class, so both share copy and equality
        /// behaviour for this member.
        /// </summary>
        public global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics datawriter_protocol_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterEntityMatchedSubscriptionWithLocatorStatistics()
        {
            datawriter_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // The locator default is created like the other nested members.
            subscription_locator = new global::DDSMonitoring.Locator_t();
            period = new global::DDSMonitoring.Duration_t();
            datawriter_protocol_status = new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterEntityMatchedSubscriptionWithLocatorStatistics(DataWriterEntityMatchedSubscriptionWithLocatorStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            datawriter_key = other.datawriter_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.datawriter_key);
            // A null locator in the source stays null in the copy.
            subscription_locator = other.subscription_locator == null ? null : new global::DDSMonitoring.Locator_t(other.subscription_locator);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            datawriter_protocol_status = other.datawriter_protocol_status == null ? null : new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics(other.datawriter_protocol_status);
        }

        public object Clone() => new DataWriterEntityMatchedSubscriptionWithLocatorStatistics(this);

        public override int GetHashCode()
        {
            // Hash over the same four members Equals compares.
            var hashCode = new HashCode();
            hashCode.Add(datawriter_key);
            hashCode.Add(subscription_locator);
            hashCode.Add(period);
            hashCode.Add(datawriter_protocol_status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataWriterEntityMatchedSubscriptionWithLocatorStatistics);

        public bool Equals(DataWriterEntityMatchedSubscriptionWithLocatorStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compared in declaration order, so the locator is checked before the period and the
            // status.
            return Equals(datawriter_key, other.datawriter_key)
                && Equals(subscription_locator, other.subscription_locator)
                && Equals(period, other.period)
                && Equals(datawriter_protocol_status, other.datawriter_protocol_status);
        }

        public override string ToString()
        {
            // The class name is long, so the prefix alone is long before any member text.
            var builder = new System.Text.StringBuilder("DataWriterEntityMatchedSubscriptionWithLocatorStatistics[");
            builder.Append("datawriter_key = ").Append(datawriter_key);
            builder.Append(", subscription_locator = ").Append(subscription_locator);
            builder.Append(", period = ").Append(period);
            builder.Append(", datawriter_protocol_status = ").Append(datawriter_protocol_status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterEntityStatistics gathers one writer's identifying data and eight writer-side
    /// status wrappers, keyed by writer key and period. It mirrors DataReaderEntityStatistics with
    /// publisher_key in place of subscriber_key and no is_content_filtered.
    /// </summary>
    public class DataWriterEntityStatistics : IDataTransportType, ICloneable, IEquatable<DataWriterEntityStatistics>
    {
        /// <summary>
        /// Key member paired with period.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t datawriter_key { get; set; }

        /// <summary>
        /// Second key member.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// participant_key, publisher_key and topic_key are data members, not keys.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t participant_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t publisher_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t topic_key { get; set; }

        /// <summary>
        /// Starts empty; compared ordinally.
        /// </summary>
        public string topic_name { get; set; }

        /// <summary>
        /// The numbers start at 0.
        /// </summary>
        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// From here, eight wrappers follow, each holding one status object and each defined in
        /// this file.
        /// </summary>
        public global::renlarex.dds.monitoring.LivelinessLostStatusStatistics liveliness_lost_status { get; set; }

        public global::renlarex.dds.monitoring.OfferedDeadlineMissedStatusStatistics offered_deadline_missed_status { get; set; }

        public global::renlarex.dds.monitoring.OfferedIncompatibleQosStatusStatistics offered_incompatible_qos_status { get; set; }

        public global::renlarex.dds.monitoring.PublicationMatchedStatusStatistics publication_matched_status { get; set; }

        /// <summary>
        /// The wrapper around ReliableWriterCacheChangedStatus, defined further down.
        /// </summary>
        public global::renlarex.dds.monitoring.ReliableWriterCacheChangedStatusStatistics reliable_writer_cache_changed_status { get; set; }

        /// <summary>
        /// The wrapper around ReliableReaderActivityChangedStatus, defined further down.
        /// </summary>
        public global::renlarex.dds.monitoring.ReliableReaderActivityChangedStatusStatistics reliable_reader_activity_changed_status { get; set; }

        public global::renlarex.dds.monitoring.DataWriterCacheStatusStatistics datawriter_cache_status { get; set; }

        public global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics datawriter_protocol_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterEntityStatistics()
        {
            // Every reference member gets a fresh object, wrappers included, and each wrapper
            // makes its own status.
            datawriter_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            period = new global::DDSMonitoring.Duration_t();
            participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            publisher_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            topic_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // Only topic_name needs a string default.
            topic_name = string.Empty;
            // The wrapper constructors run in declaration order; none depends on another.
            liveliness_lost_status = new global::renlarex.dds.monitoring.LivelinessLostStatusStatistics();
            offered_deadline_missed_status = new global::renlarex.dds.monitoring.OfferedDeadlineMissedStatusStatistics();
            offered_incompatible_qos_status = new global::renlarex.dds.monitoring.OfferedIncompatibleQosStatusStatistics();
            publication_matched_status = new global::renlarex.dds.monitoring.PublicationMatchedStatusStatistics();
            reliable_writer_cache_changed_status = new global::renlarex.dds.monitoring.ReliableWriterCacheChangedStatusStatistics();
            reliable_reader_activity_changed_status = new global::renlarex.dds.monitoring.ReliableReaderActivityChangedStatusStatistics();
            datawriter_cache_status = new global::renlarex.dds.monitoring.DataWriterCacheStatusStatistics();
            datawriter_protocol_status = new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterEntityStatistics(DataWriterEntityStatistics other) : this()
        {
            // Returning on null keeps every default from this().
            if (other == null)
            {
                return;
            }
            // Each key is rebuilt or left null, matching the source.
            datawriter_key = other.datawriter_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.datawriter_key);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            participant_key = other.participant_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_key);
            publisher_key = other.publisher_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.publisher_key);
            topic_key = other.topic_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.topic_key);
            // Immutable string shared; the numbers that follow are copied by value.
            topic_name = other.topic_name;
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // The wrappers are copied through their own copy constructors, so the copy shares no
            // status objects with the source.
            liveliness_lost_status = other.liveliness_lost_status == null ? null : new global::renlarex.dds.monitoring.LivelinessLostStatusStatistics(other.liveliness_lost_status);
            offered_deadline_missed_status = other.offered_deadline_missed_status == null ? null : new global::renlarex.dds.monitoring.OfferedDeadlineMissedStatusStatistics(other.offered_deadline_missed_status);
            offered_incompatible_qos_status = other.offered_incompatible_qos_status == null ? null : new global::renlarex.dds.monitoring.OfferedIncompatibleQosStatusStatistics(other.offered_incompatible_qos_status);
            publication_matched_status = other.publication_matched_status == null ? null : new global::renlarex.dds.monitoring.PublicationMatchedStatusStatistics(other.publication_matched_status);
            reliable_writer_cache_changed_status = other.reliable_writer_cache_changed_status == null ? null : new global::renlarex.dds.monitoring.ReliableWriterCacheChangedStatusStatistics(other.reliable_writer_cache_changed_status);
            reliable_reader_activity_changed_status = other.reliable_reader_activity_changed_status == null ? null : new global::renlarex.dds.monitoring.ReliableReaderActivityChangedStatusStatistics(other.reliable_reader_activity_changed_status);
            datawriter_cache_status = other.datawriter_cache_status == null ? null : new global::renlarex.dds.monitoring.DataWriterCacheStatusStatistics(other.datawriter_cache_status);
            datawriter_protocol_status = other.datawriter_protocol_status == null ? null : new global::renlarex.dds.monitoring.DataWriterProtocolStatusStatistics(other.datawriter_protocol_status);
        }

        /// <summary>
        /// Object-typed deep copy of all seventeen members.
        /// </summary>
        public object Clone() => new DataWriterEntityStatistics(this);

        /// <summary>
        /// Seventeen members hashed in declaration order, the same set Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(datawriter_key);
            hashCode.Add(period);
            hashCode.Add(participant_key);
            hashCode.Add(publisher_key);
            hashCode.Add(topic_key);
            hashCode.Add(topic_name);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(liveliness_lost_status);
            hashCode.Add(offered_deadline_missed_status);
            hashCode.Add(offered_incompatible_qos_status);
            hashCode.Add(publication_matched_status);
            hashCode.Add(reliable_writer_cache_changed_status);
            hashCode.Add(reliable_reader_activity_changed_status);
            hashCode.Add(datawriter_cache_status);
            hashCode.Add(datawriter_protocol_status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataWriterEntityStatistics);

        public bool Equals(DataWriterEntityStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Stops at the first difference. For example, samples that match except for
            // datawriter_cache_status fail in DataWriterCacheStatusStatistics.Equals when it
            // compares the two status members.
            return Equals(datawriter_key, other.datawriter_key)
                && Equals(period, other.period)
                && Equals(participant_key, other.participant_key)
                && Equals(publisher_key, other.publisher_key)
                && Equals(topic_key, other.topic_key)
                && topic_name == other.topic_name
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(liveliness_lost_status, other.liveliness_lost_status)
                && Equals(offered_deadline_missed_status, other.offered_deadline_missed_status)
                && Equals(offered_incompatible_qos_status, other.offered_incompatible_qos_status)
                && Equals(publication_matched_status, other.publication_matched_status)
                && Equals(reliable_writer_cache_changed_status, other.reliable_writer_cache_changed_status)
                && Equals(reliable_reader_activity_changed_status, other.reliable_reader_activity_changed_status)
                && Equals(datawriter_cache_status, other.datawriter_cache_status)
                && Equals(datawriter_protocol_status, other.datawriter_protocol_status);
        }

        /// <summary>
        /// Prints all seventeen members, each wrapper as its own bracketed text.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataWriterEntityStatistics[");
            builder.Append("datawriter_key = ").Append(datawriter_key);
            builder.Append(", period = ").Append(period);
            builder.Append(", participant_key = ").Append(participant_key);
            builder.Append(", publisher_key = ").Append(publisher_key);
            builder.Append(", topic_key = ").Append(topic_key);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", liveliness_lost_status = ").Append(liveliness_lost_status);
            builder.Append(", offered_deadline_missed_status = ").Append(offered_deadline_missed_status);
            builder.Append(", offered_incompatible_qos_status = ").Append(offered_incompatible_qos_status);
            builder.Append(", publication_matched_status = ").Append(publication_matched_status);
            builder.Append(", reliable_writer_cache_changed_status = ").Append(reliable_writer_cache_changed_status);
            builder.Append(", reliable_reader_activity_changed_status = ").Append(reliable_reader_activity_changed_status);
            builder.Append(", datawriter_cache_status = ").Append(datawriter_cache_status);
            // The last member before the closing bracket is the protocol status wrapper.
            builder.Append(", datawriter_protocol_status = ").Append(datawriter_protocol_status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterProtocolStatusStatistics wraps one DataWriterProtocolStatus. It is shared by
    /// DataWriterEntityStatistics and both matched-subscription classes.
    /// </summary>
    public class DataWriterProtocolStatusStatistics : IDataTransportType, ICloneable, IEquatable<DataWriterProtocolStatusStatistics>
    {
        /// <summary>
        /// Only member; not a key.
        /// </summary>
        public global::DDSMonitoring.DataWriterProtocolStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterProtocolStatusStatistics()
        {
            // Fresh status per wrapper.
            status = new global::DDSMonitoring.DataWriterProtocolStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterProtocolStatusStatistics(DataWriterProtocolStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // A separate status object, or null when the source's status is null.
            status = other.status == null ? null : new global::DDSMonitoring.DataWriterProtocolStatus(other.status);
        }

        public object Clone() => new DataWriterProtocolStatusStatistics(this);

        /// <summary>
        /// Hash of status alone; the containers feed it into their own HashCode.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DataWriterProtocolStatusStatistics);

        public bool Equals(DataWriterProtocolStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality comes down to object.Equals on the two status members.
            return Equals(status, other.status);
        }

        /// <summary>
        /// Text is "DataWriterProtocolStatusStatistics[status = S]".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataWriterProtocolStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DomainParticipantEntityStatistics holds a participant's numbers, a nested ProcessStatistics
    /// and three remote counts, keyed by participant key and period.
    /// </summary>
    public class DomainParticipantEntityStatistics : IDataTransportType, ICloneable, IEquatable<DomainParticipantEntityStatistics>
    {
        /// <summary>
        /// Key member paired with period.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t participant_key { get; set; }

        /// <summary>
        /// Second key member; each period value is a separate instance.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// The three numbers start at 0.
        /// </summary>
        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// ProcessStatistics is defined in this file, so copying and equality recurse into its four
        /// Duration_t members and two byte counts.
        /// </summary>
        public global::renlarex.dds.monitoring.ProcessStatistics process { get; set; }

        /// <summary>
        /// The three counts are signed ints that start at 0; no check keeps them non-negative.
        /// </summary>
        public int remoteParticipantCount { get; set; }

        /// <summary>
        /// Compared with == and hashed like the other counts.
        /// </summary>
        public int remoteWriterCount { get; set; }

        /// <summary>
        /// Last member in plugin order.
        /// </summary>
        public int remoteReaderCount { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DomainParticipantEntityStatistics()
        {
            // Only the three reference members need objects; the counts and numbers default to 0.
            participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            period = new global::DDSMonitoring.Duration_t();
            // The ProcessStatistics constructor creates its four Duration_t objects, so the CPU
            // time members are non-null from the start.
            process = new global::renlarex.dds.monitoring.ProcessStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DomainParticipantEntityStatistics(DomainParticipantEntityStatistics other) : this()
        {
            // A null source leaves the defaults from this().
            if (other == null)
            {
                return;
            }
            participant_key = other.participant_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_key);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // Uses the shown ProcessStatistics copy constructor, which rebuilds each Duration_t.
            // The copy therefore shares no duration object with the source.
            process = other.process == null ? null : new global::renlarex.dds.monitoring.ProcessStatistics(other.process);
            // The counts are copied by value.
            remoteParticipantCount = other.remoteParticipantCount;
            remoteWriterCount = other.remoteWriterCount;
            remoteReaderCount = other.remoteReaderCount;
        }

        /// <summary>
        /// Deep copy as object.
        /// </summary>
        public object Clone() => new DomainParticipantEntityStatistics(this);

        /// <summary>
        /// Nine members hashed; process contributes the combined hash of its six members.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(participant_key);
            hashCode.Add(period);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(process);
            hashCode.Add(remoteParticipantCount);
            hashCode.Add(remoteWriterCount);
            hashCode.Add(remoteReaderCount);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DomainParticipantEntityStatistics);

        public bool Equals(DomainParticipantEntityStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Keys first, then the numbers, the process block and the counts. For example, counts
            // of 4 vs 5 remote writers make two otherwise identical samples unequal.
            return Equals(participant_key, other.participant_key)
                && Equals(period, other.period)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(process, other.process)
                && remoteParticipantCount == other.remoteParticipantCount
                && remoteWriterCount == other.remoteWriterCount
                && remoteReaderCount == other.remoteReaderCount;
        }

        /// <summary>
        /// The nested process prints as "ProcessStatistics[…]" inside this text.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DomainParticipantEntityStatistics[");
            builder.Append("participant_key = ").Append(participant_key);
            builder.Append(", period = ").Append(period);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            // The full ProcessStatistics text appears here, or nothing if process is null.
            builder.Append(", process = ").Append(process);
            builder.Append(", remoteParticipantCount = ").Append(remoteParticipantCount);
            builder.Append(", remoteWriterCount = ").Append(remoteWriterCount);
            builder.Append(", remoteReaderCount = ").Append(remoteReaderCount);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// InconsistentTopicStatusStatistics wraps one InconsistentTopicStatus for
    /// TopicEntityStatistics.
    /// </summary>
    public class InconsistentTopicStatusStatistics : IDataTransportType, ICloneable, IEquatable<InconsistentTopicStatusStatistics>
    {
        /// <summary>
        /// Sole member; not a key.
        /// </summary>
        public global::DDSMonitoring.InconsistentTopicStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public InconsistentTopicStatusStatistics()
        {
            // A new wrapper always starts with its own status.
            status = new global::DDSMonitoring.InconsistentTopicStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public InconsistentTopicStatusStatistics(InconsistentTopicStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // A null status is kept as null; otherwise it is rebuilt through its copy constructor.
            status = other.status == null ? null : new global::DDSMonitoring.InconsistentTopicStatus(other.status);
        }

        public object Clone() => new InconsistentTopicStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as InconsistentTopicStatusStatistics);

        public bool Equals(InconsistentTopicStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // object.Equals on status decides equality.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            // Prints "InconsistentTopicStatusStatistics[status = S]".
            var builder = new System.Text.StringBuilder("InconsistentTopicStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// LivelinessChangedStatusStatistics wraps one LivelinessChangedStatus, held by
    /// DataReaderEntityStatistics.
    /// </summary>
    public class LivelinessChangedStatusStatistics : IDataTransportType, ICloneable, IEquatable<LivelinessChangedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.LivelinessChangedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public LivelinessChangedStatusStatistics()
        {
            status = new global::DDSMonitoring.LivelinessChangedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public LivelinessChangedStatusStatistics(LivelinessChangedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Null-preserving copy into a new status object.
            status = other.status == null ? null : new global::DDSMonitoring.LivelinessChangedStatus(other.status);
        }

        public object Clone() => new LivelinessChangedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Hash of the single status, 0 for null.
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as LivelinessChangedStatusStatistics);

        public bool Equals(LivelinessChangedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equal when the two status members are equal by object.Equals.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("LivelinessChangedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// LivelinessLostStatusStatistics wraps one LivelinessLostStatus, held by
    /// DataWriterEntityStatistics.
    /// </summary>
    public class LivelinessLostStatusStatistics : IDataTransportType, ICloneable, IEquatable<LivelinessLostStatusStatistics>
    {
        /// <summary>
        /// Only member; no key.
        /// </summary>
        public global::DDSMonitoring.LivelinessLostStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public LivelinessLostStatusStatistics()
        {
            // Fresh status on construction.
            status = new global::DDSMonitoring.LivelinessLostStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public LivelinessLostStatusStatistics(LivelinessLostStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // A separate status object in the copy, or null.
            status = other.status == null ? null : new global::DDSMonitoring.LivelinessLostStatus(other.status);
        }

        public object Clone() => new LivelinessLostStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as LivelinessLostStatusStatistics);

        public bool Equals(LivelinessLostStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality is that of the wrapped status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            // A null status prints as empty after "status = ".
            var builder = new System.Text.StringBuilder("LivelinessLostStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// OfferedDeadlineMissedStatusStatistics wraps one OfferedDeadlineMissedStatus for
    /// DataWriterEntityStatistics.
    /// </summary>
    public class OfferedDeadlineMissedStatusStatistics : IDataTransportType, ICloneable, IEquatable<OfferedDeadlineMissedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.OfferedDeadlineMissedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public OfferedDeadlineMissedStatusStatistics()
        {
            status = new global::DDSMonitoring.OfferedDeadlineMissedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public OfferedDeadlineMissedStatusStatistics(OfferedDeadlineMissedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Rebuilt through its copy constructor unless null.
            status = other.status == null ? null : new global::DDSMonitoring.OfferedDeadlineMissedStatus(other.status);
        }

        public object Clone() => new OfferedDeadlineMissedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as OfferedDeadlineMissedStatusStatistics);

        public bool Equals(OfferedDeadlineMissedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Delegates to object.Equals on the single status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            // Prints the class name, then the status text, in brackets.
            var builder = new System.Text.StringBuilder("OfferedDeadlineMissedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// OfferedIncompatibleQosStatusStatistics wraps one OfferedIncompatibleQosStatus for
    /// DataWriterEntityStatistics.
    /// </summary>
    public class OfferedIncompatibleQosStatusStatistics : IDataTransportType, ICloneable, IEquatable<OfferedIncompatibleQosStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.OfferedIncompatibleQosStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public OfferedIncompatibleQosStatusStatistics()
        {
            // The default status is created here.
            status = new global::DDSMonitoring.OfferedIncompatibleQosStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public OfferedIncompatibleQosStatusStatistics(OfferedIncompatibleQosStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Null stays null; otherwise the copy gets a new status object.
            status = other.status == null ? null : new global::DDSMonitoring.OfferedIncompatibleQosStatus(other.status);
        }

        public object Clone() => new OfferedIncompatibleQosStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as OfferedIncompatibleQosStatusStatistics);

        public bool Equals(OfferedIncompatibleQosStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality of the wrapper is equality of its status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("OfferedIncompatibleQosStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// ProcessStatistics holds CPU time figures as four Duration_t members and two unsigned 64-bit
    /// memory counts. It has no key and appears nested in
    /// DomainParticipantEntityStatistics.process.
    /// </summary>
    public class ProcessStatistics : IDataTransportType, ICloneable, IEquatable<ProcessStatistics>
    {
        /// <summary>
        /// One of four Duration_t members, each built fresh by the constructor.
        /// </summary>
        public global::DDSMonitoring.Duration_t user_cpu_time { get; set; }

        /// <summary>
        /// No relation to user_cpu_time is computed or checked here; both are stored as given.
        /// </summary>
        public global::DDSMonitoring.Duration_t user_cpu_time_change { get; set; }

        /// <summary>
        /// Deep-copied through the Duration_t copy constructor.
        /// </summary>
        public global::DDSMonitoring.Duration_t kernel_cpu_time { get; set; }

        public global::DDSMonitoring.Duration_t kernel_cpu_time_change { get; set; }

        /// <summary>
        /// ulong, so values above 4 GiB fit without overflow.
        /// </summary>
        public ulong physical_memory_bytes { get; set; }

        /// <summary>
        /// No check that this is at least physical_memory_bytes; both are copied and compared
        /// as-is.
        /// </summary>
        public ulong total_memory_bytes { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public ProcessStatistics()
        {
            // Only the Duration_t members need objects; the two byte counts start at 0.
            user_cpu_time = new global::DDSMonitoring.Duration_t();
            user_cpu_time_change = new global::DDSMonitoring.Duration_t();
            kernel_cpu_time = new global::DDSMonitoring.Duration_t();
            kernel_cpu_time_change = new global::DDSMonitoring.Duration_t();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public ProcessStatistics(ProcessStatistics other) : this()
        {
            // With a null source the four default durations remain.
            if (other == null)
            {
                return;
            }
            // Each duration is rebuilt from the source's, or left null when the source's is null.
            user_cpu_time = other.user_cpu_time == null ? null : new global::DDSMonitoring.Duration_t(other.user_cpu_time);
            user_cpu_time_change = other.user_cpu_time_change == null ? null : new global::DDSMonitoring.Duration_t(other.user_cpu_time_change);
            kernel_cpu_time = other.kernel_cpu_time == null ? null : new global::DDSMonitoring.Duration_t(other.kernel_cpu_time);
            kernel_cpu_time_change = other.kernel_cpu_time_change == null ? null : new global::DDSMonitoring.Duration_t(other.kernel_cpu_time_change);
            // Plain value copies of the byte counts.
            physical_memory_bytes = other.physical_memory_bytes;
            total_memory_bytes = other.total_memory_bytes;
        }

        /// <summary>
        /// Deep copy as object.
        /// </summary>
        public object Clone() => new ProcessStatistics(this);

        /// <summary>
        /// Six members hashed, the same set Equals uses.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(user_cpu_time);
            hashCode.Add(user_cpu_time_change);
            hashCode.Add(kernel_cpu_time);
            hashCode.Add(kernel_cpu_time_change);
            hashCode.Add(physical_memory_bytes);
            hashCode.Add(total_memory_bytes);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as ProcessStatistics);

        public bool Equals(ProcessStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Durations are compared through object.Equals, and the byte counts with ==.
            return Equals(user_cpu_time, other.user_cpu_time)
                && Equals(user_cpu_time_change, other.user_cpu_time_change)
                && Equals(kernel_cpu_time, other.kernel_cpu_time)
                && Equals(kernel_cpu_time_change, other.kernel_cpu_time_change)
                && physical_memory_bytes == other.physical_memory_bytes
                && total_memory_bytes == other.total_memory_bytes;
        }

        /// <summary>
        /// Durations print through their own ToString, and the byte counts as decimal numbers.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("ProcessStatistics[");
            builder.Append("user_cpu_time = ").Append(user_cpu_time);
            builder.Append(", user_cpu_time_change = ").Append(user_cpu_time_change);
            builder.Append(", kernel_cpu_time = ").Append(kernel_cpu_time);
            builder.Append(", kernel_cpu_time_change = ").Append(kernel_cpu_time_change);
            builder.Append(", physical_memory_bytes = ").Append(physical_memory_bytes);
            builder.Append(", total_memory_bytes = ").Append(total_memory_bytes);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// PublicationMatchedStatusStatistics wraps one PublicationMatchedStatus for
    /// DataWriterEntityStatistics.
    /// </summary>
    public class PublicationMatchedStatusStatistics : IDataTransportType, ICloneable, IEquatable<PublicationMatchedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.PublicationMatchedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public PublicationMatchedStatusStatistics()
        {
            status = new global::DDSMonitoring.PublicationMatchedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public PublicationMatchedStatusStatistics(PublicationMatchedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // A new status object from the source's, or null.
            status = other.status == null ? null : new global::DDSMonitoring.PublicationMatchedStatus(other.status);
        }

        public object Clone() => new PublicationMatchedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as PublicationMatchedStatusStatistics);

        public bool Equals(PublicationMatchedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality is that of the wrapped status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            // Prints "PublicationMatchedStatusStatistics[status = S]".
            var builder = new System.Text.StringBuilder("PublicationMatchedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// ReliableReaderActivityChangedStatusStatistics wraps one ReliableReaderActivityChangedStatus
    /// for DataWriterEntityStatistics.
    /// </summary>
    public class ReliableReaderActivityChangedStatusStatistics : IDataTransportType, ICloneable, IEquatable<ReliableReaderActivityChangedStatusStatistics>
    {
        /// <summary>
        /// Only member; not a key.
        /// </summary>
        public global::DDSMonitoring.ReliableReaderActivityChangedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public ReliableReaderActivityChangedStatusStatistics()
        {
            status = new global::DDSMonitoring.ReliableReaderActivityChangedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public ReliableReaderActivityChangedStatusStatistics(ReliableReaderActivityChangedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Null-preserving rebuild through the status copy constructor.
            status = other.status == null ? null : new global::DDSMonitoring.ReliableReaderActivityChangedStatus(other.status);
        }

        public object Clone() => new ReliableReaderActivityChangedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as ReliableReaderActivityChangedStatusStatistics);

        public bool Equals(ReliableReaderActivityChangedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // object.Equals on status decides.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("ReliableReaderActivityChangedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// ReliableWriterCacheChangedStatusStatistics wraps one ReliableWriterCacheChangedStatus for
    /// DataWriterEntityStatistics.
    /// </summary>
    public class ReliableWriterCacheChangedStatusStatistics : IDataTransportType, ICloneable, IEquatable<ReliableWriterCacheChangedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.ReliableWriterCacheChangedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public ReliableWriterCacheChangedStatusStatistics()
        {
            status = new global::DDSMonitoring.ReliableWriterCacheChangedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public ReliableWriterCacheChangedStatusStatistics(ReliableWriterCacheChangedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // The copy gets its own status object unless the source's is null.
            status = other.status == null ? null : new global::DDSMonitoring.ReliableWriterCacheChangedStatus(other.status);
        }

        public object Clone() => new ReliableWriterCacheChangedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as ReliableWriterCacheChangedStatusStatistics);

        public bool Equals(ReliableWriterCacheChangedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equal exactly when the two status members are equal.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("ReliableWriterCacheChangedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// RequestedDeadlineMissedStatusStatistics wraps one RequestedDeadlineMissedStatus for
    /// DataReaderEntityStatistics.
    /// </summary>
    public class RequestedDeadlineMissedStatusStatistics : IDataTransportType, ICloneable, IEquatable<RequestedDeadlineMissedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.RequestedDeadlineMissedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public RequestedDeadlineMissedStatusStatistics()
        {
            status = new global::DDSMonitoring.RequestedDeadlineMissedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public RequestedDeadlineMissedStatusStatistics(RequestedDeadlineMissedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Rebuilt through its copy constructor, or kept null.
            status = other.status == null ? null : new global::DDSMonitoring.RequestedDeadlineMissedStatus(other.status);
        }

        public object Clone() => new RequestedDeadlineMissedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as RequestedDeadlineMissedStatusStatistics);

        public bool Equals(RequestedDeadlineMissedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Delegates to object.Equals on status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("RequestedDeadlineMissedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// RequestedIncompatibleQosStatusStatistics wraps one RequestedIncompatibleQosStatus for
    /// DataReaderEntityStatistics.
    /// </summary>
    public class RequestedIncompatibleQosStatusStatistics : IDataTransportType, ICloneable, IEquatable<RequestedIncompatibleQosStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.RequestedIncompatibleQosStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public RequestedIncompatibleQosStatusStatistics()
        {
            status = new global::DDSMonitoring.RequestedIncompatibleQosStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public RequestedIncompatibleQosStatusStatistics(RequestedIncompatibleQosStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // A separate status in the copy, or null when the source has none.
            status = other.status == null ? null : new global::DDSMonitoring.RequestedIncompatibleQosStatus(other.status);
        }

        public object Clone() => new RequestedIncompatibleQosStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as RequestedIncompatibleQosStatusStatistics);

        public bool Equals(RequestedIncompatibleQosStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality of the wrapped status.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("RequestedIncompatibleQosStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// SampleLostStatusStatistics wraps one SampleLostStatus for DataReaderEntityStatistics.
    /// </summary>
    public class SampleLostStatusStatistics : IDataTransportType, ICloneable, IEquatable<SampleLostStatusStatistics>
    {
        /// <summary>
        /// Only member; not a key.
        /// </summary>
        public global::DDSMonitoring.SampleLostStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public SampleLostStatusStatistics()
        {
            status = new global::DDSMonitoring.SampleLostStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public SampleLostStatusStatistics(SampleLostStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Null-preserving copy into a new status object.
            status = other.status == null ? null : new global::DDSMonitoring.SampleLostStatus(other.status);
        }

        public object Clone() => new SampleLostStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as SampleLostStatusStatistics);

        public bool Equals(SampleLostStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // object.Equals on the two status members.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("SampleLostStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// SampleRejectedStatusStatistics wraps one SampleRejectedStatus for
    /// DataReaderEntityStatistics.
    /// </summary>
    public class SampleRejectedStatusStatistics : IDataTransportType, ICloneable, IEquatable<SampleRejectedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.SampleRejectedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public SampleRejectedStatusStatistics()
        {
            status = new global::DDSMonitoring.SampleRejectedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public SampleRejectedStatusStatistics(SampleRejectedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // The copy holds its own status object, or null.
            status = other.status == null ? null : new global::DDSMonitoring.SampleRejectedStatus(other.status);
        }

        public object Clone() => new SampleRejectedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as SampleRejectedStatusStatistics);

        public bool Equals(SampleRejectedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equal when the wrapped statuses are equal.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("SampleRejectedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// SubscriptionMatchedStatusStatistics wraps one SubscriptionMatchedStatus for
    /// DataReaderEntityStatistics.
    /// </summary>
    public class SubscriptionMatchedStatusStatistics : IDataTransportType, ICloneable, IEquatable<SubscriptionMatchedStatusStatistics>
    {
        /// <summary>
        /// Only member.
        /// </summary>
        public global::DDSMonitoring.SubscriptionMatchedStatus status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public SubscriptionMatchedStatusStatistics()
        {
            status = new global::DDSMonitoring.SubscriptionMatchedStatus();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public SubscriptionMatchedStatusStatistics(SubscriptionMatchedStatusStatistics other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Rebuilt through the status copy constructor unless null.
            status = other.status == null ? null : new global::DDSMonitoring.SubscriptionMatchedStatus(other.status);
        }

        public object Clone() => new SubscriptionMatchedStatusStatistics(this);

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as SubscriptionMatchedStatusStatistics);

        public bool Equals(SubscriptionMatchedStatusStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // object.Equals on status decides equality.
            return Equals(status, other.status);
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("SubscriptionMatchedStatusStatistics[");
            builder.Append("status = ").Append(status);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// TopicEntityStatistics holds a topic's identifying data and its inconsistent-topic wrapper,
    /// keyed by topic key and period. Like TopicDescription, it declares topic_name before
    /// type_name.
    /// </summary>
    public class TopicEntityStatistics : IDataTransportType, ICloneable, IEquatable<TopicEntityStatistics>
    {
        /// <summary>
        /// Key member paired with period.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t topic_key { get; set; }

        /// <summary>
        /// Second key member; each period value is a separate instance.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.Duration_t period { get; set; }

        /// <summary>
        /// Not a key; deep-copied and compared like the keys.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t participant_key { get; set; }

        /// <summary>
        /// Starts empty; compared ordinally.
        /// </summary>
        public string topic_name { get; set; }

        /// <summary>
        /// Declared after topic_name, the plugin order this class follows.
        /// </summary>
        public string type_name { get; set; }

        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// Wrapper from this file; copies and comparisons recurse into its InconsistentTopicStatus.
        /// </summary>
        public global::renlarex.dds.monitoring.InconsistentTopicStatusStatistics inconsistent_topic_status { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public TopicEntityStatistics()
        {
            // Both keys, the period and participant_key get fresh objects.
            topic_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            period = new global::DDSMonitoring.Duration_t();
            participant_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // Both names start as empty strings.
            topic_name = string.Empty;
            type_name = string.Empty;
            inconsistent_topic_status = new global::renlarex.dds.monitoring.InconsistentTopicStatusStatistics();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public TopicEntityStatistics(TopicEntityStatistics other) : this()
        {
            // A null source leaves all defaults in place.
            if (other == null)
            {
                return;
            }
            // Each nested key is rebuilt or left null, matching the source.
            topic_key = other.topic_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.topic_key);
            period = other.period == null ? null : new global::DDSMonitoring.Duration_t(other.period);
            participant_key = other.participant_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_key);
            // Immutable strings are shared between source and copy.
            topic_name = other.topic_name;
            type_name = other.type_name;
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // The shown wrapper copy constructor rebuilds the status as well.
            inconsistent_topic_status = other.inconsistent_topic_status == null ? null : new global::renlarex.dds.monitoring.InconsistentTopicStatusStatistics(other.inconsistent_topic_status);
        }

        /// <summary>
        /// Object-typed deep copy.
        /// </summary>
        public object Clone() => new TopicEntityStatistics(this);

        /// <summary>
        /// Nine members hashed in declaration order, matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(topic_key);
            hashCode.Add(period);
            hashCode.Add(participant_key);
            hashCode.Add(topic_name);
            hashCode.Add(type_name);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(inconsistent_topic_status);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as TopicEntityStatistics);

        public bool Equals(TopicEntityStatistics other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Keys first, then names and numbers, then the wrapper, whose Equals compares the two
            // status members.
            return Equals(topic_key, other.topic_key)
                && Equals(period, other.period)
                && Equals(participant_key, other.participant_key)
                && topic_name == other.topic_name
                && type_name == other.type_name
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(inconsistent_topic_status, other.inconsistent_topic_status);
        }

        /// <summary>
        /// Prints the members in declaration order, with the wrapper nested as its own bracketed
        /// text.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("TopicEntityStatistics[");
            builder.Append("topic_key = ").Append(topic_key);
            builder.Append(", period = ").Append(period);
            builder.Append(", participant_key = ").Append(participant_key);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", type_name = ").Append(type_name);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            // Ends with the full "InconsistentTopicStatusStatistics[status = …]" text.
            builder.Append(", inconsistent_topic_status = ").Append(inconsistent_topic_status);
            return builder.Append("]").ToString();
        }
    }
}
