/*
 * Receives remote commands of type T as JSON strings on a DDS string topic and raises
 * CommandReceived for each one. DoInitialize creates the topic, picks or creates the subscriber,
 * creates the reader inside a GenericWaitSetDataListener and registers its actions. DoEnable then
 * enables the subscriber, topic and listener, and DoDeInitialize undoes the setup. TakeSamples
 * drains the reader, deserializes each string into T and wraps it with its DDS sample info, and
 * NotifySample turns one wrapped sample into event arguments. A sample that fails to deserialize
 * is logged, reported and skipped, and the remaining samples are still delivered.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin;
using DradeZa.Calvilia.BaseTypes.ExceptionHandling.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber.ComHelper;
using Time = Omg.Dds.Core.Time;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
#pragma warning disable CS3009 // Base type is not CLS-compliant
	[System.CLSCompliant(false)]
#pragma warning restore CS3009 // Base type is not CLS-compliant
	public sealed partial class RemoteCommandSubscriber<T> : AbstractSubscriber, IRemoteCommandSubscriber<T>
	{
		public event EventHandler<CommandReceivedEventArgs<T>> CommandReceived;

		public override AnyDataReader DdsDataReaderUntyped => ddsDataReader;

		public override IAnyTopic DdsTopicUntyped => ddsTopic;

		internal override InstanceHandle topicInstanceHandle => ddsTopic.InstanceHandle;

		/// <summary>
		/// Returns at once unless debug logging is enabled, so the message is only built in that
		/// case.
		/// </summary>
		private void LogDataReceived(DataReader<StringTopicType> reader)
		{
			if (!ExtendedLogger.IsDebugEnabled)
			{
				return;
			}

			var topic = CalviliaLogMessageTopic.SubscriberDataReceived;

			var groupingProperty = CalviliaLogHelper.GetGroupingProperty(topic.Name, reader.Subscriber.Participant.ParticipantHandle,
				reader.DomainParticipant.ParticipantHandle, InstanceHandle);

			var message = new CalviliaLogMessage(topic.Tags, groupingProperty, null, null)
				.WithChannel(Channel)
				.WithTopicName(ddsTopic.TopicName)
				.WithTypeInfo(topic.Id, reader.BuiltinSubscriber.RemoteConnextMessengerVersion);

			LogMessageAppender.LogDebug(message);
		}

		protected override void DoInitialize()
		{
			// The topic type is the string type with dimension MulticastGroup, which the profile's
			// setter keeps at 1 or more.
			ddsTopic = DomainParticipant.CreateTopic(TopicName, StringTopicType.Instance.NewArrayWithDimension(QosProfile.MulticastGroup),
				QosProfile.GetTopicQos(TopicName));

			// If ImplicitSubscriberExceptSpecified is set, the participant's implicit subscriber
			// is shared. Otherwise a separate subscriber is created from the profile's subscriber
			// QoS, and only that one is later enabled and deleted here.
			ddsSubscriber = DomainParticipant.ImplicitSubscriberExceptSpecified
				? DomainParticipant.ImplicitSubscriber
				: DomainParticipant.CreateSubscriber(QosProfile.GetSubscriberQos());

			listenerStringReader = new GenericWaitSetDataListener<StringTopicType>();
			// The reader is created before both actions are registered, because
			// RegisterAdditionalAction waits until a reader exists.
			listenerStringReader.InitializeReader(ddsSubscriber,
				d => d.CreateDataReader(ddsTopic, QosProfile.GetDataReaderQos(TopicName)));

			// DataAvailable hands incoming data to QueueIncomingData; the StatusMask.Any action
			// does nothing by itself.
			listenerStringReader.RegisterAdditionalAction(StatusMask.DataAvailable, QueueIncomingData);
			//necesario para solventar el bug de "las coincidencias solo se evaluan en el participante"
			listenerStringReader.RegisterAdditionalAction(StatusMask.Any, x => { });
		}

		protected override void DoDeInitialize()
		{
			// The listener is disposed first and waits for its threads, before the subscriber and
			// topic it reads from are deleted.
			listenerStringReader.Dispose();

			if (!DomainParticipant.ImplicitSubscriberExceptSpecified)
			{
				DomainParticipant.DeleteSubscriber(ddsSubscriber);
			}

			DomainParticipant.DeleteTopic(ddsTopic);
		}

		protected override void DoEnable()
		{
			// Enabling goes subscriber, then topic, then listener, so the listener is enabled only
			// after the entities it uses.
			if (!DomainParticipant.ImplicitSubscriberExceptSpecified)
			{
				ddsSubscriber.Enable();
			}

			ddsTopic.Enable();

			listenerStringReader.Enable();
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			// Only the listener is disposed here. Its own disposed flag makes this a no-op if
			// DoDeInitialize already disposed it.
			listenerStringReader.Dispose();
		}

		protected internal override IEnumerable<CalviliaSampleInfo> TakeSamples()
		{
			// Until the reader exists, the method yields nothing.
			var dataReader = listenerStringReader.GetDdsReader();
			if (dataReader == null)
			{
				yield break;
			}

			// As an iterator, this takes samples only while the caller enumerates; taking removes
			// them from the reader's cache.
			foreach (var rsd in dataReader.TakeAllAsSamplesAndDataRefs())
			{
				var data = rsd.Data;
				var sampleInfo = rsd.Info;

				// The sample's data is turned into a string, which is parsed as JSON into T below.
				var jsonString = new string(data);

				CalviliaSampleInfo sample;

				try
				{
					// Logging happens before parsing, so samples that later fail to deserialize
					// are logged too.
					LogDataReceived(dataReader);

					using (var stringReader = new StringReader(jsonString))
					using (var jsonReader = new JsonTextReader(stringReader))
					{
						var instance = jsonSerializer.Deserialize<T>(jsonReader);

						sample = new CalviliaSampleInfo
						{
							Sample = instance,
							DataReader = DdsDataReaderUntyped,
							IsValidData = sampleInfo.ValidData,
							InstanceHandle = sampleInfo.InstanceHandle,
							PublicationHandle = sampleInfo.PublicationHandle,
							SourceTimestamp = sampleInfo.SourceTimestamp,
							ReceptionTimestamp = sampleInfo.ReceptionTimestamp,
							OriginalPublicationVirtualGuid = sampleInfo.OriginalPublicationVirtualGuid,
							OriginalPublicationVirtualSequenceNumber = sampleInfo.OriginalPublicationVirtualSequenceNumber,
							RelatedOriginalPublicationVirtualGuid = sampleInfo.RelatedOriginalPublicationVirtualGuid,
							RelatedOriginalPublicationVirtualSequenceNumber = sampleInfo.RelatedOriginalPublicationVirtualSequenceNumber,
							InstanceState = sampleInfo.InstanceState,
							Flag = sampleInfo.Flag,
							IsFirstCoherentSetSample = sampleInfo.FirstCoherentSetSample,
							IsLastCoherentSetSample = sampleInfo.LastCoherentSetSample,
						};
					}
				}
				catch (JsonException e)
				{
					// Bad JSON is logged as a serialization warning and reported through
					// OnExceptionDuringReception. The sample is then skipped and the loop moves on
					// to the next one.
					CalviliaLogMessage message = new CalviliaLogMessage(CalviliaLogMessageTag.Serialization, e.Message)
					{
						ExceptionMessage = e.ToString()
					};

					LogMessageAppender.LogWarning(message);

					OnExceptionDuringReception(e);

					continue;
				}

				yield return sample;
			}
		}

		protected internal override void NotifySample(CalviliaSampleInfo sample)
		{
			// Sample holds the T that TakeSamples deserialized, so this cast matches it.
			var data = (T)sample.Sample;

			// EventTimestamp is the local UTC time of notification, not the sample's source
			// timestamp. The source id comes from the publication handle, the reader id from this
			// reader's handle, and the target id from the instance handle.
			CommandReceived?.Invoke(this, new CommandReceivedEventArgs<T>
			{
				Data = data,
				EventTimestamp = new Time(DateTime.UtcNow),
				SourceEndpointId = FormatEndpointIdFromHandle(sample.PublicationHandle),
				SourceReaderEndpointId = FormatEndpointIdFromHandle(DdsDataReaderUntyped.InstanceHandle),
				TargetEndpointId = FormatEndpointIdFromHandle(sample.InstanceHandle),
				TargetIsValid = sample.IsValidData
			});
		}
	}
}
