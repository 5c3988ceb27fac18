/*
 * Supplies the DDS QoS settings for continuously updated data, starting from the library defaults
 * for the topic, publisher, data writer, subscriber and data reader and adjusting them in code.
 * The priority and minimum update interval are fixed at construction. The priority is stored as
 * one byte of topic data, and the interval becomes the writer's time-based filter. This profile
 * does not allow presentation grouping.
 */
using System;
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
	public partial class ContinuousDataQosProfile : AbstractQosProfile, IContinuousDataQosProfile
	{
		public override PublicationPriorityKind Priority { get; }

		public int MinUpdateInterval { get; }

		internal override bool canGroupPresentation => false;

		internal ContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
		{
			Priority = priority;
			MinUpdateInterval = minUpdateInterval;
		}

		internal override TopicQos GetTopicQos(string topicName)
		{
			var qos = DataWriter.GetDefaultTopicQos();

			var def = DefaultQosProfileString;

			qos.Deadline = Deadline.Default;
			qos.Durability = Durability.Default;
			qos.DataRepresentation = new DataRepresentationPolicy
			{
				Value = new[] { DataRepresentationId.UuidData }
			};

			// Keep-last history on the topic side; the data writer below sets its own keep-last
			// depth of 5.
			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, -1);
			qos.Reliability = new ReliabilityQosPolicy(ReliabilityQosPolicyKind.ReliableReliabilityQos,
				Duration.FromSeconds(2), true);

			// Allows up to 512 instances and 512 samples in total, with at most 5 samples per
			// instance, which matches the writer's keep-last depth of 5.
			qos.ResourceLimits.MaxInstances = 512;
			qos.ResourceLimits.MaxSamples = 512;
			qos.ResourceLimits.MaxSamplesPerInstance = 5;

			// Convert.ToByte writes the enum's numeric value and throws OverflowException for
			// values outside 0–255.
			qos.TopicData.V = Convert.ToByte(Priority);

			return qos;
		}

		internal override PublisherQos GetPublisherQos()
		{
			var qos = DataWriter.GetDefaultPublisherQos();

			var def = DefaultQosProfileString;

			// Entities created under this publisher start disabled and have to be enabled
			// explicitly.
			qos.EntityFactory = new EntityFactoryQosPolicy
			{
				AutoenableCreatedEntities = false
			};

			// Appends the timer scheduler's background task priority and options, taken from
			// THREAD_PRIORITY and THREAD_PRIORITY_OPTIONS.
			qos.Property.AppendToValue(("dds.timer_scheduling.background_task_priority", THREAD_PRIORITY),
				("dds.timer_scheduling.background_task_options", THREAD_PRIORITY_OPTIONS));

			return qos;
		}

		internal override DataWriterQos GetDataWriterQos(string topicName)
		{
			var qos = DataWriter.GetDefaultDataWriterQos();

			var def = DefaultQosProfileString;

			qos.Protocol.PropagateDispose = false;
			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, 5);
			qos.Lifespan.Duration = DurationExtensions.Infinite;
			qos.Timeout = DurationExtensions.Infinite;
			qos.WriterDataLifecycle.AutoDisposeUnregisteredInstances = false;

			// A writer serves at most 128 remote readers. The next statement sets the minimum
			// separation between samples to MinUpdateInterval milliseconds. For example, 100
			// allows at most one sample per instance every 100 ms, and the QosParser default of 0
			// sets no separation.
			qos.DataWriterResourceLimits.MaxRemoteReaders = 128;

			((TimeBasedFilterBuilder)qos.TimeBasedFilter).MinimumSeparation = DurationExtensions.FromMilliseconds(MinUpdateInterval);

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

			qos.Property.AppendToValue(("dds.timer_scheduling.background_task_priority", THREAD_PRIORITY),
				("dds.timer_scheduling.background_task_options", THREAD_PRIORITY_OPTIONS));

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
