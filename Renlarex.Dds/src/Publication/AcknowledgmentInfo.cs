using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Subscription;

namespace Renlarex.Dds.Publication
{
    /// <summary>
    /// Information that the DataWriter learns about a sample
    /// through acknowledgment.
    /// </summary>
    public sealed class AcknowledgmentInfo
        : IEquatable<AcknowledgmentInfo>
    {
        /// <summary>
        /// Subscription handle of the DataReader that is acknowledging the sample.
        /// </summary>
        public InstanceHandle SubscriptionHandle { get; }

        /// <summary>
        /// Identity of the sample to which this acknowledgment corresponds.
        /// </summary>
        public SampleIdentity SampleIdentity { get; }

        /// <summary>
        /// Cookie of the data sample to which this acknowledgment corresponds.
        /// </summary>
        public Cookie Cookie { get; }

        /// <summary>
        /// Indicates the presence of valid response data in ResponseData.
        /// </summary>
        public bool ValidResponseData { get; }

        /// <summary>
        /// Response data sent by the DataReader with the acknowledgment.
        /// </summary>
        public AckResponseData ResponseData { get; }

        /// <summary>
        /// The native struct is taken by ref, so it is not copied on the call.
        /// </summary>
        internal AcknowledgmentInfo(ref DDS_AcknowledgmentInfo native)
        {
            SubscriptionHandle = new InstanceHandle(ref native.subscription_handle);
            SampleIdentity = new SampleIdentity(ref native.sample_identity);
            Cookie = new Cookie(ref native.cookie);
            ValidResponseData = native.valid_response_data.FromNative();
            ResponseData = new AckResponseData(ref native.response_data);
        }

        public override int GetHashCode()
        {
            // Combines the same five members that Equals compares, so equal records always hash
            // equally. HashCode is seeded per process, so these values differ between runs and
            // must not be stored.
            var hash = new HashCode();
            hash.Add(SubscriptionHandle);
            hash.Add(SampleIdentity);
            hash.Add(Cookie);
            hash.Add(ValidResponseData);
            hash.Add(ResponseData);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Any argument that is null or not an AcknowledgmentInfo becomes null here, which the
        /// typed overload rejects.
        /// </summary>
        public override bool Equals(object other)
            => Equals(other as AcknowledgmentInfo);

        public bool Equals(AcknowledgmentInfo other)
        {
            if (other is null) return false;
            if (ReferenceEquals(this, other)) return true;
            // ResponseData is compared even when ValidResponseData is false, so two records
            // differing only in unused response data are not equal.
            return SubscriptionHandle.Equals(other.SubscriptionHandle)
                && SampleIdentity.Equals(other.SampleIdentity)
                && Cookie.Equals(other.Cookie)
                && ValidResponseData == other.ValidResponseData
                && ResponseData.Equals(other.ResponseData);
        }
    }
}
