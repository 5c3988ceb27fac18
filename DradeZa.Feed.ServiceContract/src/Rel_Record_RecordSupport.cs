/*
 * Type support linking Rel_Record_Record to its plugin, with the dynamic type built lazily and one
 * instance exposed statically.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Record to record relations
    /// </summary>
    public class Rel_Record_RecordSupport : TypeSupport<Rel_Record_Record>
    {
        public Rel_Record_RecordSupport() : base(new Rel_Record_RecordPlugin(), new Lazy<DynamicType>(() => Rel_Record_RecordPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Depends on ServiceEnvironment.Instance being ready when this class is first initialized.
        /// </summary>
        public static Rel_Record_RecordSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Record_RecordSupport, Rel_Record_Record>();
    }
}
