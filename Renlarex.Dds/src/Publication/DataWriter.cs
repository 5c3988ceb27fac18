using System;
using System.Text;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Publication;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Utility;
using nint = System.IntPtr;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// The DataWriter&lt;T&gt; object used by applications to write data to the RENLAREX Data Distribution Service for one topic (type) of the
    /// given Publisher object.
    /// </summary>
    /// <typeparam name="T">A sample type.</typeparam>
    public sealed class DataWriter<T> : AnyDataWriter
    {
        /// <summary>
        /// The property assignments run before NativeDataWriter is created, so Publisher and Topic
        /// are already set if the native entity calls back into this object during construction.
        /// </summary>
        internal DataWriter(
            Publisher publisher,
            Topic<T> topic,
            [MaybeNull] DataWriterQos qos,
            out bool needsEnable)
        {
            // NotNull makes a missing publisher or topic fail here rather than inside the native
            // constructor.
            Publisher = publisher.NotNull();
            Topic = topic.NotNull();

            // The needsEnable result is passed out unchanged, so the caller decides whether to
            // enable the writer; passing this links the native entity to the managed wrapper that
            // FromNative later looks up.
            Native =
                new NativeDataWriter(
                    publisher.Native,
                    topic.Native,
                    qos,
                    NativeSampleSupport.GetNativeSampleHandleProvider<T>(),
                    out needsEnable,
                    this);
        }

        /// <inheritdoc />
        public override Publisher Publisher { get; }

        /// <summary>
        /// The topic this data-writer writes to.
        /// </summary>
        public Topic<T> Topic { get; }

        /// <inheritdoc />
        public override IAnyTopic TopicUntyped => Topic;

        #region Write overloads

        /// <summary>
        /// Modifies or adds a given sample in the collection of data maintained by the data-writer.
        /// </summary>
        /// <param name="sample">
        /// The new sample.
        /// </param>
        public void Write(T sample)
        {
            Native.Write(sample);
        }

        /// <summary>
        /// Modifies or adds sample to the collection of data maintained by
        /// the data-writer.
        /// </summary>
        /// <param name="sample">
        /// The new sample.
        /// </param>
        /// <param name="instanceHandle">
        /// The handle of the instance this sample is associated with.
        /// </param>
        public void Write(T sample, in InstanceHandle instanceHandle)
        {
            Native.Write(sample, instanceHandle);
        }

        /// <summary>
        /// Modifies or adds sample to the collection of data maintained by
        /// the data-writer.
        /// </summary>
        /// <param name="sample">
        /// The new sample.
        /// </param>
        /// <param name="parameters">
        /// Parameters to pass along with the sample.
        /// </param>
        public void Write(T sample, WriteParams parameters)
        {
            // Only the parameters are null-checked here; how a null sample is handled is left to
            // the native writer.
            Native.Write(sample, parameters.NotNull());
        }

        /// <inheritdoc/>
        public override void WriteUntyped(object sample)
        {
            // The cast throws InvalidCastException when the sample is not a T; for a value-type T,
            // a null sample throws NullReferenceException.
            Write((T)sample);
        }

        /// <inheritdoc/>
        public override void WriteUntyped(object sample, WriteParams parameters)
        {
            Write((T)sample, parameters);
        }

        #endregion

        #region RegisterInstance overloads

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public InstanceHandle RegisterInstance(T sample)
        {
            return Native.RegisterInstance(sample);
        }

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <param name="parameters">
        /// Parameters that must be applied when the instance is registered.
        /// Useful for specifying an identity for the instance being registered.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public InstanceHandle RegisterInstance(T sample, WriteParams parameters)
        {
            return Native.RegisterInstance(sample, parameters.NotNull());
        }

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public override InstanceHandle RegisterInstanceUntyped(object sample)
        {
            // Like WriteUntyped, a sample of the wrong type fails at the cast, before anything
            // reaches the native writer.
            return RegisterInstance((T)sample);
        }

        /// <summary>
        /// Informs the data-writer that the service must be prepared to
        /// modify or add instances for the given sample.
        /// </summary>
        /// <param name="sample">
        /// The sample that will be written in the future (but not yet).
        /// </param>
        /// <param name="parameters">
        /// Parameters that must be applied when the instance is registered.
        /// See
        /// <see cref="DataWriter{T}.Write(T,WriteParams)" />.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public override InstanceHandle RegisterInstanceUntyped(
            object sample,
            WriteParams parameters)
        {
            return RegisterInstance((T)sample, parameters);
        }

        #endregion

        #region LookupInstance overloads

        /// <summary>
        /// Retrieves the instance-handle that corresponds to the instance
        /// whose key fields are held by the given sample.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample containing the key fields.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public InstanceHandle LookupInstance(T keyHolder)
        {
            return Native.LookupInstance(keyHolder);
        }

        /// <summary>
        /// Retrieves the instance-handle that corresponds to the instance
        /// whose key fields are held by the given sample.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample containing the key fields.
        /// </param>
        /// <returns>
        /// The instance-handle that identifies the corresponding instance.
        /// </returns>
        public override InstanceHandle LookupInstanceUntyped(object keyHolder)
        {
            return LookupInstance((T)keyHolder);
        }

        #endregion

        #region GetKeyValue overloads

        /// <summary>
        /// Retrieves the value of the sample's key fields of the instance.
        /// The key values are placed into the supplied sample, which is then
        /// returned.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample to be filled-in with the key values.
        /// </param>
        /// <param name="instanceHandle">
        /// The instance-handle to request the key values for.
        /// </param>
        /// <returns>
        /// The supplied sample with the key set.
        /// </returns>
        public T GetKeyValue(T keyHolder, in InstanceHandle instanceHandle)
        {
            // The native writer fills keyHolder in place, so the caller's object is changed, and
            // the same reference is returned rather than a copy.
            Native.GetKeyValue(keyHolder, instanceHandle);
            return keyHolder;
        }

        /// <summary>
        /// Retrieves the value of the sample's key fields of the instance.
        /// </summary>
        /// <param name="keyHolder">
        /// A sample to be filled-in with the key values.
        /// </param>
        /// <param name="instanceHandle">
        /// The instance-handle to request the key values for.
        /// </param>
        /// <returns>
        /// The supplied sample with the key set.
        /// </returns>
        public override object GetKeyValueUntyped(
            object keyHolder,
            in InstanceHandle instanceHandle)
        {
            // A value-type T is unboxed into a copy by the cast, so for structs the key values
            // appear only in the returned object, not in the argument passed in.
            return GetKeyValue((T)keyHolder, instanceHandle);
        }

        #endregion

        /// <summary>
        /// Creates a new sample based on the sample type for this
        /// data-writer.
        /// </summary>
        /// <returns>
        /// The newly-created sample.
        /// </returns>
        /// <remarks>
        /// <para>
        /// For non-dynamic sample types, this operation calls the
        /// sample-type's default constructor.
        /// </para>
        /// <para>
        /// For dynamic data-types, the newly-created sample will be initialized
        /// according to the sample's <see cref="DynamicType" />.
        /// </para>
        /// </remarks>
        public T CreateData()
        {
            // DynamicData has no useful parameterless form, so it is built from the type
            // registered on the participant under the topic's type name.
            if (typeof(T) == typeof(DynamicData))
            {
                // The cast through object is needed because the compiler cannot convert
                // DynamicData to the generic T directly.
                return (T) (object) new DynamicData(
                    Publisher.DomainParticipant.GetDynamicType(Topic.TypeName));
            }

            // For other types, this requires T to have a public parameterless constructor; without
            // one it throws at run time, since T carries no new() constraint.
            return Activator.CreateInstance<T>();
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.Append("DataWriter<")
                .Append(typeof(T).Name)
                .Append(">[");
            // Reads the whole QoS from the native writer just to get the name; the PublicationName
            // segment is left out when the name is null.
            var name = Qos.PublicationName.Name;
            if (name != null)
            {
                builder.Append("PublicationName = ")
                    .Append(name)
                    .Append(", ");
            }

            // For example, a writer of type Foo with no publication name prints as
            // DataWriter<Foo>[TopicName = t, TypeName = Foo] for a topic named t.
            builder.Append("TopicName = ")
                .Append(Topic.Name)
                .Append(", TypeName = ")
                .Append(Topic.TypeName)
                .Append("]");

            return builder.ToString();
        }

        internal static DataWriter<T> FromNative(nint nativeEntity)
        {
            return Renlarex.Dds.NativeInterface.Core.NativeEntity.GetManagedEntity<DataWriter<T>>(nativeEntity, true);
        }

        /// <summary>
        /// Exposes the same native object as Native to the Entity base class, so base-class
        /// operations act on this writer's native entity.
        /// </summary>
        internal override NativeEntity NativeEntity => Native;
    }
}
