/*
 * Provides the type support for SampleInfo. A new plugin instance goes to the base constructor,
 * together with a Lazy wrapper that defers building the type description until it is first
 * requested. The single shared Instance comes from the runtime's type-support factory.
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
using SampleInfo = DDSMonitoring.SampleInfo;
using SampleInfoSupport = DDSMonitoring.SampleInfoSupport;

namespace DDSMonitoring
{
    public class SampleInfoSupport :
        TypeSupport<SampleInfo>
    {
        /// <summary>
        /// A static initializer, so this is evaluated once, when SampleInfoSupport is first
        /// initialized.
        /// </summary>
        public static SampleInfoSupport Instance { get; } =
            ServiceEnvironment.Instance.Internal.TypeSupportFactory
            .CreateTypeSupport<
                SampleInfoSupport,
                SampleInfo>();

        public SampleInfoSupport()
            : base(
                new DDSMonitoring.Implementation.SampleInfoPlugin(),
                new Lazy<DynamicType>(
                    () => 
                    {
                        // In the default thread-safe mode of Lazy<T>, this executes at most once.
                        return DDSMonitoring.Implementation.SampleInfoPlugin
                            .CreateDynamicType(true);
                    }))
        {
        }
    }
}
