using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Properties for DynamicData instances
    /// </summary>
    public sealed class DynamicDataProperty : IEquatable<DynamicDataProperty>
    {
        /// <summary>
        /// The initial number of bytes allocated by the DynamicData
        /// </summary>
        public int BufferInitialSize
        {
            get;
            set;
        }

        /// <summary>
        /// Only BufferInitialSize comes from this object. Every other native field is overwritten
        /// with fixed values on each call, so whatever the native struct held before is discarded.
        /// </summary>
        internal void ToNative(ref DDS_DynamicDataProperty_t native)
        {
            native.buffer_initial_size = BufferInitialSize;
            /* we don't give users options to customize the below quite yet, so set them to default */
            /* values in the native struct instead of looking at the DynamicDataProperty_t */
            native.buffer_max_size = -1;
            native.buffer_max_size_increment = 1024;
            native.buffer_check_size = DDS_Boolean.True;
            native.string_character_encoding = DDS_DynamicDataStringEncodingKind.DDS_DYNAMIC_DATA_STRING_ENCODING_UTF_8_KIND;
            native.base_one_indexing = DDS_Boolean.False;
        }

        /// <summary>
        /// The hash depends on a settable property, so do not change BufferInitialSize while the
        /// instance is a dictionary key or set entry.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(BufferInitialSize);
        public override bool Equals(object other) => Equals(other as DynamicDataProperty);

        public bool Equals(DynamicDataProperty other)
        {
            if (other == null)
            {
                return false;
            }
            // There is no == overload here, so this is a reference check and does not call Equals
            // again.
            if (this == other)
            {
                return true;
            }
            return BufferInitialSize == other.BufferInitialSize;
        }
    }
}
