using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    // -----------------------------------------------------------------------
    // MultiChannel
    // -----------------------------------------------------------------------

    /// <summary>
    /// Builder for values of type <see cref="MultiChannel"/>.
    /// </summary>
    public sealed class MultiChannelBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MultiChannelBuilder"/> class.
        /// </summary>
        ///
        /// <param name="data">Initial builder property values.</param>
        public MultiChannelBuilder(MultiChannel data)
        {
            // ToBuilder gives a mutable list seeded with the current channels; edits here never
            // change the source value, which stays immutable until Build produces a new one.
            Channels = data.Channels.ToBuilder();
            FilterName = data.FilterName;
        }

        /// <summary>
        /// Leaves every property at its default, so Channels is null until assigned.
        /// </summary>
        internal MultiChannelBuilder() { }

        public ImmutableList<ChannelSettings>.Builder Channels { get; set; }
        public string FilterName { get; set; }

        /// <summary>
        /// Each call constructs a fresh value from the current builder state; the builder can keep
        /// being edited and built again.
        /// </summary>
        public MultiChannel Build()
        {
            return new MultiChannel(this);
        }
    }
}
