/*
 * Builds the runtime type description that lets the DDS layer serialize a Rel_TournamentNode_Sport
 * sample through its unmanaged counterpart Rel_TournamentNode_SportUnmanaged. The plugin
 * constructor gives the base plugin three things: the managed type name, a flag, and the
 * non-public form of the description from CreateDynamicType. That method assembles five ordered
 * members and reuses the descriptions of the nested Source, StfTime and TimeCode structs.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
#pragma warning disable 0649, 0169
    internal class Rel_TournamentNode_SportPlugin : global::Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Sport, Rel_TournamentNode_SportUnmanaged>
    {
        /// <summary>
        /// Passes false to CreateDynamicType, so the plugin's own description is built from the
        /// non-public type factory.
        /// </summary>
        internal Rel_TournamentNode_SportPlugin()
            : base("global::DradeZa.Feed.ServiceContract.Rel_TournamentNode_Sport", true, CreateDynamicType(false))
        {
        }

#region Create Dynamic Type

        /// <summary>
        /// isPublic picks the type factory and is passed to every nested support call, so one call
        /// yields a consistently public or non-public tree.
        /// </summary>
        public static global::Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true)
        {
            global::Renlarex.Types.Dynamic.DynamicTypeFactory factory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            global::Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory TypeSupportFactory = global::Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The two string identifiers are the only members whose fifth argument is true; their
            // bounds are 80 for TournamentNodeId and 10 for SportId.
            global::Renlarex.Types.Dynamic.StructMember[] Members = {
            new global::Renlarex.Types.Dynamic.StructMember("Source", (BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic)), 0, false, false, false)  , // 0
            new global::Renlarex.Types.Dynamic.StructMember("StfTime", (StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic)), 1, false, false, false)  , // 1
            new global::Renlarex.Types.Dynamic.StructMember("TimeCode", (QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic)), 2, false, false, false)  , // 2
            new global::Renlarex.Types.Dynamic.StructMember("TournamentNodeId", (factory).CreateString(80), 3, false, true, false)  , // 3
            new global::Renlarex.Types.Dynamic.StructMember("SportId", (factory).CreateString(10), 4, false, true, false)  // 4
            };

            global::Renlarex.Types.Dynamic.DynamicType dynamic_type = TypeSupportFactory.CreateTypeWithAccessInfo<Rel_TournamentNode_SportUnmanaged>(
                (factory).BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Extensible)
                .WithName("DradeZa::Feed::ServiceContract::Rel_TournamentNode_Sport")
                .AddMembers(Members));
            return dynamic_type;
        }

#endregion // Create Dynamic Type

    }
#pragma warning restore 0649, 0169
}
