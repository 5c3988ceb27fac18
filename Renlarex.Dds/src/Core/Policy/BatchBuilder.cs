using System.Collections.Immutable;
using System.Linq;

using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents an editable instance of a <see cref="Batch"/>.
    /// </summary>
    public sealed class BatchBuilder
    {
        /// <summary>
        /// Constructs an instance of
        /// <see cref="BatchBuilder"/> from the specified
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The <see cref="Batch"/> to use.
        /// </param>
        public BatchBuilder(Batch data)
        {
            // Every member is copied, including the internal one, so a builder made from a batch
            // and built at once yields the same values as that batch.
            this.Enable = data.Enable;
            this.MaxDataBytes = data.MaxDataBytes;
            // MaxMetaDataBytes is internal yet still copied, so a batch rebuilt from an existing
            // one keeps that value even though outside callers cannot set it.
            this.MaxMetaDataBytes = data.MaxMetaDataBytes;
            this.MaxSamples = data.MaxSamples;
            this.MaxFlushDelay = data.MaxFlushDelay;
            this.SourceTimestampResolution =
                data.SourceTimestampResolution;
            this.ThreadSafeWrite = data.ThreadSafeWrite;
        }

        /// <summary>
        /// The parameterless constructor leaves all members at their defaults: false for both
        /// flags, zero for the counts, and the default Duration for the delays.
        /// </summary>
        internal BatchBuilder()
        {
        }

        /// <summary>Gets or sets Enable.</summary>
        public bool Enable
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxDataBytes.</summary>
        public int MaxDataBytes
        {
            get;
            set;
        }

        /// <summary>
        /// Internal, so only code in this assembly can change it, while the other limits are
        /// public.
        /// </summary>
        internal int MaxMetaDataBytes
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxSamples.</summary>
        public int MaxSamples
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxFlushDelay.</summary>
        public Duration MaxFlushDelay
        {
            get;
            set;
        }

        /// <summary>Gets or sets SourceTimestampResolution.</summary>
        public Duration SourceTimestampResolution
        {
            get;
            set;
        }

        /// <summary>Gets or sets ThreadSafeWrite.</summary>
        public bool ThreadSafeWrite
        {
            get;
            set;
        }

        /// <summary>Builds an <see cref="Batch"/> from the data contained in this builder.</summary>
        public Batch Build() => new Batch(this);
    }
}
