/*
 * Holds an immutable set of seven batching values read from DataWriterQos defaults and maps each
 * one to the matching field of the native DDS_BatchQosPolicy struct. Integers pass straight
 * across, while booleans and the two durations go through GlobalHelpers.ToNative and the
 * FromNative extensions. With derives a changed instance through a BatchBuilder. Equality and
 * hashing use all seven values, including the internal one.
 */
using Renlarex.Dds.NativeInterface.Helpers;

   namespace Renlarex.Dds.Core.Policy
{

    /****************************************************************
     * Batch Policy
     ****************************************************************/

    [global::Omg.Dds.Core.Policy.ChangeableAttribute(global::Omg.Dds.Core.Policy.ChangeableWhen.AnyTime)]
    public sealed class Batch : System.IEquatable<global::Renlarex.Dds.Core.Policy.Batch>
    {
        public bool Enable
        {
            get;
        }
        public int MaxDataBytes
        {
            get;
        }
        /// <summary>
        /// This property is internal, so user code cannot read it. Both constructors and ToNative
        /// still carry it, and it takes part in Equals and GetHashCode, so two instances that
        /// differ only here compare unequal.
        /// </summary>
        internal int MaxMetaDataBytes
        {
            get;
        }
        public int MaxSamples
        {
            get;
        }
        public Omg.Dds.Core.Duration MaxFlushDelay
        {
            get;
        }
        public Omg.Dds.Core.Duration SourceTimestampResolution
        {
            get;
        }
        public bool ThreadSafeWrite
        {
            get;
        }

        internal Batch(global::Renlarex.Dds.Core.Policy.BatchBuilder data)
        {
            this.Enable = data.Enable;
            this.MaxDataBytes = data.MaxDataBytes;
            this.MaxMetaDataBytes = data.MaxMetaDataBytes;
            this.MaxSamples = data.MaxSamples;
            this.MaxFlushDelay = data.MaxFlushDelay;
            this.SourceTimestampResolution = data.SourceTimestampResolution;
            this.ThreadSafeWrite = data.ThreadSafeWrite;
        }

        /// <summary>
        /// The int fields are assigned as they arrive, with no range checks in this class. Only the
        /// two booleans and the two durations need conversion.
        /// </summary>
        internal Batch(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_BatchQosPolicy native)
        {
            this.Enable = native.enable.FromNative();
            this.MaxDataBytes = native.max_data_bytes;
            this.MaxMetaDataBytes = native.max_meta_data_bytes;
            this.MaxSamples = native.max_samples;
            this.MaxFlushDelay = native.max_flush_delay.FromNative();
            this.SourceTimestampResolution = native.source_timestamp_resolution.FromNative();
            this.ThreadSafeWrite = native.thread_safe_write.FromNative();
        }

        public static global::Renlarex.Dds.Core.Policy.Batch Default
        {
            get
            {
                // Computed on each access from DataWriterQos.Default rather than stored, so it
                // always follows that default.
                return Renlarex.Dds.Publication.DataWriterQos.Default.Batch;
            }
        }

        /// <summary>
        /// Runs the caller's edits on a builder made from this instance and returns the built
        /// result. This object stays as it was, since its properties are get-only.
        /// </summary>
        public global::Renlarex.Dds.Core.Policy.Batch With(System.Action<Renlarex.Dds.Core.Policy.BatchBuilder> build)
        {
            Renlarex.Dds.Core.Policy.BatchBuilder builder = new Renlarex.Dds.Core.Policy.BatchBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_BatchQosPolicy native)
        {
            native.enable = global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.Enable);
            native.max_data_bytes = this.MaxDataBytes;
            native.max_meta_data_bytes = this.MaxMetaDataBytes;
            native.max_samples = this.MaxSamples;
            // Durations are written in place through ref into the native struct's own fields,
            // whereas booleans are returned by the helper and assigned.
            global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.MaxFlushDelay, ref native.max_flush_delay);
            global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.SourceTimestampResolution, ref native.source_timestamp_resolution);
            native.thread_safe_write = global::Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.ThreadSafeWrite);
        }

        public override int GetHashCode()
        {
            // The same seven values that Equals compares are added, so equal instances always hash
            // alike.
            System.HashCode hash = new System.HashCode();
            hash.Add(this.Enable);
            hash.Add(this.MaxDataBytes);
            hash.Add(this.MaxMetaDataBytes);
            hash.Add(this.MaxSamples);
            hash.Add(this.MaxFlushDelay);
            hash.Add(this.SourceTimestampResolution);
            hash.Add(this.ThreadSafeWrite);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Renlarex.Dds.Core.Policy.Batch);
        }

        public bool Equals(Renlarex.Dds.Core.Policy.Batch other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // The chain stops at the first differing value. The durations use their Equals method
            // and the rest use ==.
            return this.Enable == other.Enable && 
                this.MaxDataBytes == other.MaxDataBytes && 
                this.MaxMetaDataBytes == other.MaxMetaDataBytes && 
                this.MaxSamples == other.MaxSamples && 
                this.MaxFlushDelay.Equals(other.MaxFlushDelay) && 
                this.SourceTimestampResolution.Equals(other.SourceTimestampResolution) && 
                this.ThreadSafeWrite == other.ThreadSafeWrite;
        }


    }

} // namespace Renlarex.Dds.Core.Policy
