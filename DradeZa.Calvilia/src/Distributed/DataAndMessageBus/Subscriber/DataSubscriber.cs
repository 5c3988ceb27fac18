/*
 * Typed subscriber that keeps a keyed collection of the latest sample per instance and raises
 * events as samples arrive. DoInitialize builds the reader QoS from the profile plus multicast
 * settings, creates the topic if needed, creates a typed DataReader and registers it with the
 * wrapper; DoEnable then enables that reader. TakeSamples takes up to MaxSamplesPerRead samples
 * per call. NotifySample stores valid samples and raises DataInstanceUpdated, and removes invalid
 * ones and raises DataInstanceDeleted. Both events are suppressed once the shared wrapper is
 * marked disposed.
 */
using System;
using System.Collections.Generic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using Guid = Renlarex.Dds.Core.Guid;
using Time = Renlarex.Dds.Core.Time;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber {
    [CLSCompliant(false)]
    public class DataSubscriber<TTransportType> : AbstractSubscriber,
                                                  IDataSubscriber<TTransportType>
        where TTransportType : class, IDataTransportType, new()
    {
        private readonly NodeLoggingProvider logger = new NodeLoggingProvider();

        /// <summary>
        /// Raised synchronously on the thread calling NotifySample, after DataInstances has been
        /// updated.
        /// </summary>
        public event EventHandler<IDataInstanceUpdatedEventArgs<TTransportType>> DataInstanceUpdated;
        /// <summary>
        /// Raised after the key is removed from DataInstances, or after the removal was found to
        /// have nothing to remove.
        /// </summary>
        public event EventHandler<IDataInstanceDeletedEventArgs<TTransportType>> DataInstanceDeleted;

        /// <inheritdoc cref="IDataSubscriber{TTransportType}.DataInstances" />
        public virtual IReadOnlyNotifyCollection<TTransportType> DataInstances { get; }

        public DataReader<TTransportType> DdsDataReader { get; private set; }
        public Topic<TTransportType> DdsTopic { get; private set; }

        public override IAnyTopic DdsTopicUntyped => DdsTopic;

        public override AnyDataReader DdsDataReaderUntyped => DdsDataReader;

        internal override InstanceHandle topicInstanceHandle /* hide (this is used in untyped collection managers ) */ {
            get => DdsTopic.InstanceHandle;
        }

        #region Public Methods

        /// <summary>
        /// Gets a specific TransportType , this is useful if the generalized TransportType has been selected as template e.g. to get teamdata by this Method.
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public TTransportType GetInstanceByKey(ITransportTypeFilter<TTransportType> filter) => DataInstances.GetValueOrDefault(filter.KeySelector());


        #endregion

        #region Protected Methods

        /// <summary>
        /// Virtual so that subclasses can change how update notifications are built or delivered.
        /// </summary>
        protected virtual void OnDataInstanceUpdated(TTransportType dataSample, CalviliaSampleInfo info) {
            // ReSharper disable once InconsistentlySynchronizedField
            if (subscriberWrapper.Disposed) {
                // Once the wrapper is disposed, no handler is invoked, even for samples that were
                // already taken.
                return;
            }

            var args = new DataInstanceUpdatedEventArgs<TTransportType>(dataSample, info);
            DataInstanceUpdated?.Invoke(this, args);
        }

        protected virtual void OnDataInstanceDeleted(TTransportType dataSample, CalviliaSampleInfo info) {
            // ReSharper disable once InconsistentlySynchronizedField
            if (subscriberWrapper.Disposed) {
                return;
            }

            // When reached from NotifySample the sample is invalid, so this and every later Valid
            // check take the fallback branch (Guid.Empty or default) instead of reading
            // publication builtin data.
            var coherentGroupId = info.Info.Valid ? info.Info.GetPublicationBuiltinTopicData().Group.Data.V : Guid.Empty;
            // The sequence number and set count are read directly, without the Valid check used
            // for the publication data.
            var coherentSequenceNumber = info.Info.GroupCoherentSetSequenceNumber;
            var coherentSetsPublished = info.Info.GroupCoherentSetCount;

            var args = new DataInstanceDeletedEventArgs<TTransportType>(
                dataSample,
                coherentGroupId,
                coherentSequenceNumber,
                coherentSetsPublished,
                info.InstanceHandle,
                info.PublicationHandle,
                info.Timestamp,
                info.ReceptionTimestamp,
                info.Info.Valid ? info.Info.GetPublicationBuiltinTopicData().VirtualInstanceTuple.VirtualWriterGuid.V : default,
                info.Info.Valid ? info.Info.GetPublicationBuiltinTopicData().VirtualInstanceTuple.VirtualSequenceNumber.Value : default,
                info.Info.Valid ? info.Info.GetPublicationBuiltinTopicData().VirtualWriterRelationshipGuid.V : default,
                info.Info.Valid ? info.Info.GetPublicationBuiltinTopicData().VirtualWriterRelationshipSequenceNumber.Value : default,
                info.Info.LastInSampleSet,
                info.Info.FirstInSampleSet);
            DataInstanceDeleted?.Invoke(this, args);
        }

        #endregion Protected Methods

        #region Overrides

        /// <inheritdoc/>
        protected override void DoInitialize()
        {
            base.DoInitialize();

            // The profile is applied to the subscriber's default reader QoS first, and multicast
            // settings are layered on top of that result.
            var dataReaderQos = qosProfile.ApplyDataReaderQosProfile(subscriberWrapper.Subscriber.DefaultDataReaderQos);
            dataReaderQos = ConfigureMulticast(dataReaderQos);

            // An existing topic is reused, so running initialization again after DoEnable or a
            // previous DoInitialize does not create a second topic.
            if (DdsTopic == null)
            {
                DdsTopic = subscriberWrapper.Subscriber.Participant.CreateTopic<TTransportType>(TopicName);
            }

            // create typed datareader
            DdsDataReader = subscriberWrapper.Subscriber.CreateDataReader<TTransportType>(DdsTopic, dataReaderQos);

            // register this datareader so the global subscriber can send acknowledgements for this reader as well
            subscriberWrapper.RegisterDataReader(this);
        }

        /// <inheritdoc/>
        protected override void DoDeInitialize()
        {
            base.DoDeInitialize();
            DdsDataReader?.Dispose();
        }

        /// <inheritdoc/>
        protected override void DoEnable()
        {
            base.DoEnable();
                // The topic is normally created in DoInitialize; it is created here only if
                // still missing.
                if (DdsTopic == null)
                {
                    DdsTopic = subscriberWrapper.Subscriber.Participant.CreateTopic<TTransportType>(TopicName);
                }

            // The null-conditional call means enabling before DoInitialize creates only the topic
            // and leaves the reader untouched.
            DdsDataReader?.Enable();
        }

        /// <inheritdoc/>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The reader is released before the topic it reads from.
            DdsDataReader?.Dispose();

            DdsTopic?.Dispose();
        }

        /// <summary>
        /// Returns all incoming samples (even those without any data)
        ///
        /// Note: mind that this iterator can only be used once. When all collection reomoves an item from the reader and only the first iterator should be used
        /// </summary>
        /// <returns></returns>
        protected internal override IEnumerable<CalviliaSampleInfo> TakeSamples()
        {
            // A local copy keeps the null check and the later Select/Take on the same reader
            // instance.
            var reader = DdsDataReader;

            // ReSharper disable once InconsistentlySynchronizedField
            if (reader == null || subscriberWrapper.Disposed)
            {
                // An empty sequence is produced when no reader exists yet or the wrapper is
                // disposed.
                yield break;
            }

            // Take removes the samples from the reader, so they cannot be read again. The using
            // block releases the sample collection when enumeration ends or is abandoned.
            using (var samples = reader.Select().MaxSamples(MaxSamplesPerRead).Take())
            {
                // Runs once per batch, before the first sample is yielded to the caller.
                reader.NotifyDataRead();

                foreach (var sample in samples)
                {
                    // Time.Current is evaluated per sample as it is yielded, so samples from one
                    // batch can carry slightly different local timestamps.
                    yield return new CalviliaSampleInfo(sample.Data, sample.Info, Time.Current);
                }
            }
        }

        protected internal override void NotifySample(CalviliaSampleInfo sample) {
            if (sample.Info.Valid) {
                // Samples with the same key replace each other, so the collection holds only the
                // most recent valid sample per instance.
                DataInstances.AddOrUpdate(sample.Sample.KeySelector(), sample.Sample);
                OnDataInstanceUpdated(sample.Sample, sample);
            }
            else {
                // A removal for a key that was never stored is only logged; the deletion event is
                // still raised below.
                if (!DataInstances.TryRemove(sample.Sample.KeySelector(), out _)) {
                    logger.Info($"Received Sample '{sample.Info.State.InstanceState}' on untracked DataInstance {sample.Sample}");
                }
                OnDataInstanceDeleted(sample.Sample, sample);
            }
        }

        #endregion Overrides
    }
}
