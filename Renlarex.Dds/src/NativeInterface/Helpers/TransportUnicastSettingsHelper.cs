/*
 * Converts between a native DDS_TransportUnicastSettingsSeq and an immutable list of
 * TransportUnicastSettings in matching order. Field conversion is left to each element's
 * constructor and ToNative.
 */
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using System.Collections.Immutable;

namespace Renlarex.Dds.NativeInterface.Helpers
{
    internal static class TransportUnicastSettingsHelper
    {
        public static ImmutableList<TransportUnicastSettings> FromNative(
            ref DDS_TransportUnicastSettingsSeq settings)
        {
            int length = settings.Length;
            // An empty native sequence yields the shared ImmutableList empty instance, with no
            // builder allocated.
            if (length == 0)
            {
                return ImmutableList<TransportUnicastSettings>.Empty;
            }

            var builder = ImmutableList<TransportUnicastSettings>.Empty.ToBuilder();

            for (int i = 0; i < length; i++)
            {
                var setting = GlobalHelpers.Dereference<DDS_TransportUnicastSettings_t>(settings.GetReference(i));
                builder.Add(new TransportUnicastSettings(ref setting));
            }

            return builder.ToImmutable();
        }

        public static void ToNative(
            ImmutableList<TransportUnicastSettings> settings,
            ref DDS_TransportUnicastSettingsSeq nativeSettings)
        {
            int length = settings.Count;
            nativeSettings.EnsureLength(length);

            int index = 0;
            foreach (var item in settings)
            {
                // The ref aims at the native slot itself, so ToNative writes into the sequence
                // rather than into a copy. The sequence is sized, not initialized, beforehand.
                ref DDS_TransportUnicastSettings_t setting = ref Ref<DDS_TransportUnicastSettings_t>.PtrToRef(nativeSettings.GetReference(index));
                item.ToNative(ref setting);

                index++;
            }
        }
    }
}
