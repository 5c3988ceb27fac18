/*
 * Describes BasePerformance as an appendable struct type so the interpreted plugin can convert it
 * through BasePerformanceUnmanaged. The constructor builds the non-public variant and passes true
 * as the second base argument, which goes with the key members declared in the list.
 * CreateDynamicType assembles 22 members with ids 0 to 21 and reuses the location, date-time and
 * extension types from their own support classes. It then names the struct with its scoped name
 * and wraps it with access info for the unmanaged layout.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{

    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;

    internal class BasePerformancePlugin : InterpretedTypePlugin<BasePerformance, BasePerformanceUnmanaged>
    {

        internal BasePerformancePlugin()
            : base("global::DradeZa.Feed.ServiceContract.BasePerformance", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // The fifth flag marks the key members Type, Subtype and DisplayOrder, which
            // BasePerformanceUnmanaged reads and writes before its keysOnly return. The sixth flag
            // marks the optional members, which the unmanaged side handles through its optional
            // wrappers. String bounds must match the numbers BasePerformanceUnmanaged passes to
            // ToNative, for example 10 for Duration and 40 for ReferenceParticipantId.
            var members = new StructMember[]
            {
                new StructMember("Type", typeFactory.CreateString(20u), 0, false, true, false),
                new StructMember("Subtype", typeFactory.CreateString(20u), 1, false, true, false),
                new StructMember("Current", typeFactory.CreateString(20u), 2, false, false, false),
                new StructMember("Diff", typeFactory.CreateString(20u), 3, false, false, true),
                new StructMember("Min", typeFactory.CreateString(20u), 4, false, false, true),
                new StructMember("Max", typeFactory.CreateString(20u), 5, false, false, true),
                new StructMember("Average", typeFactory.CreateString(20u), 6, false, false, true),
                new StructMember("Position", typeFactory.CreateString(20u), 7, false, false, true),
                new StructMember("Group", typeFactory.CreateString(20u), 8, false, false, true),
                new StructMember("Duration", typeFactory.CreateString(10u), 9, false, false, true),
                new StructMember("Distance", typeFactory.CreateString(20u), 10, false, false, true),
                new StructMember("Gap", typeFactory.CreateString(20u), 11, false, false, true),
                new StructMember("Speed", typeFactory.CreateString(20u), 12, false, false, true),
                new StructMember("Acceleration", typeFactory.CreateString(20u), 13, false, false, true),
                new StructMember("Location", BaseLocationSupport.Instance.GetDynamicTypeInternal(isPublic), 14, false, false, true),
                new StructMember("Rank", typeFactory.GetPrimitiveType<int>(), 15, false, false, true),
                new StructMember("Status", typeFactory.CreateString(20u), 16, false, false, true),
                new StructMember("DisplayOrder", typeFactory.GetPrimitiveType<int>(), 17, false, true, false),
                new StructMember("ReferenceParticipantId", typeFactory.CreateString(40u), 18, false, false, true),
                new StructMember("Quality", typeFactory.GetPrimitiveType<int>(), 19, false, false, true),
                new StructMember("Timestamp", BaseDateTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 20, false, false, true),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 21, false, false, false)
            };

            // Under XTypes appendable extensibility, later versions may only add members after the
            // existing ones, so any new member belongs after Details, at id 22 onward.
            var globalContainerBuilder = typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BasePerformance")
                .AddMembers(members);

            return supportFactory.CreateTypeWithAccessInfo<BasePerformanceUnmanaged>(globalContainerBuilder);
        }

    }
}
