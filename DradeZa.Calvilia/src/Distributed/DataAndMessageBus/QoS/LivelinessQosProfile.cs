/*
 * Supplies QoS settings for liveliness traffic at Critical priority and leaves most values at the
 * library defaults. Entities under the publisher and subscriber start disabled, the writer's
 * liveliness lease is 10 seconds, and the reader's assertion period is 1 second. Like the info
 * profile, it does not offer topic QoS.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Infrastructure;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.Exceptions;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
	/// <summary>
	/// Please, use the XML2QoS of ConnextDDS to create a profile for your new data type.
	/// </summary>
	internal class LivelinessQosProfile : AbstractQosProfile
	{
		public override PublicationPriorityKind Priority => PublicationPriorityKind.Critical;

		internal override bool canGroupPresentation => false;

		internal LivelinessQosProfile()
		{
			
		}

		internal override TopicQos GetTopicQos(string topicName)
		{
			var qos = DataWriter.GetDefaultTopicQos();

			var def = DefaultQosProfileString;

			// This always throws, with the topic name and the
			// "CalviliaQosLibrary::DefaultQosProfile" string as arguments.
			throw new ProfileUnknownException(topicName, def);
		}

		internal override PublisherQos GetPublisherQos()
		{
			var qos = DataWriter.GetDefaultPublisherQos();

			var def = DefaultQosProfileString;

			qos.EntityFactory = new EntityFactoryQosPolicy
			{
				AutoenableCreatedEntities = false
			};

			return qos;
		}

		internal override DataWriterQos GetDataWriterQos(string topicName)
		{
			var qos = DataWriter.GetDefaultDataWriterQos();

			var def = DefaultQosProfileString;

			// Only the seconds field of the lease is set; the other part of the duration keeps its
			// default value.
			qos.LivelinessLeaseDuration.Sec = 10;

			return qos;
		}

		internal override SubscriberQos GetSubscriberQos()
		{
			var qos = DataReader.GetDefaultSubscriberQos();

			var def = DefaultQosProfileString;

			qos.EntityFactory = new EntityFactoryQosPolicy
			{
				AutoenableCreatedEntities = false
			};

			return qos;
		}

		internal override DataReaderQos GetDataReaderQos(string topicName)
		{
			var qos = DataReader.GetDefaultDataReaderQos();

			var def = DefaultQosProfileString;

			qos.Liveliness.AssertionPeriod = Duration.FromSeconds(1);

			return qos;
		}
	}
}
