using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// Provides parameters to a <see cref="DataWriter{T}.Write"/> call.
    /// </summary>
    /// <remarks>
    /// These write parameters are not changed internally by the <see
    /// cref="DataWriter{T}.Write"/> call. You can repeatedly use the same <see
    /// cref="WriteParams"/>.
    /// </remarks>
    public sealed class WriteParams : System.IEquatable<WriteParams>
    {
        /// <summary>
        /// Indicate whether the <see cref="DataWriter"/> should replace the automatic
        /// fields if they are found in the parameters.
        /// </summary>
        /// <remarks>
        /// When set to <c>true</c> the following fields provided by a
        /// <c>WriteParam</c> will be replaced if found. Otherwise the fields
        /// provided by <c>WriteParam</c> they will be missing, as in unknown.
        ///
        /// *  <see cref="Identity"/>
        /// </remarks>
        public bool ReplaceAuto { get; set; }

        /// <summary>
        /// Sample identity of the sample being written.
        /// </summary>
        public SampleIdentity Identity { get; set; } = SampleIdentity.Auto;

        /// <summary>
        /// Identity of a sample related to the sample being written.
        /// </summary>
        public SampleIdentity RelatedSampleIdentity { get; set; } = SampleIdentity.Unknown;

        /// <summary>
        /// The source timestamp for the data in the sample being written.
        /// </summary>
        public Time SourceTimestamp { get; set; } = Time.Invalid;

        /// <summary>
        /// An opaque object to be associated with the sample.
        /// </summary>
        public Cookie Cookie { get; set; } = Cookie.Empty;

        /// <summary>
        /// The instance handle of the instance to which the sample
        /// belongs.
        /// </summary>
        public InstanceHandle InstanceHandle { get; set; } = InstanceHandle.Nil;

        /// <summary>
        /// The Priority of this sample.
        /// </summary>
        /// <remarks>
        /// Priority is only used if the <see cref="DataWriter"/> also has a
        /// non-zero <b>RENLAREX Connext DDS</b> specific DataWriterQos
        /// <c>publish_model</c> qos-policy with kind
        /// <c>DDS_PUBLISH_MODE_ASYNCHRONOUS</c>. If this is the case it
        /// determines the <see cref="DataWriter"/>’s priority when it is sending
        /// data asynchronously.
        /// </remarks>
        public int Priority { get; set; }

        internal bool FlushOnWrite { get; set; }

        /// <summary>
        /// Additional flags for controlling the behavior of write (write_w_params)
        /// and dispose (Dispose_w_params, Dispose_instance_w_timestamp) operations.
        /// </summary>
        public int Flag { get; set; }

        /// <summary>
        /// Fills every field of the native struct so that nothing is left uninitialized; the out
        /// parameter requires each member to be assigned before return. The native struct has more
        /// fields than this class exposes, so those are set explicitly here.
        /// </summary>
        internal void ToNative(
            out NativeInterface.Generated.DDS_WriteParams_t native)
        {
            native.replace_auto = GlobalHelpers.ToNative(ReplaceAuto);

            Identity.ToNative(out native.identity);
            RelatedSampleIdentity.ToNative(out native.related_sample_identity);
            native.source_timestamp.sec = SourceTimestamp.Seconds;
            native.source_timestamp.nanosec = SourceTimestamp.Nanoseconds;
            Cookie.ToNative(out native.cookie);
            InstanceHandle.ToNative(out native.handle);

            native.priority = Priority;
            // FlushOnWrite is internal, so callers outside the assembly always send it as false
            // unless library code sets it.
            native.flush_on_write = GlobalHelpers.ToNative(FlushOnWrite);
            native.flag = Flag;

            SourceGuid.ToNative(out native.source_guid);
            RelatedSourceGuid.ToNative(out native.related_source_guid);
            RelatedReaderGuid.ToNative(out native.related_reader_guid);

            // TopicQueryGuid is internal and defaults to Unknown; only library code can change
            // what is sent here.
            TopicQueryGuid.ToNative(out native.topic_query_guid);

            // The related epoch has no managed counterpart and is always sent as zero in both
            // halves.
            native.related_epoch.high = 0;
            native.related_epoch.low = 0;
        }

        /// <summary>
        /// Copies back only the identity the native write assigned, so a caller reusing these
        /// parameters can read the identity actually used. All other fields are left as the caller
        /// set them.
        /// </summary>
        internal void FromNativeAuto(
            ref NativeInterface.Generated.DDS_WriteParams_t nativeParameters)
        {
            Identity = new SampleIdentity(ref nativeParameters.identity);
        }

        /// <summary>
        /// Identifies the original source of the sample being written. This
        /// is optional, per-sample information. This information is
        /// propagated from the <see cref="DataWriter{T}"/> to the
        /// <see cref="DataReader{T}"/> along with the sample.
        /// </summary>
        public Guid SourceGuid { get; set; } = Guid.Auto;

        /// <summary>
        /// Identifies a source related to the sample being written.
        /// </summary>
        public Guid RelatedSourceGuid { get; set; } = Guid.Unknown;

        /// <summary>
        /// Identifies a <see cref="DataReader{T}"/> related to the sample
        /// being written.
        /// </summary>
        public Guid RelatedReaderGuid { get; set; } = Guid.Unknown;

        internal Guid TopicQueryGuid { get; set; } = Guid.Unknown;

        /// <summary>
        /// Test equality with another object.
        /// </summary>
        /// <param name="other">Other object to compare with.</param>
        /// <returns>True if the objects are the same.</returns>
        public bool Equals(WriteParams other)
        {
            // FlushOnWrite and TopicQueryGuid are left out of equality, so two instances that
            // differ only in those internal fields compare equal. GetHashCode leaves out the same
            // two fields, which keeps the hash consistent with Equals.
            return other != null &&
                   ReplaceAuto == other.ReplaceAuto &&
                   Identity.Equals(other.Identity) &&
                   RelatedSampleIdentity.Equals(other.RelatedSampleIdentity) &&
                   SourceTimestamp.Equals(other.SourceTimestamp) &&
                   Cookie.Equals(other.Cookie) &&
                   InstanceHandle.Equals(other.InstanceHandle) &&
                   Priority.Equals(other.Priority) &&
                   Flag.Equals(other.Flag) &&
                   SourceGuid.Equals(other.SourceGuid) &&
                   RelatedSourceGuid.Equals(other.RelatedSourceGuid) &&
                   RelatedReaderGuid.Equals(other.RelatedReaderGuid);
        }

        /// <summary>
        /// Test equality against another object.
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>True if the objects are the same</returns>
        public override bool Equals(object obj)
        {
            var other = obj as WriteParams;
            // Any object that is not a WriteParams, including null, compares unequal.
            return other != null && Equals(other);
        }

        /// <summary>
        /// Compute the hashcode of the object.
        /// </summary>
        /// <returns>Computed hash value of the object.</returns>
        public override int GetHashCode()
        {
            // The field order here must stay the same on every call, because System.HashCode mixes
            // the values in the order they are added. The fields match the set compared in Equals.
            System.HashCode hashCode = new System.HashCode();

            hashCode.Add(ReplaceAuto);
            hashCode.Add(Identity);
            hashCode.Add(RelatedSampleIdentity);
            hashCode.Add(SourceTimestamp);
            hashCode.Add(Cookie);
            hashCode.Add(InstanceHandle);
            hashCode.Add(Priority);
            hashCode.Add(Flag);
            hashCode.Add(SourceGuid);
            hashCode.Add(RelatedSourceGuid);
            hashCode.Add(RelatedReaderGuid);

            return hashCode.ToHashCode();
        }
    }
}
