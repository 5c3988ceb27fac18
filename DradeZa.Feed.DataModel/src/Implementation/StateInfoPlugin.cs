/*
 * Describes StateInfo as an appendable dynamic type with two members, StfTime and TimeCode. Each
 * member is taken from its own type support using the same isPublic choice. The description is
 * bound to StateInfoUnmanaged through the interpreted plugin base.
 */
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Interop.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.DataModel.Implementation
{
internal class StateInfoPlugin :
    InterpretedTypePlugin<
        StateInfo,
        StateInfoUnmanaged >
{
    /// <summary>
    /// Passes false, like the StfTime and remote command channel plugins, while the Ping, Pong,
    /// heartbeat and participant configuration plugins pass true.
    /// </summary>
    internal StateInfoPlugin() :
        base( "global::DradeZa.Feed.DataModel.StateInfo", false, CreateDynamicType( false ) )
    { }

    public static DynamicType CreateDynamicType( bool isPublic = true )
    {
        DynamicTypeFactory typeFactory = ServiceEnvironment.Instance.Internal.GetTypeFactory( isPublic );
        TypeSupportFactory typeSupportFactory = ServiceEnvironment.Instance.Internal.TypeSupportFactory;

        StructMember[ ] members = {
new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
};

        DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<StateInfoUnmanaged>(typeFactory.BuildStruct().WithExtensibility(ExtensibilityKind.Appendable).WithName("DradeZa::Feed::DataModel::StateInfo").AddMembers(members));

        return type;
    }
}
}
