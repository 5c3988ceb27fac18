/*
 * Publishes and deletes samples of one transport type on a DDS topic. DoInitialize looks the topic
 * up by the type's metadata name. DoEnable creates a named publisher and data writer and registers
 * the writer with the discovery listener. DoDeInitialize unregisters the writer, clears it and
 * disposes it through AsyncWorker after a cool-down. Publish and Delete check the writer on the
 * caller's thread, then queue the actual write. The queued action reads the writer again, so work
 * still queued after the writer is cleared is skipped. UpdateFailoverCache keeps one entry per
 * topic handle, and only for publishers outside a coherent group.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    [CLSCompliant(false)]
    public class DataPublisher<TTransportType> : AbstractPublisher, IUntypedPublisher, IDataPublisher<TTransportType>
        where TTransportType : class, IDataTransportType, new()
    {
        /// <summary>
        /// Supplies the QoS profile, topic name and coherent group. Because the field is readonly
        /// it can only be assigned when the object is constructed.
        /// </summary>
        private readonly DataPublisherConfig _config;

        /// <summary>
        /// Creates a new TypeSupport object each time the property is read.
        /// </summary>
        protected ITypeSupport TypeSupport { get { return new TypeSupport<TTransportType>();} }
        /// <summary>
        /// True only when no coherent group is set, matching the early return in
        /// UpdateFailoverCache.
        /// </summary>
        internal override bool needFailoverCache { get { return _config.CoherentGroup == null; }}

        [CLSCompliant(false)]
        public DataWriter<TTransportType> DdsDataWriter { get; private set; }

        [CLSCompliant(false)]
        public override AnyDataWriter DdsDataWriterUntyped { get { return DdsDataWriter; } }

        [CLSCompliant(false)]
        public override IAnyTopic DdsTopicUntyped { get { return DdsTopic; } }

        /// <summary>
        /// Reads DdsTopic.Handle, so it can only be used after DoInitialize has set DdsTopic.
        /// </summary>
        internal override Renlarex.Dds.Core.InstanceHandle topicInstanceHandle { get { return DdsTopic.Handle; } }

        [CLSCompliant(false)]
        public Topic<TTransportType> DdsTopic { get; private set; }

        /// <summary>
        /// Passing null write parameters selects the plain Write branch in the internal overload.
        /// </summary>
        public void Publish(TTransportType dataInstance)
        {
            Publish(dataInstance, null); //coherent sets not supported for generic publishers currently
        }

        public void Delete(TTransportType dataInstance)
        {
            Delete(dataInstance, null);  //coherent sets not supported for generic publishers currently
        }

        protected override void DoInitialize()
        {
            // The topic is named by the type's metadata TypeName. _config.TopicName appears only
            // in the publisher name built in DoEnable.
            DdsTopic = GetTopic<TTransportType>(TransportHelper.GetMetadataTransportType<TTransportType>().TypeName);
        }

        protected override void DoEnable()
        {
            // The profile's QoS is used both as the publisher's default writer QoS and as the
            // explicit QoS of the new writer.
            var writerQos = GetDataWriterQos(_config.QosProfile);

            // For example, a participant handle string "1.2.3" and a topic name "Orders" give the
            // publisher name "1,2,3::Orders".
            var publisherName = HandleRepresentationTools.SanitizeHandleString(PublisherParent.ParticipantHandleString) + "::" + _config.TopicName;
            var publisher = GetPublisher(publisherName);
            publisher.DefaultDataWriterQos.SetFrom(writerQos);        

            // Created with no listener and StatusMask.None, so no status callbacks are delivered
            // for this writer.
            DdsDataWriter = publisher.CreateDataWriter(DdsTopic, writerQos, null, Renlarex.Dds.Core.StatusMask.None);
            // Registers the writer under the topic handle. DoDeInitialize undoes this before it
            // clears the field.
            DiscoveryListener.SetDataWriterInstanceKey(topicInstanceHandle, DdsDataWriter, this);
        }

        protected override void DoDeInitialize()
        {
            // Runs while DdsDataWriter still refers to the writer being removed, so the discovery
            // listener receives the same writer it was given in DoEnable.
            DiscoveryListener.ResetDataWriterInstanceKey(topicInstanceHandle, DdsDataWriter, this);

            var writer = DdsDataWriter;
            // Clearing the field before disposal makes queued Publish and Delete actions find null
            // and skip, instead of writing to a disposed writer.
            DdsDataWriter = null;
            if (writer != null)
            {
                // The disposal is queued with a 200 ms cool-down rather than done on this thread.
                AsyncWorker.EnqueueWithCoolDown(() => {
                    writer.Dispose();
                }, TimeSpan.FromMilliseconds(200));
            }
        }

        /// <summary>
        /// Keeps the latest sample per topic handle. For example, an entry first made at time T1
        /// and updated at T2 gets the new sample, delete flag and write parameters, but keeps T1 as
        /// its time.
        /// </summary>
        internal void UpdateFailoverCache(TTransportType sample, bool isDeleted, WriteParams wParams)
        {
            // Coherent-group publishers never write to the cache, matching needFailoverCache being
            // false for them.
            if (_config.CoherentGroup != null)
                return; //overwrite is not supported for coherent sets

            FailoverCacheSample old;
            var dateTime = _failoverCache.TryGetValue(topicInstanceHandle, out old) ? old.DateTime /*keep original creation time*/ : System.DateTime.Now;
            _failoverCache[topicInstanceHandle] = new FailoverCacheSample {Sample = sample, DateTime = dateTime, DataPublisher = this, IsDeleted = isDeleted, WParams = wParams};
        }

        internal void Publish(TTransportType dataInstance, WriteParams writeParams)
        {
            // This early check only logs and returns; the queued action checks again, because
            // DoDeInitialize can clear the writer before the action runs.
            if(DdsDataWriter == null)
            {
                this.Logger.Error("Error publishing new sample due to DataWriter being null. Possibly the participant is not connected");
                return;
            }

            AsyncWorker.Enqueue(() => {
                var w = DdsDataWriter;
                if(w != null) {
                    // Non-null write parameters use the Write overload that takes them; null uses
                    // the plain Write.
                    if (writeParams != null) //coherent possible
                    {
                        w.Write(dataInstance, writeParams);
                        this.Logger.Trace("Published new sample. (DisposeModified is true, writeParams is: " + writeParams+")");
                    }
                    else
                    {
                        w.Write(dataInstance);
                        this.Logger.Trace("Published new sample. (DisposeModified is false)");
                    }
                }
            });
        }

        /// <summary>
        /// Same pattern as Publish, but disposes the instance so readers see it as deleted.
        /// </summary>
        internal void Delete(TTransportType dataInstance, WriteParams writeParams)
        {
            if(DdsDataWriter == null)
            {
                this.Logger.Error("Error deleting sample due to DataWriter being null. Possibly the participant is not connected");
                return;
            }

            AsyncWorker.Enqueue(() => {
                var w = DdsDataWriter;
                if(w != null)
                {
                    if (writeParams != null)
                    {
                        w.DisposeInstance(dataInstance, writeParams);
                        this.Logger.Trace("Deleted sample instance. (DisposeModified is true, writeParams is: " + writeParams+")");
                    }
                    else
                    {
                        w.DisposeInstance(dataInstance);
                        this.Logger.Trace("Deleted sample instance. (DisposeModified is false)");
                    }
                }
            });
        }

        /// <summary>
        /// An argument that is not a TTransportType throws InvalidCastException here, on the
        /// caller's thread, before anything is queued.
        /// </summary>
        void IUntypedPublisher.PublishUntyped(object dataInstance)
        {
            Publish((TTransportType)dataInstance);
        }

        void IUntypedPublisher.DeleteUntyped(object dataInstance)
        {
            Delete((TTransportType)dataInstance);
        }

        [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Base implementation is sufficient")]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                DeInitialize();
            }
            base.Dispose(disposing);
        }


    }

    /// <summary>
    /// Plain settings for DataPublisher; leaving CoherentGroup null turns on the failover cache.
    /// </summary>
    public class DataPublisherConfig : IDataPublisherConfig
    {
        public IQosProfile QosProfile { get; set; }
        public string TopicName { get; set; }
        public string CoherentGroup { get; set; }

    }
}
