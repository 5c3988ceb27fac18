/*
 * Immutable managed form of the native topic query dispatch policy: an enable flag, a publication
 * period and a sample count per period. No public constructor exists, so instances are made only
 * from a TopicQueryDispatchBuilder or a native struct. Callers start from Default, which is read
 * from DataWriterQos.Default on each access, and change it through With.
 */
using System;
using Omg.Dds.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Publication;

namespace Renlarex.Dds.Core.Policy
{
    using native = Renlarex.Dds.NativeInterface.Generated;

    public sealed class TopicQueryDispatch : IEquatable<TopicQueryDispatch>
    {
        /// <summary>
        /// \dref_qosp_en
        /// </summary>
        public bool Enable { get; }

        /// <summary>
        /// \dref_qosp_qdp_pub_period
        /// </summary>
        public Duration PublicationPeriod { get; }

        /// <summary>
        /// \dref_qosp_qdp_spp
        /// </summary>
        public int SamplesPerPeriod { get; }

        internal TopicQueryDispatch(TopicQueryDispatchBuilder data)
        {
            this.Enable = data.Enable;
            this.PublicationPeriod = data.PublicationPeriod;
            this.SamplesPerPeriod = data.SamplesPerPeriod;
        }

        internal TopicQueryDispatch(ref native::DDS_TopicQueryDispatchQosPolicy native)
        {
            // The native flag passes through FromNative to become a bool. ToNative reverses this
            // step when writing back.
            this.Enable = native.enable.FromNative();
            this.PublicationPeriod = native.publication_period.FromNative();
            this.SamplesPerPeriod = native.samples_per_period;
        }

        public static TopicQueryDispatch Default => DataWriterQos.Default.TopicQueryDispatch;

        public TopicQueryDispatch With(Action<TopicQueryDispatchBuilder> build)
        {
            var builder = new TopicQueryDispatchBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>
        /// Writes all three fields into the caller's struct. The period is written in place through
        /// the Duration helper, while the other two fields are assigned directly.
        /// </summary>
        internal void ToNative(ref native::DDS_TopicQueryDispatchQosPolicy native)
        {
            native.enable = Enable.ToNative();
            PublicationPeriod.ToNative(ref native.publication_period);
            native.samples_per_period = SamplesPerPeriod;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            var hashCode = new System.HashCode();
            hashCode.Add(Enable);
            hashCode.Add(PublicationPeriod);
            hashCode.Add(SamplesPerPeriod);
            return hashCode.ToHashCode();
        }

        /// <inheritdoc />
        public override bool Equals(object other) => Equals(other as TopicQueryDispatch);

        /// <inheritdoc />
        public bool Equals(TopicQueryDispatch other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the same three fields that GetHashCode combines, so equal instances always
            // produce equal hash codes.
            return Enable == other.Enable
                && PublicationPeriod.Equals(other.PublicationPeriod)
                && SamplesPerPeriod == other.SamplesPerPeriod;
        }
    }
}
