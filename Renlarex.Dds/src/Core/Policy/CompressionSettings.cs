/*
 * Holds an immutable set of three compression values (the compression ids, a writer compression
 * level and a writer compression threshold) and converts them to and from
 * DDS_CompressionSettings_t. Public constants give named level and threshold values, and Default
 * is read from the default DataRepresentation policy. With yields changed instances through a
 * builder, and equality and hashing cover all three values.
 */
using Renlarex.Dds.NativeInterface.Helpers;

   namespace Renlarex.Dds.Core.Policy
{

    /****************************************************************
     * CompressionSettings Policy
     ****************************************************************/

    public sealed class CompressionSettings : System.IEquatable<global::Renlarex.Dds.Core.Policy.CompressionSettings>
    {
        /// <summary>
        /// BestCompressionLevel and DefaultCompressionLevel hold the same number, so a level set
        /// from either one is indistinguishable from the other.
        /// </summary>
        public const uint BestCompressionLevel = 10;
        public const uint BestSpeedCompressionLevel = 1;
        public const uint DefaultCompressionLevel = 10;
        public const uint DefaultCompressionThreshold = 0;

        public global::Renlarex.Dds.Core.Policy.CompressionId CompressionIds
        {
            get;
        }
        public uint WriterCompressionLevel
        {
            get;
        }
        public int WriterCompressionThreshold
        {
            get;
        }

        public static global::Renlarex.Dds.Core.Policy.CompressionSettings Default
        {
            get
            {
                // Read on every access from DataRepresentation.Default, so it follows that
                // policy's default rather than holding a value of its own.
                return global::Renlarex.Dds.Core.Policy.DataRepresentation.Default.CompressionSettings;
            }
        }

        internal CompressionSettings(global::Renlarex.Dds.Core.Policy.CompressionSettingsBuilder data)
        {
            CompressionIds = data.CompressionIds;
            WriterCompressionLevel = data.WriterCompressionLevel;
            WriterCompressionThreshold = data.WriterCompressionThreshold;
        }

        internal CompressionSettings(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_CompressionSettings_t native)
        {
            // The native uint is cast to the enum, and C# does not check such casts. Any bit
            // pattern, including one that matches no named member, is kept, and ToNative casts it
            // back with (uint).
            CompressionIds = (Renlarex.Dds.Core.Policy.CompressionId)native.compression_ids;
            WriterCompressionLevel = native.writer_compression_level;
            WriterCompressionThreshold = native.writer_compression_threshold;
        }

        /// <summary>
        /// Edits run on a builder made from this instance, and Build returns the new instance. This
        /// one keeps its values because its properties are get-only.
        /// </summary>
        public global::Renlarex.Dds.Core.Policy.CompressionSettings With(System.Action<Renlarex.Dds.Core.Policy.CompressionSettingsBuilder> build)
        {
            Renlarex.Dds.Core.Policy.CompressionSettingsBuilder builder = new Renlarex.Dds.Core.Policy.CompressionSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(ref global::Renlarex.Dds.NativeInterface.Generated.DDS_CompressionSettings_t native)
        {
            native.compression_ids = (uint)this.CompressionIds;
            native.writer_compression_level = this.WriterCompressionLevel;
            native.writer_compression_threshold = this.WriterCompressionThreshold;
        }

        public override int GetHashCode()
        {
            System.HashCode hash = new System.HashCode();
            // The enum, the uint level and the int threshold are all added, matching what Equals
            // compares.
            hash.Add(this.CompressionIds);
            hash.Add(this.WriterCompressionLevel);
            hash.Add(this.WriterCompressionThreshold);
            return hash.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return this.Equals(other as Renlarex.Dds.Core.Policy.CompressionSettings);
        }

        public bool Equals(Renlarex.Dds.Core.Policy.CompressionSettings other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // The enum is compared with ==, so two instances are equal only when they hold the
            // same underlying bit pattern, as well as the same level and threshold.
            return this.CompressionIds == other.CompressionIds && 
                this.WriterCompressionLevel == other.WriterCompressionLevel && 
                this.WriterCompressionThreshold == other.WriterCompressionThreshold;
        }

    } // class CompressionSettings

} // namespace Renlarex.Dds.Core.Policy
