// Missing piece of the vendored DDS library: the conversion of native builtin-topic samples to
// their managed data classes, used by the readers of the builtin topics.
namespace Renlarex.Dds.NativeInterface.Core
{
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.Topics;

internal static partial class NativeSampleSupport
{
    private static SubscriptionBuiltinTopicData ToManagedSubscriptionData(IntPtr nativeSample)
    {
        return new SubscriptionBuiltinTopicData(ref Ref<DDS_SubscriptionBuiltinTopicData>.PtrToRef(nativeSample));
    }

    private static PublicationBuiltinTopicData ToManagedPublicationData(IntPtr nativeSample)
    {
        return new PublicationBuiltinTopicData(ref Ref<DDS_PublicationBuiltinTopicData>.PtrToRef(nativeSample));
    }

    private static TopicBuiltinTopicData ToManagedTopicData(IntPtr nativeSample)
    {
        return new TopicBuiltinTopicData(ref Ref<DDS_TopicBuiltinTopicData>.PtrToRef(nativeSample));
    }

    private static ParticipantBuiltinTopicData ToManagedParticipantData(IntPtr nativeSample)
    {
        return new ParticipantBuiltinTopicData(ref Ref<DDS_ParticipantBuiltinTopicData>.PtrToRef(nativeSample));
    }
}
}
