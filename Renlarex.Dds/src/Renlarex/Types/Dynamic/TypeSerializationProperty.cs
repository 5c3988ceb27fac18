using System;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Properties that control how dynamic data samples are serialized and deserialized.
    /// </summary>
    public sealed class TypeSerializationProperty : IEquatable<TypeSerializationProperty>
    {
        /// <summary>
        /// Deallocate extra memory in buffers used for serialization or deserialization.
        /// </summary>
        public bool TrimToSize { get; set; }

        /// <summary> converts to native struct </summary>
        /// <param name="native"> the native struct </param>
        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_DynamicDataTypeSerializationProperty_t native)
        {
            // Only TrimToSize is configurable here. The other native fields are overwritten with
            // fixed values, so anything the caller's struct held before is discarded.
            native.use_42e_compatible_alignment = Dds.NativeInterface.Helpers.DDS_Boolean.False;
            native.max_size_serialized = uint.MaxValue;
            native.min_size_serialized = uint.MaxValue;
            native.skip_deserialization = Dds.NativeInterface.Helpers.DDS_Boolean.False;
            native.trim_to_size =
                Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(this.TrimToSize);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal instances get equal
            // hashes.
            return this.TrimToSize.GetHashCode();
        }

        /// <inheritdoc/>
        public override bool Equals(object other)
        {
            return this.Equals(other as TypeSerializationProperty);
        }

        /// <inheritdoc/>
        public bool Equals(TypeSerializationProperty other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            return this.TrimToSize == other.TrimToSize;
        }
    }
}
