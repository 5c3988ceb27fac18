/*
 * Converts between a native DDS_PropertySeq and an immutable dictionary keyed by property name.
 * Each Property.Entry holds the value string and the propagate flag.
 */
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class PropertyHelper
    {
        public static ImmutableDictionary<string, Property.Entry> FromNative(
            ref DDS_PropertySeq properties)
        {
            int length = properties.Length;
            if (length == 0)
            {
                return ImmutableDictionary<string, Property.Entry>.Empty;
            }

            var builder = ImmutableDictionary<string, Property.Entry>.Empty.ToBuilder();

            for (int i = 0; i < length; i++)
            {
                var property = GlobalHelpers.Dereference<DDS_Property_t>(properties.GetReference(i));
                // Duplicate names in the native sequence make Add throw. For example, two entries
                // with the same name raise an ArgumentException.
                builder.Add(
                    StringHelper.FromNative(property.name),
                    new Property.Entry(
                        StringHelper.FromNative(property.value),
                        GlobalHelpers.FromNative(property.propagate)));
            }

            return builder.ToImmutable();
        }

        public static void ToNative(
            ImmutableDictionary<string, Property.Entry> properties,
            ref DDS_PropertySeq nativeProperties)
        {
            int length = properties.Count;
            // The caller's sequence is resized, not initialized, here. Entries go in the
            // dictionary's enumeration order, which need not match insertion order.
            nativeProperties.EnsureLength(length);

            int index = 0;
            foreach (KeyValuePair<string,Property.Entry> item in properties)
            {
                // A ref into the native slot lets name, value and propagate be written in place
                // instead of into a copy.
                ref DDS_Property_t property = ref Ref<DDS_Property_t>.PtrToRef(nativeProperties.GetReference(index));
                StringHelper.ToNative(item.Key, ref property.name);
                StringHelper.ToNative(item.Value.Value, ref property.value);
                property.propagate = GlobalHelpers.ToNative(item.Value.Propagate);

                index++;
            }
        }
    }
}
