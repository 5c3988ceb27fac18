/*
 * Registers Rel_Record_RecordCategory with the DDS type system through its plugin and holds one
 * support object for shared use.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Record to record category relations
    /// </summary>
    public class Rel_Record_RecordCategorySupport : TypeSupport<Rel_Record_RecordCategory>
    {
        /// <summary>
        /// In its default mode, Lazy lets only one thread run the delegate and caches the built
        /// type for later reads.
        /// </summary>
        public Rel_Record_RecordCategorySupport() : base(new Rel_Record_RecordCategoryPlugin(), new Lazy<DynamicType>(() => Rel_Record_RecordCategoryPlugin.CreateDynamicType()))
        {
        }

        public static Rel_Record_RecordCategorySupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Record_RecordCategorySupport, Rel_Record_RecordCategory>();
    }
}
