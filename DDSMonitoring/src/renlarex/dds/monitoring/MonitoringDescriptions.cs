// Generated data types of the DDS monitoring topics (renlarex::dds::monitoring): the entity
// descriptions that the type plugins of this part read and write. Each class holds the members
// its plugin converts, in the plugin's order; key members carry the Key annotation.
using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.dds.monitoring
{
    /// <summary>
    /// DataReaderDescription sample type: the plugin handles it as an IDataTransportType, and
    /// callers can clone it and compare it by value. Equality and hashing cover all thirteen
    /// members, not just the key. Two samples for the same entity_key whose qos differs are
    /// therefore unequal and usually hash apart.
    /// </summary>
    public class DataReaderDescription : IDataTransportType, ICloneable, IEquatable<DataReaderDescription>
    {
        /// <summary>
        /// The only member marked Key, so it alone picks the DDS instance a sample updates, while
        /// Equals below still compares every member. The constructor gives it its own
        /// BuiltinTopicKey_t, so it is non-null until someone assigns null.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        /// <summary>
        /// Same type as entity_key but not annotated, so it plays no part in choosing the instance;
        /// it is deep-copied, hashed and compared like the other nested members.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t subscriber_entity_key { get; set; }

        /// <summary>
        /// Plain BuiltinTopicKey_t member, copied through the BuiltinTopicKey_t copy constructor
        /// and compared through its Equals like the two keys above it.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t topic_entity_key { get; set; }

        /// <summary>
        /// Not set by the constructor, so a fresh sample holds false; Equals compares it with ==
        /// and ToString prints it as True or False.
        /// </summary>
        public bool is_content_filtered { get; set; }

        /// <summary>
        /// Signed int, while host_id and process_id below are uint; all three start at 0 because
        /// the constructor leaves value members alone.
        /// </summary>
        public int domain_id { get; set; }

        /// <summary>
        /// Unsigned 32-bit value with no range check here; any uint is stored, copied and compared
        /// as given.
        /// </summary>
        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// Starts as string.Empty but may be set to null. Two nulls compare equal under ==, and a
        /// null prints as nothing after "type_name = ".
        /// </summary>
        public string type_name { get; set; }

        /// <summary>
        /// Compared with the string == operator, which is ordinal and case-sensitive, so "Foo" and
        /// "foo" make the samples unequal.
        /// </summary>
        public string topic_name { get; set; }

        /// <summary>
        /// No bound or ordering against serialized_sample_min_size is checked here; any int,
        /// negative included, passes through copy, hash and Equals unchanged.
        /// </summary>
        public int serialized_sample_max_size { get; set; }

        public int serialized_sample_min_size { get; set; }

        /// <summary>
        /// Plain int like the two sizes above it; it takes part in Equals and GetHashCode, so
        /// changing it changes the sample's hash.
        /// </summary>
        public int serialized_key_max_size { get; set; }

        /// <summary>
        /// Typed as DataReaderQos; the copy constructor builds a separate DataReaderQos object, so
        /// assigning members on a clone's qos object leaves the source's qos object untouched.
        /// </summary>
        public global::DDSMonitoring.DataReaderQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataReaderDescription()
        {
            // Each reference member gets a new object of its own, so two freshly built samples
            // never share a nested key or qos instance.
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            subscriber_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            topic_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // Strings start empty rather than null, so a fresh sample prints "type_name = " with
            // nothing after it and compares equal to another fresh sample on this member.
            type_name = string.Empty;
            topic_name = string.Empty;
            // Last nested default; after this no reference member of a new sample is null.
            qos = new global::DDSMonitoring.DataReaderQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataReaderDescription(DataReaderDescription other) : this()
        {
            // this() has already run and set the defaults. Returning here on null keeps them and
            // avoids a NullReferenceException on the reads of other below.
            if (other == null)
            {
                return;
            }
            // A null nested member in the source stays null in the copy instead of reverting to a
            // default object. Otherwise the copy gets a new BuiltinTopicKey_t built from the
            // source's, so later assignments to its members do not reach the source object.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            subscriber_entity_key = other.subscriber_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.subscriber_entity_key);
            topic_entity_key = other.topic_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.topic_entity_key);
            // Value members are copied by plain assignment, which already makes them independent
            // of the source.
            is_content_filtered = other.is_content_filtered;
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // Strings are shared by reference; .NET strings are immutable, so neither sample can
            // change the other's text.
            type_name = other.type_name;
            topic_name = other.topic_name;
            serialized_sample_max_size = other.serialized_sample_max_size;
            serialized_sample_min_size = other.serialized_sample_min_size;
            serialized_key_max_size = other.serialized_key_max_size;
            // Same null-preserving pattern as the keys: a null qos in the source yields a null qos
            // in the copy.
            qos = other.qos == null ? null : new global::DDSMonitoring.DataReaderQos(other.qos);
        }

        /// <summary>
        /// Goes through the copy constructor, so Clone is exactly that deep copy; it returns object
        /// for ICloneable, and callers cast it back.
        /// </summary>
        public object Clone() => new DataReaderDescription(this);

        /// <summary>
        /// Hashes the same members Equals compares, so equal samples get equal hashes. The members
        /// are mutable, so a sample used as a dictionary or set key must not be changed while it is
        /// stored.
        /// </summary>
        public override int GetHashCode()
        {
            // System.HashCode uses a per-process random seed, so the value differs between runs
            // and is meaningless outside this process.
            var hashCode = new HashCode();
            // HashCode.Add calls the member's GetHashCode and adds 0 for null, so a null key
            // hashes without throwing.
            hashCode.Add(entity_key);
            hashCode.Add(subscriber_entity_key);
            hashCode.Add(topic_entity_key);
            hashCode.Add(is_content_filtered);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(type_name);
            hashCode.Add(topic_name);
            hashCode.Add(serialized_sample_max_size);
            hashCode.Add(serialized_sample_min_size);
            hashCode.Add(serialized_key_max_size);
            hashCode.Add(qos);
            // ToHashCode ends the combination; the order of the Add calls matters, so reordering
            // them changes every hash.
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Any argument that is not a DataReaderDescription becomes null through "as", so this
        /// returns false for it.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as DataReaderDescription);

        public bool Equals(DataReaderDescription other)
        {
            // Null is never equal, even to a sample whose members are all at their defaults.
            if (other == null)
            {
                return false;
            }
            // Same instance means equal. The chain below would also return true, because
            // object.Equals is true for identical references, but this skips the walk.
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Walks the members in declaration order and stops at the first mismatch. Nested
            // members go through static object.Equals, which is true for two nulls, false for one,
            // and otherwise calls the nested type's Equals; strings use ordinal ==.
            return Equals(entity_key, other.entity_key)
                && Equals(subscriber_entity_key, other.subscriber_entity_key)
                && Equals(topic_entity_key, other.topic_entity_key)
                && is_content_filtered == other.is_content_filtered
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && type_name == other.type_name
                && topic_name == other.topic_name
                && serialized_sample_max_size == other.serialized_sample_max_size
                && serialized_sample_min_size == other.serialized_sample_min_size
                && serialized_key_max_size == other.serialized_key_max_size
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Produces "DataReaderDescription[entity_key = …, subscriber_entity_key = …, …, qos = …]"
        /// in declaration order. Nested members print through their own ToString.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataReaderDescription[");
            // StringBuilder.Append(object) appends nothing for null, so a null key shows as
            // "entity_key = " followed directly by the comma.
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", subscriber_entity_key = ").Append(subscriber_entity_key);
            builder.Append(", topic_entity_key = ").Append(topic_entity_key);
            builder.Append(", is_content_filtered = ").Append(is_content_filtered);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", type_name = ").Append(type_name);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", serialized_sample_max_size = ").Append(serialized_sample_max_size);
            builder.Append(", serialized_sample_min_size = ").Append(serialized_sample_min_size);
            builder.Append(", serialized_key_max_size = ").Append(serialized_key_max_size);
            builder.Append(", qos = ").Append(qos);
            // The closing bracket is added last; every member above is appended before it.
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DataWriterDescription sample type: it mirrors DataReaderDescription, but with
    /// publisher_entity_key in place of subscriber_entity_key, no is_content_filtered member, and a
    /// DataWriterQos. All twelve members count for equality and hashing.
    /// </summary>
    public class DataWriterDescription : IDataTransportType, ICloneable, IEquatable<DataWriterDescription>
    {
        /// <summary>
        /// Sole instance key; the two other BuiltinTopicKey_t members below are ordinary data.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        /// <summary>
        /// Not annotated as key; it is deep-copied and compared, but does not choose the instance.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t publisher_entity_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t topic_entity_key { get; set; }

        /// <summary>
        /// Value members from here to serialized_key_max_size are left at 0 by the constructor.
        /// </summary>
        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// type_name is declared before topic_name here, the same order as in
        /// DataReaderDescription.
        /// </summary>
        public string type_name { get; set; }

        public string topic_name { get; set; }

        public int serialized_sample_max_size { get; set; }

        public int serialized_sample_min_size { get; set; }

        public int serialized_key_max_size { get; set; }

        /// <summary>
        /// DataWriterQos; the copy constructor rebuilds it through its own copy constructor unless
        /// it is null.
        /// </summary>
        public global::DDSMonitoring.DataWriterQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DataWriterDescription()
        {
            // Fresh nested objects per sample, so samples built here never share state through a
            // key or qos reference.
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            publisher_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            topic_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            type_name = string.Empty;
            topic_name = string.Empty;
            qos = new global::DDSMonitoring.DataWriterQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DataWriterDescription(DataWriterDescription other) : this()
        {
            // Early return keeps the defaults from this() and avoids dereferencing a null source.
            if (other == null)
            {
                return;
            }
            // Null stays null in the copy; a non-null key becomes a new BuiltinTopicKey_t built
            // from the source's.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            publisher_entity_key = other.publisher_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.publisher_entity_key);
            topic_entity_key = other.topic_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.topic_entity_key);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            // Shared string references are fine here because strings cannot be changed in place.
            type_name = other.type_name;
            topic_name = other.topic_name;
            serialized_sample_max_size = other.serialized_sample_max_size;
            serialized_sample_min_size = other.serialized_sample_min_size;
            serialized_key_max_size = other.serialized_key_max_size;
            qos = other.qos == null ? null : new global::DDSMonitoring.DataWriterQos(other.qos);
        }

        /// <summary>
        /// Deep copy via the copy constructor; the result must be cast from object.
        /// </summary>
        public object Clone() => new DataWriterDescription(this);

        /// <summary>
        /// Covers the same twelve members Equals checks, keeping equal samples on equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            // Per-process seeded, so never persist or transmit this value.
            var hashCode = new HashCode();
            hashCode.Add(entity_key);
            hashCode.Add(publisher_entity_key);
            hashCode.Add(topic_entity_key);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(type_name);
            hashCode.Add(topic_name);
            hashCode.Add(serialized_sample_max_size);
            hashCode.Add(serialized_sample_min_size);
            hashCode.Add(serialized_key_max_size);
            hashCode.Add(qos);
            return hashCode.ToHashCode();
        }

        /// <summary>
        /// An argument of another type or null ends up in the typed Equals as null and yields
        /// false.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as DataWriterDescription);

        public bool Equals(DataWriterDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Short-circuits at the first differing member. For example, two writers that differ
            // only in host_id (5 vs 6) pass the three key comparisons and domain_id, then fail at
            // host_id.
            return Equals(entity_key, other.entity_key)
                && Equals(publisher_entity_key, other.publisher_entity_key)
                && Equals(topic_entity_key, other.topic_entity_key)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && type_name == other.type_name
                && topic_name == other.topic_name
                && serialized_sample_max_size == other.serialized_sample_max_size
                && serialized_sample_min_size == other.serialized_sample_min_size
                && serialized_key_max_size == other.serialized_key_max_size
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Output starts with "DataWriterDescription[" and lists the members in declaration order;
        /// a null string or nested member prints as empty.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DataWriterDescription[");
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", publisher_entity_key = ").Append(publisher_entity_key);
            builder.Append(", topic_entity_key = ").Append(topic_entity_key);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", type_name = ").Append(type_name);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", serialized_sample_max_size = ").Append(serialized_sample_max_size);
            builder.Append(", serialized_sample_min_size = ").Append(serialized_sample_min_size);
            builder.Append(", serialized_key_max_size = ").Append(serialized_key_max_size);
            builder.Append(", qos = ").Append(qos);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// DomainParticipantDescription sample type: a keyed entity with its domain, host and process
    /// numbers and a DomainParticipantQos. It has no strings, so the constructor only creates the
    /// two nested objects.
    /// </summary>
    public class DomainParticipantDescription : IDataTransportType, ICloneable, IEquatable<DomainParticipantDescription>
    {
        /// <summary>
        /// Key member; with no other BuiltinTopicKey_t present, this is the only key-typed member
        /// in this class.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        /// <summary>
        /// Starts at 0, as do host_id and process_id, since the constructor does not touch value
        /// members.
        /// </summary>
        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// DomainParticipantQos member, deep-copied when non-null and compared through
        /// object.Equals.
        /// </summary>
        public global::DDSMonitoring.DomainParticipantQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public DomainParticipantDescription()
        {
            // Only the reference members need construction; the three numeric members already
            // default to 0.
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            qos = new global::DDSMonitoring.DomainParticipantQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public DomainParticipantDescription(DomainParticipantDescription other) : this()
        {
            // A null source leaves the two fresh defaults from this() in place.
            if (other == null)
            {
                return;
            }
            // A null entity_key in the source becomes null in the copy, not a new default key.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            qos = other.qos == null ? null : new global::DDSMonitoring.DomainParticipantQos(other.qos);
        }

        /// <summary>
        /// Returns the copy-constructor result boxed as object.
        /// </summary>
        public object Clone() => new DomainParticipantDescription(this);

        /// <summary>
        /// Five members, matching Equals exactly, so equal participants hash equally within one
        /// process.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(entity_key);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(qos);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as DomainParticipantDescription);

        public bool Equals(DomainParticipantDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Checks the key first, then the three numbers, and qos last.
            return Equals(entity_key, other.entity_key)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Example shape: domain_id 3, host_id 7 and process_id 1234 give
        /// "DomainParticipantDescription[entity_key = K, domain_id = 3, host_id = 7, process_id =
        /// 1234, qos = Q]", where K and Q are the nested ToString texts.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("DomainParticipantDescription[");
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", qos = ").Append(qos);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// PublisherDescription sample type: the same member layout as SubscriberDescription except for
    /// the qos type. It carries its own key, a second key-typed member, the three numbers and a
    /// PublisherQos.
    /// </summary>
    public class PublisherDescription : IDataTransportType, ICloneable, IEquatable<PublisherDescription>
    {
        /// <summary>
        /// Instance key; participant_entity_key below is data, not key.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        /// <summary>
        /// Not annotated; differs between two samples only through Equals and the hash, not through
        /// instance selection.
        /// </summary>
        public global::DDSMonitoring.BuiltinTopicKey_t participant_entity_key { get; set; }

        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        public global::DDSMonitoring.PublisherQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public PublisherDescription()
        {
            // New objects for both keys and qos; nothing starts null.
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            participant_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            qos = new global::DDSMonitoring.PublisherQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public PublisherDescription(PublisherDescription other) : this()
        {
            if (other == null)
            {
                return;
            }
            // Each nested member is rebuilt from the source's through its copy constructor, or
            // left null when the source's is null.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            participant_entity_key = other.participant_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_entity_key);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            qos = other.qos == null ? null : new global::DDSMonitoring.PublisherQos(other.qos);
        }

        /// <summary>
        /// Clone is the copy constructor behind an object-typed result.
        /// </summary>
        public object Clone() => new PublisherDescription(this);

        /// <summary>
        /// Hash covers all six members in declaration order, the same set Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(entity_key);
            hashCode.Add(participant_entity_key);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(qos);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as PublisherDescription);

        public bool Equals(PublisherDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // For example, two publishers that differ only in process_id (10 vs 11) pass the key
            // checks, domain_id and host_id, then fail on process_id.
            return Equals(entity_key, other.entity_key)
                && Equals(participant_entity_key, other.participant_entity_key)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Members print in declaration order between "PublisherDescription[" and "]".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("PublisherDescription[");
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", participant_entity_key = ").Append(participant_entity_key);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", qos = ").Append(qos);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// SubscriberDescription sample type: the same layout as PublisherDescription but with
    /// SubscriberQos. Construction, copying, hashing and equality follow the same rules.
    /// </summary>
    public class SubscriberDescription : IDataTransportType, ICloneable, IEquatable<SubscriberDescription>
    {
        /// <summary>
        /// Instance key of the subscriber sample.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t participant_entity_key { get; set; }

        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// SubscriberQos, the only member whose type differs from PublisherDescription.
        /// </summary>
        public global::DDSMonitoring.SubscriberQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public SubscriberDescription()
        {
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            participant_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            // The qos default is created along with the two keys, so a fresh sample has no null
            // references.
            qos = new global::DDSMonitoring.SubscriberQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public SubscriberDescription(SubscriberDescription other) : this()
        {
            if (other == null)
            {
                return;
            }
            // The copy holds null where the source did, and a separate BuiltinTopicKey_t
            // otherwise.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            participant_entity_key = other.participant_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_entity_key);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            qos = other.qos == null ? null : new global::DDSMonitoring.SubscriberQos(other.qos);
        }

        public object Clone() => new SubscriberDescription(this);

        /// <summary>
        /// All six members are hashed, matching the typed Equals below.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(entity_key);
            hashCode.Add(participant_entity_key);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(qos);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as SubscriberDescription);

        public bool Equals(SubscriberDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Key first, then participant_entity_key, the numbers and qos.
            return Equals(entity_key, other.entity_key)
                && Equals(participant_entity_key, other.participant_entity_key)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Null nested members print as empty text after their "= ".
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("SubscriberDescription[");
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", participant_entity_key = ").Append(participant_entity_key);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", qos = ").Append(qos);
            return builder.Append("]").ToString();
        }
    }

    /// <summary>
    /// TopicDescription sample type: the topic's key, the participant key, the numbers, topic and
    /// type names, tc_serialized_size and a TopicQos. Here topic_name precedes type_name, the
    /// reverse of the reader and writer descriptions, and the plugin relies on this member order.
    /// </summary>
    public class TopicDescription : IDataTransportType, ICloneable, IEquatable<TopicDescription>
    {
        /// <summary>
        /// Sole key; participant_entity_key is carried as data.
        /// </summary>
        [Omg.Types.Key]
        public global::DDSMonitoring.BuiltinTopicKey_t entity_key { get; set; }

        public global::DDSMonitoring.BuiltinTopicKey_t participant_entity_key { get; set; }

        public int domain_id { get; set; }

        public uint host_id { get; set; }

        public uint process_id { get; set; }

        /// <summary>
        /// Declared before type_name; swapping the two would change the plugin order this class
        /// follows.
        /// </summary>
        public string topic_name { get; set; }

        public string type_name { get; set; }

        /// <summary>
        /// Unsigned, unlike the signed serialized sizes of the reader and writer descriptions;
        /// copied, hashed and compared as-is.
        /// </summary>
        public uint tc_serialized_size { get; set; }

        /// <summary>
        /// TopicQos, deep-copied when non-null.
        /// </summary>
        public global::DDSMonitoring.TopicQos qos { get; set; }

        /// <summary>Nested members start as new default instances, strings as empty.</summary>
        public TopicDescription()
        {
            // Both keys, both strings and qos get defaults; tc_serialized_size and the numbers
            // start at 0.
            entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            participant_entity_key = new global::DDSMonitoring.BuiltinTopicKey_t();
            topic_name = string.Empty;
            type_name = string.Empty;
            qos = new global::DDSMonitoring.TopicQos();
        }

        /// <summary>Deep copy; a null source leaves the defaults of the parameterless constructor.</summary>
        public TopicDescription(TopicDescription other) : this()
        {
            // The defaults from this() stay when the source is null.
            if (other == null)
            {
                return;
            }
            // Null-preserving deep copy of the instance key.
            entity_key = other.entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.entity_key);
            participant_entity_key = other.participant_entity_key == null ? null : new global::DDSMonitoring.BuiltinTopicKey_t(other.participant_entity_key);
            domain_id = other.domain_id;
            host_id = other.host_id;
            process_id = other.process_id;
            topic_name = other.topic_name;
            type_name = other.type_name;
            // Value copy; no range check.
            tc_serialized_size = other.tc_serialized_size;
            qos = other.qos == null ? null : new global::DDSMonitoring.TopicQos(other.qos);
        }

        /// <summary>
        /// Same deep copy as the copy constructor, typed as object.
        /// </summary>
        public object Clone() => new TopicDescription(this);

        /// <summary>
        /// Nine members, the same set and order as Equals.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(entity_key);
            hashCode.Add(participant_entity_key);
            hashCode.Add(domain_id);
            hashCode.Add(host_id);
            hashCode.Add(process_id);
            hashCode.Add(topic_name);
            hashCode.Add(type_name);
            hashCode.Add(tc_serialized_size);
            hashCode.Add(qos);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj) => Equals(obj as TopicDescription);

        public bool Equals(TopicDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Ordinal comparison for both names; any case difference in topic_name makes the
            // samples unequal.
            return Equals(entity_key, other.entity_key)
                && Equals(participant_entity_key, other.participant_entity_key)
                && domain_id == other.domain_id
                && host_id == other.host_id
                && process_id == other.process_id
                && topic_name == other.topic_name
                && type_name == other.type_name
                && tc_serialized_size == other.tc_serialized_size
                && Equals(qos, other.qos);
        }

        /// <summary>
        /// Prints topic_name before type_name, following declaration order.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder("TopicDescription[");
            builder.Append("entity_key = ").Append(entity_key);
            builder.Append(", participant_entity_key = ").Append(participant_entity_key);
            builder.Append(", domain_id = ").Append(domain_id);
            builder.Append(", host_id = ").Append(host_id);
            builder.Append(", process_id = ").Append(process_id);
            builder.Append(", topic_name = ").Append(topic_name);
            builder.Append(", type_name = ").Append(type_name);
            builder.Append(", tc_serialized_size = ").Append(tc_serialized_size);
            builder.Append(", qos = ").Append(qos);
            return builder.Append("]").ToString();
        }
    }
}
