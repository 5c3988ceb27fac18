/*
 * Adapts one bus participant to the internal publisher interface on top of the base participant
 * wrapper. Publish and Remove call the participant as a data publisher, and return an error result
 * without touching the bus when it is not one. When the participant cannot read back, a local list
 * with one sample per key stands in for its instances after each call. When it also subscribes,
 * its bus events go to the public events and to the handlers the base passes through
 * InternalSubscribe. Hub manager actions are collected first and replayed on every hub manager
 * given to Subscribe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Services.Internal;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

namespace DradeZa.Feed.Publisher.Api.InternalServices.Publishers
{
    /// <summary>
    /// Wraps the bus participant of one publisher topic. Publishing goes to the data publisher; the
    /// instances are those the participant reads back where it also subscribes (replicator,
    /// subscriber), otherwise those this wrapper has published and not yet removed. The hub manager
    /// actions registered here are applied to each hub manager passed to Subscribe.
    /// </summary>
    internal class InternalPublisherWrapper<T> : InternalParticipantWrapper<T>, IInternalPublisherWrapper<T>
        where T : class, IDataTransportType, new()
    {
        /// <summary>
        /// Guards _published, which Publish, Remove, Reinitialize and the instance queries may
        /// reach from different threads.
        /// </summary>
        private readonly object _publishedLock = new object();
        /// <summary>
        /// Filled only when the participant is not a data subscriber and the QoS is not real time;
        /// see Remember.
        /// </summary>
        private readonly List<T> _published = new List<T>();
        /// <summary>
        /// The list also serves as its own lock for registering and copying actions.
        /// </summary>
        private readonly List<Action<IInternalHubManager>> _hubManagerSubscribeActions = new List<Action<IInternalHubManager>>();
        /// <summary>
        /// Fixed in the constructor and may be null, in which case the key filter factory returns
        /// null for every sample.
        /// </summary>
        private readonly Type _filterType;
        /// <summary>
        /// These stay null until InternalSubscribe runs with a subscribing participant.
        /// </summary>
        private Action<DataInstanceUpdatedEventArgs<T>> _dataReceiveHandler;
        private Action<DataInstanceDeletedEventArgs<T>> _dataRemoveHandler;

        public InternalPublisherWrapper(
            ILoggingApplicationHandler loggingApplicationHandler,
            IBusParticipant participant,
            TransportChannelConfig configuration,
            ISampleComparer<T> sampleComparer)
            : base(loggingApplicationHandler)
        {
            Ensure.That(participant, nameof(participant)).IsNotNull();
            Ensure.That(configuration, nameof(configuration)).IsNotNull();

            Participant = participant;
            TopicName = configuration.TopicName;
            TopicGroupName = configuration.TopicGroupName;
            QoS = configuration.QoS;
            TransportType = typeof(T);
            TransportTypeReadOnly = typeof(T);
            // Coherent sets are supported exactly when a coherent group is named; an empty name
            // counts as none.
            SupportsCoherentSet = !string.IsNullOrEmpty(configuration.CoherentGroupName);
            SampleComparer = sampleComparer;
            // Without an explicit FilterType, looks in T's assembly for T's full name with the
            // suffix KeyFilter, e.g. Foo.BarKeyFilter for Foo.Bar; Assembly.GetType returns null
            // when no such type exists.
            _filterType = configuration.FilterType ?? typeof(T).Assembly.GetType($"{typeof(T).FullName}KeyFilter");
            KeyFilterFactory = CreateKeyFilter;
        }

        /// <summary>
        /// Both views are casts of the same participant; either may be null, and the participant
        /// may be both.
        /// </summary>
        public IDataSubscriber<T> DataSubscriber => Participant as IDataSubscriber<T>;

        public IDataPublisher<T> DataPublisher => Participant as IDataPublisher<T>;

        public ISampleComparer<T> SampleComparer { get; set; }

        public Func<T, ITransportTypeFilter<T>> KeyFilterFactory { get; }

        public override event EventHandler<DataInstanceUpdatedEventArgs<T>> SampleUpdated;

        public override event EventHandler<DataInstanceDeletedEventArgs<T>> SampleDeleted;

        public IResult<T> Publish(T dataItem)
        {
            // Nothing is published or remembered when the participant is not a data publisher.
            if (DataPublisher == null)
            {
                return new ErrorResult<T>(dataItem, $"Topic \"{TopicName}\" has no data publisher.");
            }

            // The bus call comes first; if it throws, the sample is not remembered and no result
            // is returned.
            DataPublisher.Publish(dataItem);
            Remember(dataItem, false);
            return new SuccessResult<T>(dataItem);
        }

        public IResult<T> Remove(T dataItem)
        {
            if (DataPublisher == null)
            {
                return new ErrorResult<T>(dataItem, $"Topic \"{TopicName}\" has no data publisher.");
            }

            DataPublisher.Delete(dataItem);
            Remember(dataItem, true);
            return new SuccessResult<T>(dataItem);
        }

        public void RegisterHubManagerSubscribeAction(Action<IInternalHubManager> subscribeAction)
        {
            Ensure.That(subscribeAction, nameof(subscribeAction)).IsNotNull();
            lock (_hubManagerSubscribeActions)
            {
                _hubManagerSubscribeActions.Add(subscribeAction);
            }
        }

        public void Subscribe(IInternalHubManager hubManager)
        {
            Ensure.That(hubManager, nameof(hubManager)).IsNotNull();
            List<Action<IInternalHubManager>> actions;
            lock (_hubManagerSubscribeActions)
            {
                // Actions are copied under the lock and run outside it, so an action that
                // registers another does not change the list being iterated, and registration is
                // not blocked while actions run.
                actions = _hubManagerSubscribeActions.ToList();
            }

            foreach (var action in actions)
            {
                action(hubManager);
            }
        }

        public override bool IsMyMessage(ISampleInfoReader sampleInfoReader)
        {
            // A sample is ours when its publication handle equals the string form of this
            // publisher's writer instance handle; any null along the way, or a participant that is
            // not an AbstractPublisher, gives false.
            var publicationHandle = sampleInfoReader?.GetSampleInfo()?.PublicationHandle;
            if (publicationHandle == null || !(Participant is AbstractPublisher publisher))
            {
                return false;
            }

            return publisher.DdsDataWriterUntyped?.InstanceHandle.ToString() == publicationHandle;
        }

        public override void Reinitialize()
        {
            // The base resets first; then the local list is cleared, so a wrapper that does not
            // read back reports no instances until it publishes again.
            base.Reinitialize();
            lock (_publishedLock)
            {
                _published.Clear();
            }
        }

        protected override int GetParticipantInstanceCount()
        {
            // Counts by copying the whole instance list, so the cost grows with the number of
            // instances.
            return GetParticipantInstances().Count;
        }

        protected override IList<T> GetParticipantInstances()
        {
            // Read once into a local so the null check and the use see the same cast.
            var subscriber = DataSubscriber;
            if (subscriber != null)
            {
                return subscriber.DataInstances.ToList();
            }

            lock (_publishedLock)
            {
                // A copy is returned so callers can iterate while Publish and Remove change the
                // list.
                return _published.ToList();
            }
        }

        protected override void InternalSubscribe(Action<DataInstanceUpdatedEventArgs<T>> dataReceiveHandler, Action<DataInstanceDeletedEventArgs<T>> dataRemoveHandler)
        {
            var subscriber = DataSubscriber;
            if (subscriber == null)
            {
                // A plain publisher reads nothing back from the bus.
                return;
            }

            // Handlers are stored before the events are attached, so an event raised right after
            // attaching finds them set.
            _dataReceiveHandler = dataReceiveHandler;
            _dataRemoveHandler = dataRemoveHandler;
            subscriber.DataInstanceUpdated += OnDataInstanceUpdated;
            subscriber.DataInstanceDeleted += OnDataInstanceDeleted;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && DataSubscriber is IDataSubscriber<T> subscriber)
            {
                subscriber.DataInstanceUpdated -= OnDataInstanceUpdated;
                subscriber.DataInstanceDeleted -= OnDataInstanceDeleted;
            }

            base.Dispose(disposing);
        }

        private void OnDataInstanceUpdated(object sender, IDataInstanceUpdatedEventArgs<T> e)
        {
            // Events carrying another implementation of the interface are dropped, because the
            // public events and handlers take the concrete type.
            if (!(e is DataInstanceUpdatedEventArgs<T> args))
            {
                return;
            }

            // The public event fires before the receive handler is passed on, so subscribers see
            // the sample first.
            SampleUpdated?.Invoke(this, args);
            HandleTimeBaseFilterIfApplied(args, _dataReceiveHandler);
        }

        private void OnDataInstanceDeleted(object sender, IDataInstanceDeletedEventArgs<T> e)
        {
            if (!(e is DataInstanceDeletedEventArgs<T> args))
            {
                return;
            }

            SampleDeleted?.Invoke(this, args);
            _dataRemoveHandler?.Invoke(args);
        }

        private ITransportTypeFilter<T> CreateKeyFilter(T sample)
        {
            if (_filterType == null || sample == null)
            {
                return null;
            }

            // Activator passes the sample as the single constructor argument; a filter type that
            // does not implement ITransportTypeFilter<T> yields null through the cast.
            return Activator.CreateInstance(_filterType, sample) as ITransportTypeFilter<T>;
        }

        /// <summary>
        /// Keeps the published instances of a topic that is not read back, one per key; real time
        /// topics keep none.
        /// </summary>
        private void Remember(T dataItem, bool removed)
        {
            // Topics read back from the bus use the subscriber's instances instead, and real time
            // topics keep nothing.
            if (DataSubscriber != null || QoS == QosProfile.RealTime || dataItem == null)
            {
                return;
            }

            lock (_publishedLock)
            {
                // Dropping every sample HasMatchingKeys pairs with the new one keeps one entry per
                // key. Example: publishing A and then A2 with the same key leaves only A2;
                // removing that key then leaves none.
                _published.RemoveAll(p => p.HasMatchingKeys(dataItem));
                if (!removed)
                {
                    _published.Add(dataItem);
                }
            }
        }
    }
}
