/*
 * Converts one statistic value and its optional ranks between BaseStatItem and
 * BaseStatItemUnmanaged, and describes it as an appendable dynamic struct. Value is the only
 * required string; Average and CumValue are optional strings. The three ranks are optional
 * BaseRank structs, and Details is an unbounded BaseExtension sequence. Every string uses a bound
 * of 10 in Initialize, ToNative and CreateDynamicType alike. keysOnly is never consulted, and no
 * member has its fifth StructMember argument set.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseStatItemUnmanaged : INativeTopicType <BaseStatItem>
    {
        NativeString Value;
        NativeManagedOptional ValueRank;
        NativeString Average;
        NativeManagedOptional AverageRank;
        NativeString CumValue;
        NativeManagedOptional CumRank;
        NativeSeq Details;
    
        /// <summary>
        /// Optional members, including the optional strings Average and CumValue, are released in
        /// both modes; only the required Value waits for a full destroy.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            ValueRank.Destroy<BaseRank, BaseRankUnmanaged >(optionalsOnly);
            Average.Destroy();
            AverageRank.Destroy<BaseRank, BaseRankUnmanaged >(optionalsOnly);
            CumValue.Destroy();
            CumRank.Destroy<BaseRank, BaseRankUnmanaged >(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged >(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            Value.Destroy();

        }
        
        public void FromNative(BaseStatItem sample, bool keysOnly = false)
        {

            sample.Value = Value.FromNative();
            ValueRank.FromNative< BaseRank, BaseRankUnmanaged >(out BaseRank valueRank);
            sample.ValueRank = valueRank;
            // Average and CumValue use the Optional variants of the string calls because
            // CreateDynamicType declares them optional, while Value uses the plain calls.
            sample.Average = Average.FromNativeOptional();
            AverageRank.FromNative< BaseRank, BaseRankUnmanaged >(out BaseRank averageRank);
            sample.AverageRank = averageRank;
            sample.CumValue = CumValue.FromNativeOptional();
            CumRank.FromNative< BaseRank, BaseRankUnmanaged >(out BaseRank cumRank);
            sample.CumRank = cumRank;
            Details.FromNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            // Only Value and Details are prepared here; the optional strings and ranks are left
            // for ToNative to set.
            Value.Initialize(10, allocateMemory);
            Details.Initialize< BaseExtension, BaseExtensionUnmanaged >(0, Int32.MaxValue, allocateMemory);

        }
        
        public void ToNative(BaseStatItem sample, bool keysOnly = false)
        {
            // Value is the only member that ToNative rejects when null; a null Average or CumValue
            // is passed to ToNativeOptional without this check.
            if (sample.Value == null)
            {
                throw new ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }

            Value.ToNative(sample.Value, 10);
            // The ranks are written in declaration order, interleaved with the strings, following
            // member ids 1 to 5.
            ValueRank.ToNative< BaseRank, BaseRankUnmanaged >(sample.ValueRank);
            Average.ToNativeOptional(sample.Average, 10);
            AverageRank.ToNative< BaseRank, BaseRankUnmanaged >(sample.AverageRank);
            CumValue.ToNativeOptional(sample.CumValue, 10);
            CumRank.ToNative< BaseRank, BaseRankUnmanaged >(sample.CumRank);
            Details.ToNative< BaseExtension, BaseExtensionUnmanaged >(sample.Details, false);

        }
    }

    internal class BaseStatItemPlugin : InterpretedTypePlugin<BaseStatItem, BaseStatItemUnmanaged>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal BaseStatItemPlugin() : base("global::DradeZa.Feed.ServiceContract.BaseStatItem", false, CreateDynamicType(false))
        {
        }
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember[] members = new StructMember[]
            {
                new StructMember("Value", typeFactory.CreateString(10), 0, false, false, false),
                new StructMember("ValueRank", BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, true),
                new StructMember("Average", typeFactory.CreateString(10), 2, false, false, true),
                new StructMember("AverageRank", BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic), 3, false, false, true),
                new StructMember("CumValue", typeFactory.CreateString(10), 4, false, false, true),
                new StructMember("CumRank", BaseRankSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, true),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 6, false, false, false)
            };

            DynamicType type = supportFactory.CreateTypeWithAccessInfo<BaseStatItemUnmanaged>(
                typeFactory.BuildStruct()
                         .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                         .WithName("DradeZa::Feed::ServiceContract::BaseStatItem")
                         .AddMembers(members));
            return type;
        }
    }
}
