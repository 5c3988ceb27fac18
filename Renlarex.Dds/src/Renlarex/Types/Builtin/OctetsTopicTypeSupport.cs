using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.Serialization;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;

namespace Renlarex.Types.Builtin
{
    /// <summary>
    /// %TypeSupport for the builtin topic type OctetsTopicType.
    /// </summary>
    /// <remarks>
    /// This type supports the registration of user data types as DDS types, as well as generic
    /// serialization and deserialization.
    /// </remarks>
    public class OctetsTopicTypeSupport : TypeSupport<OctetsTopicType>
    {
        /// <summary>
        /// Instance of the %TypeSupport.
        /// </summary>
        public static OctetsTopicTypeSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
                .CreateTypeSupport<OctetsTopicTypeSupport, OctetsTopicType>();

        /// <summary>
        /// Creates an instance of the type.
        /// </summary>
        public OctetsTopicTypeSupport()
            : base(
                new OctetsTopicTypePlugin(),
                new Lazy<DynamicType>(() =>
                    OctetsTopicTypePlugin.CreateDynamicType(true)))
        {
        }
    }
}
