/*
 * Provides the type support for ParticipantBuiltinTopicData. It pairs a new plugin instance for
 * that type with a Lazy that builds the type description only on first access. The runtime's
 * type-support factory creates the shared Instance during static initialization, and other code
 * reaches that object through the property.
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
using ParticipantBuiltinTopicData = DDSMonitoring.ParticipantBuiltinTopicData;
using ParticipantBuiltinTopicDataSupport = DDSMonitoring.ParticipantBuiltinTopicDataSupport;

namespace DDSMonitoring
{
    public class ParticipantBuiltinTopicDataSupport :
        TypeSupport<ParticipantBuiltinTopicData>
    {
        /// <summary>
        /// Get-only and set once when the class initializes, so all readers share one object.
        /// </summary>
        public static ParticipantBuiltinTopicDataSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                ParticipantBuiltinTopicDataSupport,
                ParticipantBuiltinTopicData>();

        public ParticipantBuiltinTopicDataSupport()
            : base(
                new DDSMonitoring.Implementation.ParticipantBuiltinTopicDataPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // Deferred by the Lazy<T>. In its default mode this runs once, on the
                        // first read of Value.
                        return DDSMonitoring.Implementation.ParticipantBuiltinTopicDataPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
