/*
 * Wraps one DDS subscriber entity and fans its data out to the AbstractSubscriber objects that own
 * its readers. A WaitSetDataListener built on the entity raises DataReceived. OnDataReceived then
 * takes samples from every reader inside a BeginAccess/EndAccess pair and gathers them into one
 * list. NotifySamples marks coherent-set boundaries in that list before handing each sample to the
 * owner found in the reader map. Readers must be registered through RegisterDataReader before
 * their data arrives so the map can resolve them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Renlarex.Dds.Subscription;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber
{
    internal sealed class DdsSubscriber : IDisposable
    {
        private readonly BusNetworkManager _manager;
        private readonly WaitSetDataListener _listener;
        // Concurrent, so the listener thread reads it without _lock, which Dispose holds while it
        // waits for that thread.
        private readonly ConcurrentDictionary<AnyDataReader, AbstractSubscriber> _readerWrapperMap;
        private Renlarex.Dds.Subscription.Subscriber _subscriber;
        private readonly object _lock = new object();

        public Renlarex.Dds.Subscription.Subscriber Subscriber
        {
            get
            {
                Fence.CheckCallerNotDisposed(Disposed, nameof(DdsSubscriber), nameof(Subscriber));
                return _subscriber;
            }
        }

        public bool Disposed { get; private set; }

        /// <summary>
        /// The entity is created before the listener because the listener is built on it; a failed
        /// creation throws before any handler is attached.
        /// </summary>
        public DdsSubscriber(BusNetworkManager manager, SubscriberQos qos)
        {
            _manager = manager;
            _readerWrapperMap = new ConcurrentDictionary<AnyDataReader, AbstractSubscriber>();
            CreateSubscriber(qos);
            _listener = new WaitSetDataListener(manager.loggingManager, _subscriber);
            _listener.BusNetworkErrorDetected += manager.GenericListenerOnBusNetworkErrorDetected;
            _listener.DataReceived += OnDataReceived;
        }

        /// <summary>
        /// Enables the entity under _lock, with DDS errors wrapped by the manager's exception
        /// handler.
        /// </summary>
        public void Enable()
        {
            lock (_lock)
            {
                _manager.exceptionHandler.WrapAndRethrowDdsExceptions("enable", _subscriber, () =>
                {
                    _subscriber.Enable();
                });
            }
        }

        /// <summary>
        /// Maps the reader to its owner, replacing any earlier owner of the same reader, adds it to
        /// the listener, and raises the listener priority when this profile's priority is higher.
        /// </summary>
        public void RegisterDataReader(AbstractSubscriber reader)
        {
            lock (_lock)
            {
                _readerWrapperMap[reader.DdsDataReaderUntyped] = reader;
                _listener.RegisterDataReader(reader.DdsDataReaderUntyped);
                _listener.UpdatePriorityIfHigher(reader.qosProfile.Priority);
            }
        }

        /// <summary>
        /// Only the first call disposes the listener and sets Disposed, which OnDataReceived
        /// checks.
        /// </summary>
        public void Dispose()
        {
            lock (_lock)
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private void Dispose(bool freeManaged)
        {
            if (Disposed)
            {
                return;
            }

            if (freeManaged)
            {
                _listener?.Dispose();
            }

            Disposed = true;
        }

        #region Non - Public Interface Required Methods

        private void CreateSubscriber(SubscriberQos qos)
        {
            _subscriber = _manager.DomainParticipant.CreateSubscriber(qos);
            if (_subscriber == null)
            {
                DdsExceptionContext ctx = new DdsExceptionContext(_manager.ManagerName,
                    _manager.DomainParticipant.DomainId, _manager.DomainParticipant);
                throw new BusNetworkException(ctx, ExceptionHandlerExtension.GetSanitizedMessage(ctx, "create_subscriber"));
            }
        }

        /// <summary>
        /// Samples from all readers are collected before any is delivered, so NotifySamples sees
        /// the whole batch in order and can mark coherent-set edges across readers. Disposed is
        /// checked per reader and again before notifying, so a disposal seen during a pass stops
        /// delivery.
        /// </summary>
        private void OnDataReceived(object sender, EventArgs e)
        {
            int readSeq = 0;
            List<CalviliaSampleInfo> allSamples = new List<CalviliaSampleInfo>();
            do
            {
                _subscriber?.BeginAccess();
                IEnumerable<AnyDataReader> readers = _subscriber?.GetDataReaders(Omg.Dds.Subscription.DataState.Any);
                if (readers != null)
                {
                    foreach (AnyDataReader dr in readers)
                    {
                        if (Disposed)
                        {
                            return;
                        }

                        allSamples.AddRange(_readerWrapperMap[dr]?.TakeSamples());
                    }
                }

                _subscriber?.EndAccess();
            } while (readSeq > 0 && !Disposed);

            if (!Disposed)
            {
                NotifySamples(allSamples);
            }
        }

        /// <summary>
        /// Marks the first and last sample of each coherent run, a run being consecutive samples
        /// with the same group GUID and group coherent-set sequence number; a sample without
        /// CoherentSetInfo breaks a run. Trace: A(g1,1), B(g1,1), C(none), D(g1,2) gives A first, B
        /// last, and D both first and last.
        /// </summary>
        private void NotifySamples(List<CalviliaSampleInfo> list)
        {
            bool hadNilInstanceHandles = false;
            for (int i = 0; i < list.Count; i++)
            {
                CalviliaSampleInfo si = list[i];
                if (si.CoherentSetInfo != null)
                {
                    if (hadNilInstanceHandles)
                    {
                        si.IsFirstCoherentSetSample = true;
                        hadNilInstanceHandles = false;
                    }

                    if (i == 0)
                    {
                        si.IsFirstCoherentSetSample = true;
                    }

                    if (i < list.Count - 1)
                    {
                        CalviliaSampleInfo sie = list[i + 1];
                        if (sie.CoherentSetInfo != null)
                        {
                            // Here the flag is true when the next sample starts a different set,
                            // so this one closes its set.
                            hadNilInstanceHandles = !si.CoherentSetInfo.GroupGuid.Equals(sie.CoherentSetInfo.GroupGuid) ||
                                                    !si.CoherentSetInfo.GroupCoherentSetSequenceNumber.Equals(
                                                        sie.CoherentSetInfo.GroupCoherentSetSequenceNumber);
                        }
                        else
                        {
                            hadNilInstanceHandles = true;
                        }

                        if (hadNilInstanceHandles)
                        {
                            si.IsLastCoherentSetSample = true;
                        }
                    }

                    if (i == list.Count - 1)
                    {
                        si.IsLastCoherentSetSample = true;
                    }
                }
                else
                {
                    // A non-coherent sample makes the next coherent sample count as a set start.
                    hadNilInstanceHandles = true;
                }

                // Every sample, coherent or not, goes to the subscriber that owns its reader.
                _readerWrapperMap[si.DataReader].NotifySample(si);
            }
        }
        #endregion
    }

}
