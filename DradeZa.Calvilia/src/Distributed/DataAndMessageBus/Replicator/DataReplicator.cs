/*
 * Publishes and receives instances of one transport type over a single topic and keeps received
 * instances in a notifying collection that callers can read or query by key. Each publish or
 * delete goes through a per-key SinglePublisher, created on first use from the instance's
 * CustomKey, so all traffic for one key shares one sender. The untyped publisher interface casts
 * its object argument to TTransportType and forwards to the typed methods. Dispose tears down the
 * readers, wait-set condition, per-key publishers and data writer. It then deletes the subscriber
 * and publisher if they are not the participant's implicit ones, and finally disposes the topic
 * and wait set.
 */
using System;
using Newtonsoft.Json;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.BaseTypes.ExceptionHandling.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.Exceptions;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Replicator
{
#pragma warning disable CS3009 // Base type is not CLS-compliant
	[System.CLSCompliant(false)]
#pragma warning restore CS3009 // Base type is not CLS-compliant
	public partial class DataReplicator<TTransportType> : IDataReplicator<TTransportType>, Publisher.IUntypedPublisher
		where TTransportType : class, IDataTransportType, new()
	{
		public Renlarex.Dds.Publication.Publisher DdsPublisher => ddsPublisher;

		public AnyDataWriter DdsDataWriter => ddsDataWriter;

		public Renlarex.Dds.Subscription.Subscriber DdSubscriber => ddsSubscriber;

		public DataReader<TTransportType> DdsDataReader => ddsDataReader;

		public ReplicatorMonitoring MonitoringInfo { get; }

		public string TopicName { get; }

		public void Publish(TTransportType dataInstance)
		{
			ThrowIfObjectIsDisposed();

			// The first instance with a given CustomKey creates its SinglePublisher, and later
			// instances with that key reuse it. A null dataInstance throws NullReferenceException
			// before any publisher is looked up.
			var publisher = publishers.GetOrAdd(dataInstance.CustomKey, i => new SinglePublisher(this));

			publisher.Send(dataInstance);
		}

		public void Delete(TTransportType dataInstance)
		{
			ThrowIfObjectIsDisposed();

			// Delete uses the same per-key publisher, so deleting under a key that was never
			// published still creates a publisher for it.
			var publisher = publishers.GetOrAdd(dataInstance.CustomKey, i => new SinglePublisher(this));

			publisher.Delete(dataInstance);
		}

		void Publisher.IUntypedPublisher.PublishUntyped(object dataInstance)
		{
			// An object of another type fails the cast with InvalidCastException.
			Publish((TTransportType)dataInstance);
		}

		void Publisher.IUntypedPublisher.DeleteUntyped(object dataInstance)
		{
			Delete((TTransportType)dataInstance);
		}

		public event EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated;
		public event EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted;

		public IReadOnlyNotifyCollection<TTransportType> DataInstances => transportTypes;

		public TTransportType GetInstanceByKey(ITransportTypeFilter<TTransportType> filter)
		{
			var instance = transportTypes.GetByKey(filter);

			return instance;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Only the explicit Dispose path cleans up, and the disposed flag makes any later call
			// return at once.
			if (!disposing)
			{
				return;
			}

			if (disposed)
			{
				return;
			}

			disposed = true;

			// The replica is unregistered from the participant first. The status thread is then
			// asked to stop, and the data-available handler is removed before the reader is
			// disposed.
			participant.UnregisterReplica(this);

			statusListenerThread.StopAsync();

			reader.DataReader.DataAvailable -= OnDataAvailable;
			reader.Dispose();

			waitSet.DetachCondition(statusCondition);
			statusCondition.Dispose();

			publishers.ForEach(kvp => kvp.Value.Dispose());
			publishers.Clear();

			// Holding the write lock keeps other users of writerAndTopicLock out while the writer
			// is disposed. Any exception from that dispose is swallowed, so the lock is still
			// released and teardown goes on.
			writerAndTopicLock.EnterWriteLock();
			try
			{
				(ddsDataWriter as DataWriter<TransportTypeWrapper<TTransportType>>)?.Dispose();
			}
			catch
			{
				//Controlamos el caso en el que se genera un deadlock -> que se disponga la clase y se agote el timeout en el proceso del disposed
			}
			finally
			{
				writerAndTopicLock.ExitWriteLock();
			}

			transportTypes.Clear();
			transportTypes.Dispose();

			inactiveReaders.Enqueue(reader);
			inactiveReaders.ForEach(reader =>
			{
				reader.DataReader.DataAvailable -= OnDataAvailable;

				reader.DataReader.StatusChanged -= OnReaderStatusChanged;
			});

			inactiveReaders.Clear();

			transportTypes.Dispose();
			inactiveReaders.Dispose();

			// The subscriber and publisher are deleted only when the participant was not set to
			// use its implicit ones, since only then were they created separately.
			if (ddsSubscriber != null && !participant.ReplicatorParticipant.ImplicitSubscriberExceptSpecified)
			{
				participant.ReplicatorParticipant.DeleteSubscriber(ddsSubscriber);
			}

			if (ddsPublisher != null && !participant.ReplicatorParticipant.ImplicitPublisherExceptSpecified)
			{
				participant.ReplicatorParticipant.DeletePublisher(ddsPublisher);
			}

			ddsTopic.Dispose();

			waitSet.Dispose();
		}
	}
}
