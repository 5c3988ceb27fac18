// Missing piece of the vendored DDS library: the mutable builder of the DataRepresentation QoS policy.
using System.Collections.Immutable;
using Omg.Dds.Core;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>Mutable copy of a DataRepresentation; Build produces a new immutable policy.</summary>
    public sealed class DataRepresentationBuilder
    {
        public DataRepresentationBuilder(DataRepresentation data)
        {
            Value = data.Value;
            CompressionSettings = data.CompressionSettings;
        }

        internal DataRepresentationBuilder()
        {
        }

        public ImmutableList<short> Value { get; set; }

        public CompressionSettings CompressionSettings { get; set; }

        public DataRepresentation Build() => new DataRepresentation(this);
    }
}
