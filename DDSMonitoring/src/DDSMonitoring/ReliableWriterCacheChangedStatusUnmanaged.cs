/*
 * Defines two value structs and their plugins for reliable-writer cache status.
 * ReliableWriterCacheEventCountUnmanaged holds a pair of int counters;
 * ReliableWriterCacheChangedStatusUnmanaged nests four of them followed by three scalar counters,
 * and each of its methods first delegates to the four nested structs, then handles the scalars.
 * Each plugin gives its base a name and the description from its own CreateDynamicType. The outer
 * description obtains the inner one through ReliableWriterCacheEventCountSupport rather than
 * through the plugin defined here.
 */
using Renlarex.Generic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.Core;
using Renlarex.Dds.Features;
using Renlarex.Dds.Sub;
using Renlarex.Dds.Pub;
using Renlarex.Dds.Topic;
using Renlarex.Dds.Access;
using Renlarex.Dds.Cmd;

namespace DDSMonitoring
{
    namespace Implementation
    {
        /// <summary>
        /// Smallest of the status structs: two int fields and no nested members, so every method is
        /// a direct copy or reset.
        /// </summary>
        public struct ReliableWriterCacheEventCountUnmanaged : INativeTopicType<ReliableWriterCacheEventCount>
        {
            private int total_count;
            private int total_count_change;

            /// <summary>
            /// Neither int field has anything to release, so the body is empty; the outer struct
            /// still calls it for each of its four nested counts, where it has no effect.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            { 
            }
            
            /// <summary>
            /// Example: a struct holding total_count 7 and total_count_change 2 sets those two
            /// values on sample and touches nothing else of it.
            /// </summary>
            public void FromNative(ReliableWriterCacheEventCount sample, bool keysOnly = false)
            {
                sample.total_count = total_count;
                sample.total_count_change = total_count_change;
            }

            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                total_count = 0;
                total_count_change = 0;
            }

            /// <summary>
            /// Reads both ints from sample, overwriting whatever the struct held.
            /// </summary>
            public void ToNative(ReliableWriterCacheEventCount sample, bool keysOnly = false)
            {
                total_count = sample.total_count;
                total_count_change = sample.total_count_change;
            }
        }

        /// <summary>
        /// Plugin for the count type, built like the others: a fixed name string, false, and the
        /// description from CreateDynamicType(false).
        /// </summary>
        internal class ReliableWriterCacheEventCountPlugin : InterpretedTypePlugin<ReliableWriterCacheEventCount, ReliableWriterCacheEventCountUnmanaged>
        {
            internal ReliableWriterCacheEventCountPlugin() : base(
                "global::DDSMonitoring.ReliableWriterCacheEventCount",
                false,
                CreateDynamicType(false))
            {
            }
            
            /// <summary>
            /// Describes two int members at indices 0 and 1, matching total_count and
            /// total_count_change in order and name.
            /// </summary>
            public static DynamicType CreateDynamicType(bool isPublic = true)
            {
                var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                var members = new StructMember[] {
                    new StructMember(
                        "total_count",
                        typeFactory.GetPrimitiveType<int>(),
                        0,
                        false),
                    new StructMember(
                        "total_count_change",
                        typeFactory.GetPrimitiveType<int>(),
                        1,
                        false),
                };
                
                // Final extensibility, unlike the Extensible outer struct; under the OMG XTypes
                // rules a final type's member list is fixed, so this two-member layout stays
                // exactly as listed.
                return typeSupportFactory.CreateTypeWithAccessInfo<ReliableWriterCacheEventCountUnmanaged>(
                        typeFactory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Final)
                            .WithName("DDSMonitoring::ReliableWriterCacheEventCount")
                            .AddMembers(members));                    
            }
        }
    }
}
namespace DDSMonitoring
{
    namespace Implementation
    {
        /// <summary>
        /// Four nested event counts come first, then two int counters and one long; every method
        /// below keeps that order.
        /// </summary>
        public struct ReliableWriterCacheChangedStatusUnmanaged : INativeTopicType<ReliableWriterCacheChangedStatus>
        {
            private ReliableWriterCacheEventCountUnmanaged empty_reliable_writer_cache;
            private ReliableWriterCacheEventCountUnmanaged full_reliable_writer_cache;
            private ReliableWriterCacheEventCountUnmanaged low_watermark_reliable_writer_cache;
            private ReliableWriterCacheEventCountUnmanaged high_watermark_reliable_writer_cache;
            private int unacknowledged_sample_count;
            private int unacknowledged_sample_count_peak;
            /// <summary>
            /// The only long in this struct; its member at index 6 uses
            /// GetPrimitiveType&lt;long&gt;() while indices 4 and 5 use int.
            /// </summary>
            private long replaced_unacknowledged_sample_count;

            public void Destroy(bool optionalsOnly)
            {
                // optionalsOnly true returns at once; otherwise each nested count gets
                // Destroy(false), which does nothing since that method's body is empty. The three
                // scalar fields are never touched.
                if (optionalsOnly)
                { 
                    return;
                }
                empty_reliable_writer_cache.Destroy(optionalsOnly);
                full_reliable_writer_cache.Destroy(optionalsOnly);
                low_watermark_reliable_writer_cache.Destroy(optionalsOnly);
                high_watermark_reliable_writer_cache.Destroy(optionalsOnly);
            }
            
            /// <summary>
            /// Each nested count fills the matching member of sample, then the three scalars are
            /// assigned; no new nested value is assigned to sample.
            /// </summary>
            public void FromNative(ReliableWriterCacheChangedStatus sample, bool keysOnly = false)
            {
                empty_reliable_writer_cache.FromNative(sample.empty_reliable_writer_cache, false);
                full_reliable_writer_cache.FromNative(sample.full_reliable_writer_cache, false);
                low_watermark_reliable_writer_cache.FromNative(sample.low_watermark_reliable_writer_cache, false);
                high_watermark_reliable_writer_cache.FromNative(sample.high_watermark_reliable_writer_cache, false);
                sample.unacknowledged_sample_count = unacknowledged_sample_count;
                sample.unacknowledged_sample_count_peak = unacknowledged_sample_count_peak;
                sample.replaced_unacknowledged_sample_count = replaced_unacknowledged_sample_count;
            }

            /// <summary>
            /// Each nested count's Initialize sets its two ints to 0 whatever the flags, so after
            /// this call all ten ints and the long hold 0.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                empty_reliable_writer_cache.Initialize(allocatePointers, allocateMemory);
                full_reliable_writer_cache.Initialize(allocatePointers, allocateMemory);
                low_watermark_reliable_writer_cache.Initialize(allocatePointers, allocateMemory);
                high_watermark_reliable_writer_cache.Initialize(allocatePointers, allocateMemory);
                unacknowledged_sample_count = 0;
                unacknowledged_sample_count_peak = 0;
                replaced_unacknowledged_sample_count = 0;
            }

            /// <summary>
            /// Mirror of FromNative: nested counts read from sample's members, then the scalars
            /// overwrite the struct's fields, with replaced_unacknowledged_sample_count copied at
            /// its full 64-bit width.
            /// </summary>
            public void ToNative(ReliableWriterCacheChangedStatus sample, bool keysOnly = false)
            {
                empty_reliable_writer_cache.ToNative(sample.empty_reliable_writer_cache, false);
                full_reliable_writer_cache.ToNative(sample.full_reliable_writer_cache, false);
                low_watermark_reliable_writer_cache.ToNative(sample.low_watermark_reliable_writer_cache, false);
                high_watermark_reliable_writer_cache.ToNative(sample.high_watermark_reliable_writer_cache, false);
                unacknowledged_sample_count = sample.unacknowledged_sample_count;
                unacknowledged_sample_count_peak = sample.unacknowledged_sample_count_peak;
                replaced_unacknowledged_sample_count = sample.replaced_unacknowledged_sample_count;
            }
        }

        /// <summary>
        /// Plugin for the outer status type, wired like ReliableWriterCacheEventCountPlugin but
        /// with its own name and description.
        /// </summary>
        internal class ReliableWriterCacheChangedStatusPlugin : InterpretedTypePlugin<ReliableWriterCacheChangedStatus, ReliableWriterCacheChangedStatusUnmanaged>
        {
            internal ReliableWriterCacheChangedStatusPlugin() : base(
                "global::DDSMonitoring.ReliableWriterCacheChangedStatus",
                false,
                CreateDynamicType(false))
            {
            }
            
            public static DynamicType CreateDynamicType(bool isPublic = true)
            {
                var typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
                var typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
                // The four nested members each take the description returned by
                // ReliableWriterCacheEventCountSupport for the same isPublic flag, at indices 0 to
                // 3; the scalars follow at 4 to 6 in field order.
                var members = new StructMember[] {
                    new StructMember(
                        "empty_reliable_writer_cache",
                        ReliableWriterCacheEventCountSupport.Instance.GetDynamicTypeInternal(isPublic),
                        0,
                        false),
                    new StructMember(
                        "full_reliable_writer_cache",
                        ReliableWriterCacheEventCountSupport.Instance.GetDynamicTypeInternal(isPublic),
                        1,
                        false),
                    new StructMember(
                        "low_watermark_reliable_writer_cache",
                        ReliableWriterCacheEventCountSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2,
                        false),
                    new StructMember(
                        "high_watermark_reliable_writer_cache",
                        ReliableWriterCacheEventCountSupport.Instance.GetDynamicTypeInternal(isPublic),
                        3,
                        false),
                    new StructMember(
                        "unacknowledged_sample_count",
                        typeFactory.GetPrimitiveType<int>(),
                        4,
                        false),
                    new StructMember(
                        "unacknowledged_sample_count_peak",
                        typeFactory.GetPrimitiveType<int>(),
                        5,
                        false),
                    new StructMember(
                        "replaced_unacknowledged_sample_count",
                        typeFactory.GetPrimitiveType<long>(),
                        6,
                        false),
                };
                
                // Named DDSMonitoring::ReliableWriterCacheChangedStatus with Extensible kind and
                // tied to ReliableWriterCacheChangedStatusUnmanaged through the type argument.
                return typeSupportFactory.CreateTypeWithAccessInfo<ReliableWriterCacheChangedStatusUnmanaged>(
                        typeFactory.BuildStruct()
                            .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                            .WithName("DDSMonitoring::ReliableWriterCacheChangedStatus")
                            .AddMembers(members));                    
            }
        }
    }
}
