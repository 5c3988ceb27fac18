/*
 * Describes the environment-details sample to the runtime and registers a keyed plugin that pairs
 * MonitoringEndpointEnvironmentDetails with its unmanaged struct. CreateDynamicType is called from
 * the constructor with false and builds seven members with ids 0 to 6: the shared StfTime and
 * TimeCode nested descriptors, the ParticipantId key, and four strings bounded at 255. It then
 * wraps them in an appendable struct tied to the unmanaged layout.
 */
using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointEnvironmentDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    internal class MonitoringEndpointEnvironmentDetailsPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointEnvironmentDetails, MonitoringEndpointEnvironmentDetailsUnmanaged>
    {
        /// <summary>
        /// isKeyed is true because ParticipantId is the member flagged as key in the list below.
        /// </summary>
        internal MonitoringEndpointEnvironmentDetailsPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointEnvironmentDetails",
            isKeyed: true,
            type: CreateDynamicType(false))
        {
        }

        /// <summary>
        /// Creates a dynamic type representation of the data type.
        /// </summary>
        /// <remarks>
        /// This method is called once from the constructor.
        /// </remarks>
        /// <param name="isPublic">Flag indicating whether the type should be included public API</param>
        /// <returns>The type descriptor.</returns>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType (bool isPublic = true)
        {
            // The factory and both nested GetDynamicTypeInternal calls use the same isPublic
            // scope.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Only ParticipantId has the fifth argument set, which matches the keys-only path of
            // the unmanaged struct. The 64 and 255 bounds equal the sizes that struct passes to
            // Initialize and ToNative.
            Renlarex.Types.Dynamic.StructMember[] members = {
        new Renlarex.Types.Dynamic.StructMember(
          $"StfTime",
          global::DradeZa.Feed.DataModel.StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic),
          0,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"TimeCode",
          global::DradeZa.Feed.DataModel.QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic),
          1,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"ParticipantId",
          factory.CreateString(64),
          2,
          false,
          true, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"OsName",
          factory.CreateString(255),
          3,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"OsVersion",
          factory.CreateString(255),
          4,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"UserName",
          factory.CreateString(255),
          5,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"HostName",
          factory.CreateString(255),
          6,
          false,
          false, false)
            };
            // Because the struct is appendable, new members belong after HostName, starting at id
            // 7.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointEnvironmentDetailsUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointEnvironmentDetails")
                        .AddMembers(members));
        }
    }
}
