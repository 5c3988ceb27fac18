// Missing piece of the vendored DDS library: the typed data reader. It mirrors DataWriter<T>:
// it creates (or, for the builtin topics, wraps) the native reader and reads or takes samples of
// type T through Selector<T>.
using System;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Subscription;
using Renlarex.Dds.Topics;
using Renlarex.Utility;
using ReturnCode = Renlarex.Dds.NativeInterface.Helpers.ReturnCode;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// Reads the samples of one topic (or content-filtered topic) of type T for a subscriber.
    /// </summary>
    /// <typeparam name="T">The sample type.</typeparam>
    public sealed class DataReader<T> : AnyDataReader
    {
        /// <summary>
        /// Creates the native reader. Subscriber and TopicDescription are set first, so they are
        /// available if the native reader calls back during creation. needsEnable tells the
        /// caller whether it must still enable the reader.
        /// </summary>
        internal DataReader(
            Subscriber subscriber,
            ITopicDescription topicDescription,
            [MaybeNull] DataReaderQos qos,
            out bool needsEnable)
        {
            Subscriber = subscriber.NotNull();
            TopicDescription = topicDescription.NotNull();

            Native = new NativeDataReader(
                subscriber.Native,
                GetNativeTopicDescription(topicDescription),
                qos,
                NativeSampleSupport.GetNativeSampleHandleProvider<T>(),
                NativeSampleSupport.GetManagedSampleProvider<T>(),
                out needsEnable,
                this);
        }

        /// <summary>
        /// Wraps a native reader that already exists: a reader of one of the builtin topics.
        /// </summary>
        internal DataReader(Subscriber subscriber, IntPtr nativeReader)
        {
            Subscriber = subscriber.NotNull();

            Native = new NativeDataReader(
                subscriber.Native,
                nativeReader,
                NativeSampleSupport.GetBuiltinTopicNativeSampleHandleProvider<T>(),
                NativeSampleSupport.GetBuiltinTopicManagedSampleProvider<T>(),
                this);

            TopicDescription = new TopicDescription(
                subscriber.DomainParticipant,
                Native.GetNativeTopic());
        }

        /// <inheritdoc />
        public override Subscriber Subscriber { get; }

        /// <inheritdoc />
        public override ITopicDescription TopicDescription { get; }

        /// <summary>Starts a read or take; the selector narrows which samples.</summary>
        public Selector<T> Select() => new Selector<T>(this);

        /// <summary>Takes all available samples.</summary>
        public LoanedSamples<T> Take() => Select().Take();

        /// <summary>Reads all available samples, leaving them in the reader.</summary>
        public LoanedSamples<T> Read() => Select().Read();

        internal LoanedSamples<T> ReadOrTake(Selector<T> selector, bool take)
        {
            return ReadOrTake<T>((SelectorBase)selector, take);
        }

        /// <summary>The handle of the instance whose key the key holder carries.</summary>
        public InstanceHandle LookupInstance(T keyHolder)
        {
            return Native.LookupInstance(keyHolder);
        }

        /// <summary>
        /// Fills the key fields of the key holder from the instance handle and returns it.
        /// </summary>
        public T GetKeyValue(T keyHolder, in InstanceHandle instanceHandle)
        {
            Native.GetKeyValue(keyHolder, instanceHandle);
            return keyHolder;
        }

        public override string ToString()
        {
            // For example DataReader<Foo>[TopicName = t, TypeName = Foo].
            var builder = new StringBuilder("DataReader<")
                .Append(typeof(T).Name)
                .Append(">[TopicName = ")
                .Append(TopicDescription?.Name)
                .Append(", TypeName = ")
                .Append(TopicDescription?.TypeName)
                .Append("]");
            return builder.ToString();
        }

        internal static new DataReader<T> FromNative(IntPtr nativeEntity)
        {
            return NativeEntity.GetManagedEntity<DataReader<T>>(nativeEntity, true);
        }

        /// <summary>
        /// The native topic description of a topic, a content-filtered topic, or a topic
        /// description looked up by name in its participant.
        /// </summary>
        private static IntPtr GetNativeTopicDescription(ITopicDescription topicDescription)
        {
            switch (topicDescription)
            {
                case IAnyTopicInternal topic:
                    return topic.Native.AsTopicDescription;
                case AnyContentFilteredTopic contentFilteredTopic:
                    return contentFilteredTopic.Native.AsTopicDescription;
                default:
                    return ReturnCode.CheckResult(
                        topicDescription.DomainParticipant.Native.LookupTopicDescription(topicDescription.Name));
            }
        }
    }
}
