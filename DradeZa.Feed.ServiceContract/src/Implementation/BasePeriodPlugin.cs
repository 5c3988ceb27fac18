/*
 * Describes BasePeriod as an appendable struct with seven members and hands it, with the managed
 * type name, to the interpreted plugin base paired with BasePeriodUnmanaged. Score and TotalScore
 * reuse the BaseScore dynamic type, and Details reuses the BaseExtension type, each built with the
 * same isPublic choice.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{

    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;

    internal class BasePeriodPlugin : InterpretedTypePlugin<BasePeriod, BasePeriodUnmanaged>
    {

        /// <summary>
        /// True as the second base argument goes with Code being the only member carrying the key
        /// flag.
        /// </summary>
        internal BasePeriodPlugin()
            : base("global::DradeZa.Feed.ServiceContract.BasePeriod", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Winner is bounded at 3, and Code and Duration at 10. BasePeriodUnmanaged passes the
            // same numbers when writing, so a change to a bound must be made in both places.
            var members = new StructMember[]
            {
                new StructMember("Code", typeFactory.CreateString(10u), 0, false, true, false),
                new StructMember("Score", BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember("TotalScore", BaseScoreSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, true),
                new StructMember("Duration", typeFactory.CreateString(10u), 3, false, false, true),
                new StructMember("IsCurrent", typeFactory.GetPrimitiveType<bool>(), 4, false, false, false),
                new StructMember("Winner", typeFactory.CreateString(3u), 5, false, false, true),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 6, false, false, false)
            };

            var globalContainerBuilder = typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BasePeriod")
                .AddMembers(members);

            return supportFactory.CreateTypeWithAccessInfo<BasePeriodUnmanaged>(globalContainerBuilder);
        }

    }
}
