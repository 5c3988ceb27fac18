using System;
using System.Collections.Immutable;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.Exceptions;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
	/// <summary>
	///		This base class help to manage the different data types published over the ConnextDDS Network.
	///		Each publication type has two Quality of Services associated, for the publisher and for the subscriber, fix in code and that cannot be modified afterwards.
	/// </summary>
	public abstract partial class AbstractQosProfile : IQosProfile
	{
		public int MulticastGroup
		{
			get => multicastGroup;
			// Values below 1 are stored as 1, so 0 or -5 become 1; this value sizes the topic's
			// string array.
			set => multicastGroup = Math.Max(1, value);
		}

		public abstract PublicationPriorityKind Priority { get; }

		protected string DefaultQosProfileString => $"{QosParser.QOS_LIBRARY}::{QosParser.DEFAULT_QOS_PROFILE}";

		internal abstract bool canGroupPresentation { get; }
		internal abstract SubscriberQos GetSubscriberQos();
		internal abstract DataReaderQos GetDataReaderQos(string topicName);
		internal abstract TopicQos GetTopicQos(string topicName);
		internal abstract PublisherQos GetPublisherQos();
		internal abstract DataWriterQos GetDataWriterQos(string topicName);

		/// <summary>
		/// Unit factors for converting times: NANO_BY_MILI turns milliseconds into nanoseconds, so
		/// 5 ms is 5 000 000 ns.
		/// </summary>
		[CLSCompliant(false)]
		protected const uint THOUSAND = 1000;

		[CLSCompliant(false)]
		protected const uint MILION = 1000000;

		[CLSCompliant(false)]
		protected const uint NANO_BY_MILI = 1000000;
	}
}
