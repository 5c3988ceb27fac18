/*
 * Describes BasePool as an appendable struct of twelve members and registers it with the
 * interpreted plugin base together with BasePoolUnmanaged. Type is the single key. The statistics
 * after it are optional strings bounded at 10, Rank is an optional int, and Details is a
 * BaseExtension sequence bounded at int.MaxValue.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{

    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;

    internal class BasePoolPlugin : InterpretedTypePlugin<BasePool, BasePoolUnmanaged>
    {

        /// <summary>
        /// True as the second base argument goes with Type being flagged as a key below; the
        /// dynamic type is built in its non-public variant.
        /// </summary>
        internal BasePoolPlugin()
            : base("global::DradeZa.Feed.ServiceContract.BasePool", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            var members = new StructMember[]
            {
                new StructMember("Type", typeFactory.CreateString(10u), 0, false, true, false),
                new StructMember("Won", typeFactory.CreateString(10u), 1, false, false, true),
                new StructMember("Lost", typeFactory.CreateString(10u), 2, false, false, true),
                new StructMember("Tied", typeFactory.CreateString(10u), 3, false, false, true),
                new StructMember("Played", typeFactory.CreateString(10u), 4, false, false, true),
                new StructMember("For", typeFactory.CreateString(10u), 5, false, false, true),
                new StructMember("Against", typeFactory.CreateString(10u), 6, false, false, true),
                new StructMember("Difference", typeFactory.CreateString(10u), 7, false, false, true),
                new StructMember("Ratio", typeFactory.CreateString(10u), 8, false, false, true),
                new StructMember("Average", typeFactory.CreateString(10u), 9, false, false, true),
                new StructMember("Rank", typeFactory.GetPrimitiveType<int>(), 10, false, false, true),
                new StructMember("Details", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 11, false, false, false)
            };

            // Under XTypes appendable rules, any new member goes after Details, starting at id 12.
            var globalContainerBuilder = typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BasePool")
                .AddMembers(members);

            return supportFactory.CreateTypeWithAccessInfo<BasePoolUnmanaged>(globalContainerBuilder);
        }

    }
}
