/*
 * Supplies QoS settings for liveliness information at Normal priority. The publisher and
 * subscriber create their entities disabled. The data writer keeps its last 5 samples with
 * infinite lifespan and timeout and serves at most 128 remote readers. The data reader keeps its
 * defaults except for the loopback flag. Topic QoS is not offered; asking for it raises
 * ProfileUnknownException.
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
	internal class LivelinessInfoQosProfile : AbstractQosProfile
	{
		public override PublicationPriorityKind Priority => PublicationPriorityKind.Normal;

		internal override bool canGroupPresentation => false;

		internal LivelinessInfoQosProfile()
		{
			
		}

		internal override TopicQos GetTopicQos(string topicName)
		{
			var qos = DataWriter.GetDefaultTopicQos();

			var def = DefaultQosProfileString;

			// The exception carries the topic name and the library::profile string, which is
			// "CalviliaQosLibrary::DefaultQosProfile" given the QosParser constants.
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

			// Disposes are not propagated, and unregistered instances are not auto-disposed, so
			// unregistering an instance does not dispose it.
			qos.Protocol.PropagateDispose = false;
			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, 5);
			qos.Lifespan.Duration = DurationExtensions.Infinite;
			qos.Timeout = DurationExtensions.Infinite;
			qos.WriterDataLifecycle.AutoDisposeUnregisteredInstances = false;

			// Caps the number of remote readers matched to this writer at 128.
			qos.DataWriterResourceLimits.MaxRemoteReaders = 128;

			qos.Protocol.DisableLoopbackEnabled = true;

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

			qos.Protocol.DisableLoopbackEnabled = true;

			return qos;
		}
	}
}
