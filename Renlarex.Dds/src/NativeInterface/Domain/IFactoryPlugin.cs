/*
 * Declares the operations that create and delete DDS entities, each built from its parent: a
 * participant for a domain id, then its publishers, subscribers and topics, then writers and
 * readers on those. The signatures impose that order, because every creation below the participant
 * needs an existing parent entity.
 */
using System;

using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.NativeInterface.Domain {

    internal interface IFactoryPlugin {
        DomainParticipant CreateParticipant(int domainId, DomainParticipantQos qos);
        void DeleteParticipant(DomainParticipant participant);

        Publisher CreatePublisher(DomainParticipant participant, PublisherQos qos);
        Publisher GetImplicitPublisher(DomainParticipant participant);

        Subscriber CreateSubscriber(DomainParticipant participant, SubscriberQos qos);
        Subscriber GetImplicitSubscriber(DomainParticipant participant);

        IAnyTopic CreateTopic(DomainParticipant participant, String topicName, String typeName);
        /// <summary>
        /// The filtered topic is built on an existing topic plus a filter.
        /// </summary>
        AnyContentFilteredTopic CreateContentFilteredTopic(DomainParticipant participant, String name, IAnyTopic relatedTopic, Filter filter);

        AnyDataWriter CreateDataWriter(Publisher publisher, IAnyTopic topic, DataWriterQos qos);
        /// <summary>
        /// Readers take an ITopicDescription, while writers need an IAnyTopic.
        /// </summary>
        AnyDataReader CreateDataReader(Subscriber subscriber, ITopicDescription topicDescription, DataReaderQos qos);
    }
}
