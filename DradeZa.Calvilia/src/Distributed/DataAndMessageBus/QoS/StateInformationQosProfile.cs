/*
 * Supplies QoS settings for state information, where the topic keeps only the latest value per
 * instance. It uses keep-last 1 history, one sample per instance for up to 512 instances,
 * transient durability and reliable delivery. The priority is fixed at construction and stored as
 * one byte of topic data. Unlike the continuous, liveliness and remote command profiles, it allows
 * presentation grouping. The publisher and subscriber create their entities disabled and add the
 * background task priority properties.
 */
using System;
using System.Collections.Immutable;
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
	public partial class StateInformationQosProfile : AbstractQosProfile, IStateInformationQosProfile
	{
		public override PublicationPriorityKind Priority { get; }

		internal override bool canGroupPresentation => true;

		internal StateInformationQosProfile(PublicationPriorityKind priority)
		{
			Priority = priority;
		}

		internal override TopicQos GetTopicQos(string topicName)
		{
			var qos = DataWriter.GetDefaultTopicQos();

			var def = DefaultQosProfileString;

			qos.Autoenable = false;
			qos.Deadline = Deadline.Default;
			qos.DataRepresentation = new DataRepresentationPolicy
			{
				Value = new[] { DataRepresentationId.XcdrData }
			};

			qos.Durability = new DurabilityQosPolicy
			{
				Kind = DurabilityQosPolicyKind.TransientDurabilityQos,
				DirectCommunication = true,
				ServiceCleanupDelay = DurationExtensions.FromSeconds(3600)
			};

			// The topic keeps 1 sample per instance while the writer below keeps 5. Together with
			// MaxSamplesPerInstance = 1, only the latest state per instance is held on the topic
			// side.
			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, 1);
			// Reliable delivery with a 2-second duration; the third argument is false here, where
			// the continuous profile passes true.
			qos.Reliability = new ReliabilityQosPolicy(ReliabilityQosPolicyKind.ReliableReliabilityQos,
				Duration.FromSeconds(2), false);

			// 512 instances with 1 sample each fits exactly within MaxSamples of 512.
			qos.ResourceLimits.MaxInstances = 512;
			qos.ResourceLimits.MaxSamples = 512;
			qos.ResourceLimits.MaxSamplesPerInstance = 1;

			// Stores Priority's numeric value as one byte; Convert.ToByte throws OverflowException
			// for values above 255.
			qos.TopicData.V = Convert.ToByte(Priority);

			return qos;
		}

		internal override PublisherQos GetPublisherQos()
		{
			var qos = DataWriter.GetDefaultPublisherQos();

			var def = DefaultQosProfileString;

			qos.EntityFactory = new EntityFactoryQosPolicy
			{
				AutoenableCreatedEntities = false
			};

			qos.Property.AppendToValue(("dds.timer_scheduling.background_task_priority", THREAD_PRIORITY),
				("dds.timer_scheduling.background_task_options", THREAD_PRIORITY_OPTIONS));

			return qos;
		}

		internal override DataWriterQos GetDataWriterQos(string topicName)
		{
			var qos = DataWriter.GetDefaultDataWriterQos();

			var def = DefaultQosProfileString;

			// Disposes are not propagated and unregistered instances are not auto-disposed. Unlike
			// the continuous profile, the writer timeout stays at its default.
			qos.Protocol.PropagateDispose = false;
			qos.History = new HistoryQosPolicy(HistoryQosPolicyKind.KeepLastHistoryQos, 5);
			qos.Lifespan.Duration = DurationExtensions.Infinite;
			qos.WriterDataLifecycle.AutoDisposeUnregisteredInstances = false;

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
