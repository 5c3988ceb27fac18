using System.Linq;

using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents an editable instance of <see cref="CompressionSettings"/>.
    /// </summary>
    public sealed class CompressionSettingsBuilder
    {
        /// <summary>
        /// Constructs an instance of
        /// <see cref="CompressionSettingsBuilder"/> from the specified
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The <see cref="CompressionSettings"/> to use.
        /// </param>
        public CompressionSettingsBuilder(CompressionSettings data)
        {
            // CompressionIds is copied as a single value, so all the selected algorithms are
            // carried over together.
            this.CompressionIds = data.CompressionIds;
            // The level and threshold are copied without checks, so values outside any allowed
            // range pass through unchanged.
            this.WriterCompressionLevel = data.WriterCompressionLevel;
            this.WriterCompressionThreshold = data.WriterCompressionThreshold;
        }

        /// <summary>
        /// The parameterless constructor leaves the ids at the default CompressionId value, and the
        /// level and threshold at zero, until they are set.
        /// </summary>
        internal CompressionSettingsBuilder()
        { }

        /// <summary>
        /// Sets the compression algorithms used for this algorithm.
        /// </summary>
        public CompressionId CompressionIds
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the compression level.
        /// </summary>
        public uint WriterCompressionLevel
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Sets the minimum serialized size (number of bytes) before the writer enables
        /// compression on an individual sample.</para>
        /// 
        /// <inheritdoc cref="CompressionSettings.WriterCompressionThreshold" select="4-9"/>
        /// </summary>
        public int WriterCompressionThreshold
        {
            // This member is a signed int, unlike the unsigned level, so a negative value can be
            // stored here.
            get;
            set;
        }

        /// <summary>
        /// Builds an <see cref="CompressionSettings"/> using the data contained in this builder.
        /// </summary>
        public CompressionSettings Build() => new CompressionSettings(this);
    }
}
