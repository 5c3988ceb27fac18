/*
 * Provides DDS type support for Rel_Result_Result through its plugin, a deferred dynamic type and
 * a shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Result to result relations
    /// </summary>
    public class Rel_Result_ResultSupport : TypeSupport<Rel_Result_Result>
    {
        /// <summary>
        /// The plugin is created at once, while the dynamic type waits for its first use.
        /// </summary>
        public Rel_Result_ResultSupport() : base(new Rel_Result_ResultPlugin(), new Lazy<DynamicType>(() => Rel_Result_ResultPlugin.CreateDynamicType()))
        {
        }

        public static Rel_Result_ResultSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Result_ResultSupport, Rel_Result_Result>();
    }
}
