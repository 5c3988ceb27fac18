/*
 * Reduces each of six monitoring description types to a key-only form and back. Each filter class
 * holds one property, entity_key, marked with the Key attribute. The constructor that takes a
 * description assigns that description's entity_key, and ToTransport builds a fresh description
 * with only that key set. The paired implicit operators go through those two members, so a
 * description converts to its filter and a filter converts back. A round trip from description to
 * filter to description keeps entity_key and leaves every other member of the new description at
 * its default.
 */
namespace renlarex.dds.monitoring
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using Omg.Types;
    using DDSMonitoring;

    public class DomainParticipantDescriptionKeyFilter : ITransportTypeFilter<DomainParticipantDescription>
    {
        /// <summary>
        /// The filter's only state, and the only value carried between the filter and its
        /// description type in either direction.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        /// <summary>
        /// Leaves entity_key at its default, for callers that set the key through the property
        /// afterwards.
        /// </summary>
        public DomainParticipantDescriptionKeyFilter()
        {
        }

        /// <summary>
        /// The argument must not be null, since its entity_key is read directly.
        /// </summary>
        public DomainParticipantDescriptionKeyFilter(DomainParticipantDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        /// <summary>
        /// Only entity_key is set in the initializer, so the result is a key-only description, not
        /// a copy of the one the filter was built from.
        /// </summary>
        public DomainParticipantDescription ToTransport()
        {
            return new DomainParticipantDescription() {
                entity_key = this.entity_key
            };
        }

        /// <summary>
        /// Delegates to ToTransport, so a null filter throws NullReferenceException here, and each
        /// conversion yields a new description object.
        /// </summary>
        public static implicit operator DomainParticipantDescription(DomainParticipantDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        /// <summary>
        /// Goes through the converting constructor, so everything except the key is dropped at this
        /// point.
        /// </summary>
        public static implicit operator DomainParticipantDescriptionKeyFilter(DomainParticipantDescription transport)
        {
            return new DomainParticipantDescriptionKeyFilter(transport);
        }
    }

    public class TopicDescriptionKeyFilter : ITransportTypeFilter<TopicDescription>
    {
        /// <summary>
        /// Same single-key layout as the participant filter above.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        public TopicDescriptionKeyFilter()
        {
        }

        public TopicDescriptionKeyFilter(TopicDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        public TopicDescription ToTransport()
        {
            // Members of TopicDescription other than entity_key come back at their defaults.
            return new TopicDescription() {
                entity_key = this.entity_key
            };
        }

        public static implicit operator TopicDescription(TopicDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator TopicDescriptionKeyFilter(TopicDescription transport)
        {
            return new TopicDescriptionKeyFilter(transport);
        }
    }

    public class PublisherDescriptionKeyFilter : ITransportTypeFilter<PublisherDescription>
    {
        /// <summary>
        /// Same single-key layout as the participant filter above, for publisher descriptions.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        public PublisherDescriptionKeyFilter()
        {
        }

        public PublisherDescriptionKeyFilter(PublisherDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        public PublisherDescription ToTransport()
        {
            // Builds a new PublisherDescription holding only the key; no other member is carried
            // over.
            return new PublisherDescription() {
                entity_key = this.entity_key
            };
        }

        public static implicit operator PublisherDescription(PublisherDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator PublisherDescriptionKeyFilter(PublisherDescription transport)
        {
            return new PublisherDescriptionKeyFilter(transport);
        }
    }

    public class SubscriberDescriptionKeyFilter : ITransportTypeFilter<SubscriberDescription>
    {
        /// <summary>
        /// Same single-key layout as the participant filter above, for subscriber descriptions.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        public SubscriberDescriptionKeyFilter()
        {
        }

        public SubscriberDescriptionKeyFilter(SubscriberDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        public SubscriberDescription ToTransport()
        {
            // Only entity_key survives; a SubscriberDescription converted to this filter and back
            // loses all its other members.
            return new SubscriberDescription() {
                entity_key = this.entity_key
            };
        }

        public static implicit operator SubscriberDescription(SubscriberDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator SubscriberDescriptionKeyFilter(SubscriberDescription transport)
        {
            return new SubscriberDescriptionKeyFilter(transport);
        }
    }

    public class DataReaderDescriptionKeyFilter : ITransportTypeFilter<DataReaderDescription>
    {
        /// <summary>
        /// Same single-key layout as the participant filter above, for data reader descriptions.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        public DataReaderDescriptionKeyFilter()
        {
        }

        public DataReaderDescriptionKeyFilter(DataReaderDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        public DataReaderDescription ToTransport()
        {
            // Returns a new key-only DataReaderDescription, leaving all other members at their
            // defaults.
            return new DataReaderDescription() {
                entity_key = this.entity_key
            };
        }

        public static implicit operator DataReaderDescription(DataReaderDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator DataReaderDescriptionKeyFilter(DataReaderDescription transport)
        {
            return new DataReaderDescriptionKeyFilter(transport);
        }
    }

    public class DataWriterDescriptionKeyFilter : ITransportTypeFilter<DataWriterDescription>
    {
        /// <summary>
        /// Same single-key layout as the participant filter above, for data writer descriptions.
        /// </summary>
        [Key]
        public BuiltinTopicKey_t entity_key { get; set; }

        public DataWriterDescriptionKeyFilter()
        {
        }

        public DataWriterDescriptionKeyFilter(DataWriterDescription transport)
        {
            this.entity_key = transport.entity_key;
        }

        public DataWriterDescription ToTransport()
        {
            // Only entity_key is set, as in the other five filters.
            return new DataWriterDescription() {
                entity_key = this.entity_key
            };
        }

        public static implicit operator DataWriterDescription(DataWriterDescriptionKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator DataWriterDescriptionKeyFilter(DataWriterDescription transport)
        {
            // The description must not be null, because the constructor reads its entity_key.
            return new DataWriterDescriptionKeyFilter(transport);
        }
    }
}
