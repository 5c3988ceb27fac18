/*
 * Moves BaseXOfY samples between managed objects and the BaseXOfYUnmanaged layout, and builds
 * their DDS type, which has no key members. The struct holds two ints, a nested BaseDateTime
 * converted in place, an optional string Last bounded to 80 characters, two optional nested
 * structs and a status enum. Because nothing is keyed, ToNative and FromNative convert every
 * member on every call. Initialize sets only the ints, the timestamp and the status.
 */
using System;
using System.Runtime.InteropServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct BaseXOfYUnmanaged : INativeTopicType<BaseXOfY>
    {
        private int X;
        private int Y;
        /// <summary>
        /// TimeStamp is held inline and converted by BaseDateTimeUnmanaged itself, whereas
        /// MatchStatus and Intermediate sit in optional slots.
        /// </summary>
        private BaseDateTimeUnmanaged TimeStamp;
        private NativeString Last;
        private NativeManagedOptional MatchStatus;
        private NativeManagedOptional Intermediate;
        private BaseXOfYStatusKind Status;

        /// <summary>
        /// The nested timestamp and both optional slots receive optionalsOnly, while the buffer for
        /// Last is released on every call.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            TimeStamp.Destroy(optionalsOnly);
            Last.Destroy();
            MatchStatus.Destroy<BaseMatchStatus, BaseMatchStatusUnmanaged>(optionalsOnly);
            Intermediate.Destroy<BaseIntermediate, BaseIntermediateUnmanaged>(optionalsOnly);

        }

        public void FromNative(BaseXOfY sample, bool keysOnly = false)
        {
            sample.X = X;
            sample.Y = Y;
            // The timestamp is written into the sample's existing TimeStamp object, and passing
            // false means all of its members are read.
            TimeStamp.FromNative(sample.TimeStamp, false);
            // Last is read with FromNativeOptional, the counterpart of the ToNativeOptional call
            // below.
            sample.Last = Last.FromNativeOptional();
            BaseMatchStatus tempMatchStatus;
            MatchStatus.FromNative<BaseMatchStatus, BaseMatchStatusUnmanaged>(out tempMatchStatus);
            sample.MatchStatus = tempMatchStatus;
            BaseIntermediate tempIntermediate;
            Intermediate.FromNative<BaseIntermediate, BaseIntermediateUnmanaged>(out tempIntermediate);
            sample.Intermediate = tempIntermediate;
            sample.Status = Status;

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            X = 0;
            Y = 0;
            TimeStamp.Initialize(allocatePointers, allocateMemory);
            // Status starts at UNDEFINED, so a struct that ToNative never filled reads back as
            // UNDEFINED through FromNative.
            Status = BaseXOfYStatusKind.UNDEFINED;
        }

        public void ToNative(BaseXOfY sample, bool keysOnly = false)
        {
            X = sample.X;
            Y = sample.Y;
            // TimeStamp is always converted in full, because false is passed.
            TimeStamp.ToNative(sample.TimeStamp, false);
            // Last goes through ToNativeOptional with the 80-character bound from
            // CreateString(80); since it is optional, it gets no ArgumentNullException check.
            Last.ToNativeOptional(sample.Last, 80);
            MatchStatus.ToNative<BaseMatchStatus, BaseMatchStatusUnmanaged>(sample.MatchStatus);
            Intermediate.ToNative<BaseIntermediate, BaseIntermediateUnmanaged>(sample.Intermediate);
            Status = sample.Status;

        }

    }

    internal class BaseXOfYPlugin : InterpretedTypePlugin<BaseXOfY, BaseXOfYUnmanaged>
    {
        

        /// <summary>
        /// Passes false because the type declares no key member.
        /// </summary>
        internal BaseXOfYPlugin() : base(
            "global::DradeZa.Feed.ServiceContract.BaseXOfY",
            false,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Last, MatchStatus and Intermediate are flagged isExternal; these are the three
            // members the unmanaged struct handles through optional helpers. The other four are
            // plain or nested members.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "X",
                    type: typeFactory.GetPrimitiveType<Int32>(),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Y",
                    type: typeFactory.GetPrimitiveType<Int32>(),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeStamp",
                    type: BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Last",
                    type: typeFactory.CreateString(80),
                    id: 3,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
                new StructMember(
                    name: "MatchStatus",
                    type: BaseMatchStatusSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 4,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
                new StructMember(
                    name: "Intermediate",
                    type: BaseIntermediateSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 5,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
                new StructMember(
                    name: "Status",
                    type: BaseXOfYStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 6,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
            };
            
            // The finished struct is Appendable and named with :: separators.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BaseXOfYUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseXOfY")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
