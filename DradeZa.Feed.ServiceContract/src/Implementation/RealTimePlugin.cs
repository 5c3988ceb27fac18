/*
 * Carries RealTime samples, made of a nested source and time plus an optional time code, between
 * their managed form and RealTimeUnmanaged, and builds their three-member DDS type. The type has
 * no keys, so ToNative and FromNative convert all three members on every call and pass false to
 * the nested conversions. Initialize sets up only Source and StfTime, and the optional TimeCode is
 * written and read through its NativeManagedOptional slot.
 */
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
    public struct RealTimeUnmanaged : INativeTopicType<RealTime>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private NativeManagedOptional TimeCode;

        /// <summary>
        /// All three members receive optionalsOnly and decide for themselves what to release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(optionalsOnly);

        }

        public void FromNative(RealTime sample, bool keysOnly = false)
        {
            // Source and StfTime are filled into the sample's existing objects, always in full.
            Source.FromNative(sample.Source, false);
            StfTime.FromNative(sample.StfTime, false);
            QuamemexTimeCode tempTimeCode;
            // The time code comes back through an out temporary, which then replaces the sample's
            // TimeCode.
            TimeCode.FromNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(out tempTimeCode);
            sample.TimeCode = tempTimeCode;

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(RealTime sample, bool keysOnly = false)
        {
            Source.ToNative(sample.Source, false);
            StfTime.ToNative(sample.StfTime, false);
            // TimeCode is handed to the optional slot exactly as it stands on the sample.
            TimeCode.ToNative<QuamemexTimeCode, QuamemexTimeCodeUnmanaged>(sample.TimeCode);

        }

    }

    internal class RealTimePlugin : InterpretedTypePlugin<RealTime, RealTimeUnmanaged>
    {
        

        /// <summary>
        /// Passes false because none of the three members is a key.
        /// </summary>
        internal RealTimePlugin() : base(
            "global::DradeZa.Feed.ServiceContract.RealTime",
            false,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Ids 0 to 2 follow the field order of RealTimeUnmanaged, and TimeCode is the
            // isExternal member, matching its optional slot.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "Source",
                    type: BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 0,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "StfTime",
                    type: StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "TimeCode",
                    type: QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
            };
            
            // The struct is Appendable, so later definitions can add members after TimeCode.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                RealTimeUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::RealTime")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
