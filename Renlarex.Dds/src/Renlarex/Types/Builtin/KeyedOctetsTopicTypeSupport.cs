// Missing piece of the vendored DDS library: the type support of the builtin keyed octets type,
// written like KeyedStringTopicTypeSupport.
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin.Implementation;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin
{
    public class KeyedOctetsTopicTypeSupport : TypeSupport<KeyedOctetsTopicType>
    {
        public static KeyedOctetsTopicTypeSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
                .CreateTypeSupport<KeyedOctetsTopicTypeSupport, KeyedOctetsTopicType>();

        public KeyedOctetsTopicTypeSupport()
            : base(
                new KeyedOctetsTopicTypePlugin(),
                new Lazy<DynamicType>(() =>
                    KeyedOctetsTopicTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}
