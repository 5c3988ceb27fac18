/*
 * Holds editable asynchronous-publisher settings: the public constructor copies three on/off flags
 * and their three thread settings from an existing AsynchronousPublisher, setters change them, and
 * Build passes the builder to a new AsynchronousPublisher.
 */
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Struct = System.ValueType;

#pragma warning disable 1591

namespace Renlarex.Dds.Core.Policy {
    /// <summary>
    /// Configuration of an asynchronous publisher.
    /// </summary>
    public sealed class AsynchronousPublisherBuilder {
        public AsynchronousPublisherBuilder(AsynchronousPublisher data) {
            DisableAsynchronousWrite = data.DisableAsynchronousWrite;
            Thread = data.Thread;
            DisableAsynchronousBatch = data.DisableAsynchronousBatch;
            AsynchronousBatchThread = data.AsynchronousBatchThread;
            DisableTopicQueryPublication = data.DisableTopicQueryPublication;
            TopicQueryPublicationThread = data.TopicQueryPublicationThread;
        }

        /// <summary>
        /// Internal construction leaves every flag false and every thread setting at its type's
        /// default value.
        /// </summary>
        internal AsynchronousPublisherBuilder() { }

        public bool DisableAsynchronousWrite { get; set; }
        public ThreadSettings Thread { get; set; }
        public bool DisableAsynchronousBatch { get; set; }
        public ThreadSettings AsynchronousBatchThread { get; set; }
        public bool DisableTopicQueryPublication { get; set; }
        public ThreadSettings TopicQueryPublicationThread { get; set; }

        /// <summary>
        /// Each call constructs a new AsynchronousPublisher, handing it this builder.
        /// </summary>
        public AsynchronousPublisher Build() =>
            new AsynchronousPublisher(this);
    }
}
