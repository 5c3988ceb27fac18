/*
 * Converts between a native DDS_TagSeq and an immutable name-to-value dictionary. Each tag's name
 * and value strings are read in place and written back through StringHelper.
 */
using Renlarex.Dds.NativeInterface.Generated;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class DataTagsHelper
    {
        public static ImmutableDictionary<string, string> FromNative(
            ref DDS_TagSeq tags)
        {
            int length = tags.Length;
            if (length == 0)
            {
                return ImmutableDictionary<string, string>.Empty;
            }

            var builder = ImmutableDictionary<string, string>.Empty.ToBuilder();

            for (int i = 0; i < length; i++)
            {
                var tag = GlobalHelpers.Dereference<DDS_Tag>(tags.GetReference(i));
                // Duplicate names in the native sequence make Add throw, so one repeated tag name
                // fails the whole conversion.
                builder.Add(StringHelper.FromNative(tag.name), StringHelper.FromNative(tag.value));
            }

            return builder.ToImmutable();
        }

        public static void ToNative(
            ImmutableDictionary<string, string> properties,
            ref DDS_TagSeq nativeTags)
        {
            int length = properties.Count;
            // The caller's sequence is resized but not initialized here. Tags are written in the
            // dictionary's enumeration order, which has no fixed relation to insertion order.
            nativeTags.EnsureLength(length);

            int index = 0;
            foreach (KeyValuePair<string, string> item in properties)
            {
                ref DDS_Tag tag = ref Ref<DDS_Tag>.PtrToRef(nativeTags.GetReference(index));
                StringHelper.ToNative(item.Key, ref tag.name);
                StringHelper.ToNative(item.Value, ref tag.value);

                index++;
            }
        }
    }
}
