/*
 * Converts between a native DDS_TransportMulticastMappingSeq and an immutable list of
 * MulticastMapping, keeping element order in both directions. Each element's own constructor and
 * ToNative do the field conversion.
 */
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using System.Collections.Immutable;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class MulticastMappingHelper
    {
        public static ImmutableList<MulticastMapping> FromNative(
            ref DDS_TransportMulticastMappingSeq settings)
        {
            int length = settings.Length;
            if (length == 0)
            {
                return ImmutableList<MulticastMapping>.Empty;
            }

            var builder = ImmutableList<MulticastMapping>.Empty.ToBuilder();

            for (int i = 0; i < length; i++)
            {
                // A copy of the native element is taken and passed by ref to the MulticastMapping
                // constructor.
                var setting = GlobalHelpers.Dereference<DDS_TransportMulticastMapping_t>(settings.GetReference(i));
                builder.Add(new MulticastMapping(ref setting));
            }

            return builder.ToImmutable();
        }

        public static void ToNative(
            ImmutableList<MulticastMapping> settings,
            ref DDS_TransportMulticastMappingSeq nativeSettings)
        {
            int length = settings.Count;
            nativeSettings.EnsureLength(length);

            int index = 0;
            foreach (var item in settings)
            {
                // Gets a ref straight into the native slot, so item.ToNative writes into the
                // sequence itself rather than into a copy. The sequence is sized first but not
                // initialized here.
                ref DDS_TransportMulticastMapping_t setting = ref Ref<DDS_TransportMulticastMapping_t>.PtrToRef(nativeSettings.GetReference(index));
                item.ToNative(ref setting);

                index++;
            }
        }
    }
}
