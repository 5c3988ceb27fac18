// Missing piece of the vendored DDS library: the DataRepresentation QoS policy, an immutable value
// read from and written to the native DDS_DataRepresentationQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// The data representations (encodings) an entity offers or accepts, and their compression.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataRepresentation : IEquatable<DataRepresentation>
    {
        internal DataRepresentation(DataRepresentationBuilder data)
        {
            Value = data.Value;
            CompressionSettings = data.CompressionSettings;
        }

        internal DataRepresentation(ref DDS_DataRepresentationQosPolicy native)
        {
            Value = NativeSeqWrapper<DDS_DataRepresentationIdSeq, short>.FromNative(ref native.value).ToImmutableList();
            CompressionSettings = new CompressionSettings(ref native.compression_settings);
        }

        public ImmutableList<short> Value { get; }

        public CompressionSettings CompressionSettings { get; }

        /// <summary>Evaluated on each access, taken from Topics.TopicQos.Default.Representation.</summary>
        public static DataRepresentation Default => Topics.TopicQos.Default.Representation;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public DataRepresentation With(Action<DataRepresentationBuilder> build)
        {
            var builder = new DataRepresentationBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DataRepresentationQosPolicy native)
        {
            NativeSeqWrapper<DDS_DataRepresentationIdSeq, short>.ToNative(Value, ref native.value);
            CompressionSettings.ToNative(ref native.compression_settings);
        }

        public override int GetHashCode()
        {
            var hash = default(HashCode);
            foreach (var item in Value)
            {
                hash.Add(item);
            }
            hash.Add(CompressionSettings);
            return hash.ToHashCode();
        }

        public override bool Equals(object other) => Equals(other as DataRepresentation);

        public bool Equals(DataRepresentation other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return System.Linq.Enumerable.SequenceEqual(Value, other.Value)
                && CompressionSettings.Equals(other.CompressionSettings);
        }
    }
}
