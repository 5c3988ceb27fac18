/*
 * Sends commands of type T over a DDS topic of StringTopicType: each command is serialized to a
 * string and written as one sample. The topic is named after T's simple type name. The lifecycle
 * works like the data publisher's: DoInitialize gets the topic, DoEnable builds the publisher and
 * writer and registers the writer for discovery, and DoDeInitialize unregisters it and hands it
 * off for delayed disposal. Writes are queued on AsyncWorker and are skipped once the writer has
 * been cleared.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher
{
    [CLSCompliant(false)]
    public sealed class RemoteCommandPublisher<T> : AbstractPublisher, IRemoteCommandPublisher<T>
    {
        /// <summary>
        /// Set in DoEnable and swapped out atomically in DoDeInitialize; queued writes read it
        /// again when they run.
        /// </summary>
        private DataWriter<StringTopicType> DdsDataWriter;
        private Topic<StringTopicType> DdsTopic;

        [CLSCompliant(false)]
        public override AnyDataWriter DdsDataWriterUntyped { get { return DdsDataWriter; } }

        [CLSCompliant(false)]
        public override IAnyTopic DdsTopicUntyped { get { return DdsTopic; } }

        internal override Renlarex.Dds.Core.InstanceHandle topicInstanceHandle { get { return DdsTopic.Handle; } }

        public void Publish(T data)
        {
            // Serialization runs on the caller's thread, so a serialization error reaches the
            // caller and nothing is queued.
            var strData = TransportHelper.Serialize(data);
            AsyncWorker.Enqueue(() => {
                var writer = DdsDataWriter;
                // A writer cleared by DoDeInitialize after this action was queued causes the
                // command to be skipped.
                if (writer != null)
                {
                var sampleData = new StringTopicType(strData);
                writer.Write(sampleData);
                }
            });
        }

        protected override void DoInitialize()
        {
            // typeof(T).Name is the type name without its namespace, so a command type
            // Ns.StartCommand uses the topic "StartCommand".
            DdsTopic = GetTopic<StringTopicType>(typeof(T).Name);
        }

        protected override void DoEnable()
        {
            // A null profile gives the default writer QoS. Priority 1 is the baseline, and it is
            // raised to 2 when the router has a valid route for this participant and topic.
            var writerQos = GetDataWriterQos(null);
            writerQos.TransportPriority = 1; //prefer UDP over TCP

            if (PublisherParent.Router1.ValidRouteExists(PublisherParent.ParticipantHandle, DdsTopic.Name))
                writerQos.TransportPriority = 2; //highest priority for routers
            
            // For example, a handle string "1.2.3" and T named StartCommand give the publisher
            // name "1,2,3::StartCommand".
            var publisherName = HandleRepresentationTools.SanitizeHandleString(PublisherParent.ParticipantHandleString) + "::" + typeof(T).Name;
            var publisher = GetPublisher(publisherName);        
            publisher.DefaultDataWriterQos.SetFrom(writerQos);

            // No listener and StatusMask.None, so the writer reports no status callbacks.
            DdsDataWriter = publisher.CreateDataWriter(DdsTopic, writerQos, null, Renlarex.Dds.Core.StatusMask.None);
            this.DiscoveryListener.SetDataWriterInstanceKey(topicInstanceHandle, DdsDataWriter, this);
        }

        protected override void DoDeInitialize()
        {
            DiscoveryListener.ResetDataWriterInstanceKey(topicInstanceHandle, DdsDataWriter, this);

            // Interlocked.Exchange reads and clears the field in one step, so if two
            // de-initializations overlap, only one of them gets the writer and queues its
            // disposal.
            var writer = Interlocked.Exchange(ref DdsDataWriter, null);
            if (writer != null)
            {
                AsyncWorker.EnqueueWithCoolDown(() => {
                    writer.Dispose();
                }, TimeSpan.FromMilliseconds(200));
            }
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
}
