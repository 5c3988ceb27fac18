/*
 * Supplies QoS settings for remote commands at fixed Critical priority; the lifespan in
 * milliseconds is fixed at construction. The topic uses XCDR data representation, transient
 * durability with a one-hour service cleanup delay, keep-last 5 history and reliable delivery. The
 * publisher and subscriber add the background task priority properties but, unlike the data
 * profiles, leave entity auto-enable at its default. The writer and reader both set
 * DisableLoopbackEnabled to false, where the data and liveliness-info profiles set it to true.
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
	internal partial class RemoteCommandQosProfile : AbstractQosProfile, IRemoteCommandQosProfile
	{
		public override PublicationPriorityKind Priority => PublicationPriorityKind.Critical;

		public int LifespanMilliseconds { get; }

		internal override bool canGroupPresentation => false;

		internal RemoteCommandQosProfile(int lifespanMilliseconds)
		{
			LifespanMilliseconds = lifespanMilliseconds;
		}

		internal override TopicQos GetTopicQos(string topicName)
		{
			var qos = DataWriter.GetDefaultTopicQos();

			var def = DefaultQosProfileString;

			qos.DataRepresentation = new DataRepresentationPolicy
			{
				Value = new[] { DataRepresentationId.XcdrData }
			};
			
			qos.Deadline = Deadline.Default;
			// Transient durability keeps samples available for readers that join later; the
			// cleanup delay of 3600 seconds is one hour.
			qos.Durability = new DurabilityQosPolicy
			{
				Kind = DurabilityQosPolicyKind.TransientDurabilityQos,
				DirectCommunication = true,
				ServiceCleanupDelay = DurationExtensions.FromSeconds(3600)
			};

			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, 5);
			// Reliable delivery with a 3-second duration, one second longer than the data profiles
			// use.
			qos.Reliability = new ReliabilityQosPolicy(ReliabilityQosPolicyKind.ReliableReliabilityQos,
				Duration.FromSeconds(3), true);

			return qos;
		}

		internal override PublisherQos GetPublisherQos()
		{
			var qos = DataWriter.GetDefaultPublisherQos();

			var def = DefaultQosProfileString;

			qos.Property.AppendToValue(("dds.timer_scheduling.background_task_priority", THREAD_PRIORITY),
				("dds.timer_scheduling.background_task_options", THREAD_PRIORITY_OPTIONS));

			return qos;
		}

		internal override DataWriterQos GetDataWriterQos(string topicName)
		{
			var qos = DataWriter.GetDefaultDataWriterQos();

			var def = DefaultQosProfileString;

			qos.DataWriterResourceLimits.MaxRemoteReaders = 128;

			qos.DataWriterResourceLimits.MaxRemoteReaders = 2;

			qos.Protocol.DisableLoopbackEnabled = false;

			return qos;
		}

		internal override SubscriberQos GetSubscriberQos()
		{
			var qos = DataReader.GetDefaultSubscriberQos();

			var def = DefaultQosProfileString;

			qos.Property.AppendToValue(("dds.timer_scheduling.background_task_priority", THREAD_PRIORITY),
				("dds.timer_scheduling.background_task_options", THREAD_PRIORITY_OPTIONS));

			return qos;
		}

		internal override DataReaderQos GetDataReaderQos(string topicName)
		{
			var qos = DataReader.GetDefaultDataReaderQos();

			var def = DefaultQosProfileString;

			qos.Protocol.DisableLoopbackEnabled = false;

			return qos;
		}
	}
}
