/*
 * Builds the dynamic type description for BaseNamesList and hands it, with the managed type name,
 * to the InterpretedTypePlugin base, which pairs BaseNamesList with its BaseNamesListUnmanaged
 * layout. The constructor always asks for the non-public variant by calling
 * CreateDynamicType(false). CreateDynamicType gets a type factory for the requested visibility and
 * reuses the dynamic types of the nested name structs, passing the same isPublic value to each of
 * them.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{

    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Dds.NativeInterface.TypePlugin;
    using Renlarex.Types.Dynamic;

    internal class BaseNamesListPlugin : InterpretedTypePlugin<BaseNamesList, BaseNamesListUnmanaged>
    {

        /// <summary>
        /// The second base argument is false here, and no member below sets the fifth StructMember
        /// flag, which the keyed plugins in this namespace use to mark keys.
        /// </summary>
        internal BaseNamesListPlugin()
            : base("global::DradeZa.Feed.ServiceContract.BaseNamesList", false, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory supportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            // Ids run 0 to 6 in declaration order; ShirtName is a string bounded at 30, and
            // AdditionalNames is a sequence bounded at int.MaxValue.
            var members = new StructMember[]
            {
                new StructMember("PrintName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new StructMember("TVName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember("SCBName", BaseFormattedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember("ShirtName", typeFactory.CreateString(30u), 3, false, false, false),
                new StructMember("AdditionalNames", supportFactory.CreateSequenceWithAccessInfo(typeFactory, BaseAdditionalNameTitleSupport.Instance.GetDynamicTypeInternal(isPublic), int.MaxValue), 4, false, false, false),
                new StructMember("SplittedTVName", BaseSplittedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false),
                new StructMember("SplittedSCBName", BaseSplittedNameSupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false)
            };

            var globalContainerBuilder = typeFactory.BuildStruct()
                .WithExtensibility(ExtensibilityKind.Appendable)
                .WithName("DradeZa::Feed::ServiceContract::BaseNamesList")
                .AddMembers(members);

            return supportFactory.CreateTypeWithAccessInfo<BaseNamesListUnmanaged>(globalContainerBuilder);
        }

    }
}
