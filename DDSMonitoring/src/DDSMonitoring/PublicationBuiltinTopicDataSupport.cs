/*
 * Registers PublicationBuiltinTopicData with the runtime. The constructor gives the base class a
 * fresh plugin and a deferred builder for the type description. The Duration_t alias and the
 * DDSMonitoring import make the names this file uses resolve to this program's types, and not to
 * types from the imported runtime namespaces.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Topics;
using Renlarex.Dds.Publications;
using Renlarex.Dds.Subscriptions;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Utilities.Native;
using Omg.Types;
using Duration_t = DDSMonitoring.Duration_t;
using DDSMonitoring;
using PublicationBuiltinTopicData = DDSMonitoring.PublicationBuiltinTopicData;
using PublicationBuiltinTopicDataSupport = DDSMonitoring.PublicationBuiltinTopicDataSupport;

namespace DDSMonitoring
{
    public class PublicationBuiltinTopicDataSupport :
        TypeSupport<PublicationBuiltinTopicData>
    {
        /// <summary>
        /// Created once by the runtime's type-support factory when the class initializes. The
        /// get-only property returns that object from then on.
        /// </summary>
        public static PublicationBuiltinTopicDataSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                PublicationBuiltinTopicDataSupport,
                PublicationBuiltinTopicData>();

        public PublicationBuiltinTopicDataSupport()
            : base(
                new DDSMonitoring.Implementation.PublicationBuiltinTopicDataPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Runs only when the Lazy value is first read, and true is passed as the
                        // argument.
                        return DDSMonitoring.Implementation.PublicationBuiltinTopicDataPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
