/*
 * Gives every bus publisher the same lifecycle and monitoring behaviour, while concrete subclasses
 * supply the DDS data writer, topic and topic handle. Callers drive Initialize, Enable, Disable
 * and DeInitialize. Each of the four first checks the disposed and initialized guards, then runs a
 * protected hook (DoInitialize, DoEnable, DoDeInitialize) that subclasses override; the base hooks
 * do nothing. The enabled flag is the state shared by Enable and Disable, so a repeated call in
 * the same direction does nothing. MonitoringInfo builds a new snapshot from the publisher
 * statistics and the DDS publisher's matched subscriptions each time it is read.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.BaseTypes.Context.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.Exceptions;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
#pragma warning disable CS3009 // Base type is not CLS-compliant
	[System.CLSCompliant(false)]
#pragma warning restore CS3009 // Base type is not CLS-compliant
	public abstract partial class AbstractPublisher : IBusParticipant
	{
		public abstract Renlarex.Dds.Publication.AnyDataWriter DdsDataWriterUntyped { get; }

		public abstract Renlarex.Dds.Topics.IAnyTopic DdsTopicUntyped { get; }

		internal abstract Renlarex.Dds.Core.InstanceHandle topicInstanceHandle { get; }

		/// <summary>
		/// Returns the same object as interfaceMutex, so internal callers that lock on it contend
		/// with code that locks interfaceMutex directly.
		/// </summary>
		internal object interfaceLock => interfaceMutex;

		protected bool Enabled => enabled;

		public string TopicName { get; }

		[Obsolete ("Coherent groups are not officially supported due to the Routing restrictions and side effects that the implementation could cause on the wire. This property will be removed in the future, developers should implemented the coherency of the data at the application level.")]
		public string CoherentGroup { get; }

		/// <summary>
		/// The base answer is false; subclasses override it to report that they need the failover
		/// cache.
		/// </summary>
		internal virtual bool needFailoverCache => false;

		public Renlarex.Dds.Publication.Publisher DdsPublisher => ddsPublisher;

		protected BusNetworkManager BusManager { get; }

		protected AbstractQosProfile QosProfile { get; }

		public PublisherMonitoring MonitoringInfo
		{
			get
			{
				// SelectedChannels keeps, from each matched subscription's ServiceTypeName, the
				// part before the first ServiceCode + "::" and then removes duplicates. For
				// example, with ServiceCode "Svc", "FastSvc::Pos" gives "Fast". Because empty
				// pieces are removed, "Svc::Pos" gives "Pos". NumberOfReceivers counts every
				// matched subscription, duplicates included.
				var exitValue = new PublisherMonitoring(TopicName, typeof(DataAndMessageBus.Publisher.AbstractPublisher).Name)
				{
					CoherentGroup = CoherentGroup,
					EstimatedByteRate = publisherStats.GetOutputByteRate(),
					EstimatedSampleRate = publisherStats.GetOutputSampleRate(),
					PublishedBytes = publisherStats.PublishedBytes,
					PublishedOverflows = publisherStats.PublishedOverflows,
					PublishedSamples = publisherStats.PublishedSamples,
					PublishedSkips = publisherStats.PublishedSkips,
					PublishedThrottleReplaces = publisherStats.PublishedThrottleReplaces,
					AvailableChannels = DomainParticipant.DefaultQosProvider.InfrastructureXmlGetChannelNames().ToImmutableList(),
					SelectedChannels = (DdsPublisher.MatchedSubscriptions as Renlarex.Dds.Builtin.EndpointSubscription[] ?? DdsPublisher.MatchedSubscriptions)
							.Select(ep => ep.ServiceTypeName.Split(new[] {BusManager.ServiceCode + "::"}, StringSplitOptions.RemoveEmptyEntries)[0]).Distinct()
							.ToImmutableList(),
					NumberOfReceivers = (ddsPublisher.MatchedSubscriptions as Renlarex.Dds.Builtin.EndpointSubscription[] ?? ddsPublisher.MatchedSubscriptions).Length
				};

				return exitValue;
			}
		}

		internal void Initialize()
		{
			ThrowIfObjectIsDisposed();
			ThrowIfObjectIsInitialized();

			DoInitialize();
		}

		internal void Enable()
		{
			ThrowIfObjectIsDisposed();
			ThrowIfObjectIsInitialized();
			// When already enabled the method returns before DoEnable, so the subclass hook runs
			// once per enable cycle.
			if (enabled)
			{
				return;
			}

			// The flag is set before DoEnable runs, so it is already true while the subclass
			// enables its entities.
			enabled = true;

			DoEnable();

			// Publishers without a data writer stop here. Otherwise the writer cache and
			// failover-to-cache are switched off, with history depth 0, after DoEnable, which
			// overrides whatever DoEnable set on them.
			if (DdsDataWriterUntyped == null)
			{
				return;
			}

			DdsDataWriterUntyped.DataWriterCacheEnabled = false;
			DdsDataWriterUntyped.DataWriterCacheStatus.HistoryDepth = 0;
			DdsDataWriterUntyped.FailoverToCacheEnabled = false;
		}

		internal void Disable()
		{
			ThrowIfObjectIsDisposed();
			ThrowIfObjectIsInitialized();
			if (!enabled)
			{
				return;
			}

			// Disable changes only the flag; it has no subclass hook.
			enabled = false;
		}

		internal void DeInitialize()
		{
			ThrowIfObjectIsDisposed();
			ThrowIfObjectIsInitialized();
			// Disable runs before DoDeInitialize, so the publisher is marked disabled before its
			// DDS entities are torn down. An AlreadyClosedException from either step ends the
			// method quietly, and the rest of DoDeInitialize is then not run.
			try
			{
				Disable();

				DoDeInitialize();
			}
			catch (AlreadyClosedException)
			{
				// Ignore if the entity in the DDS was already closed
			}
		}

		protected virtual void DoInitialize()
		{
		}

		protected virtual void DoEnable()
		{
		}

		protected virtual void DoDeInitialize()
		{
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		/// <summary>
		/// Dispose(true) carries any subclass clean-up; finalization is suppressed after it
		/// returns.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
