using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Types.Builtin.Implementation;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin
{
    /// <summary>
    /// %TypeSupport for pair of strings representing a key and a value.
    /// </summary>
    /// <remarks>
    /// This type supports the registration of user data types as DDS types, as well as generic
    /// serialization and deserialization.
    /// </remarks>
    public class KeyedStringTopicTypeSupport : TypeSupport<KeyedStringTopicType>
    {
        /// <summary>
        /// Instance of the %TypeSupport.
        /// </summary>
        public static KeyedStringTopicTypeSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
                .CreateTypeSupport<KeyedStringTopicTypeSupport, KeyedStringTopicType>();

        /// <summary>
        /// Creates an instance of the type.
        /// </summary>
        public KeyedStringTopicTypeSupport()
            : base(
                new KeyedStringTopicTypePlugin(),
                new Lazy<DynamicType>(() =>
                    KeyedStringTopicTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}
