/*
 * Describes the process-details sample to the runtime and registers a keyed plugin linking
 * MonitoringEndpointProcessDetails with its unmanaged struct. CreateDynamicType is run by the
 * constructor with false and lists nine members with ids 0 to 8: the nested StfTime and TimeCode
 * descriptors, the ParticipantId key, the process id and name strings, two float usage figures,
 * and the entry assembly name and version. It then builds an appendable struct that carries access
 * information for the unmanaged layout.
 */
using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointProcessDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    internal class MonitoringEndpointProcessDetailsPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointProcessDetails, MonitoringEndpointProcessDetailsUnmanaged>
    {
        /// <summary>
        /// Keyed on ParticipantId, the single member flagged as key in the list below.
        /// </summary>
        internal MonitoringEndpointProcessDetailsPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointProcessDetails",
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
            // The factory and every nested GetDynamicTypeInternal call share this isPublic scope.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // String bounds differ by member: 64 for ParticipantId and ProcessId, 255 for
            // ProcessName and EntryAssemblyName, and 32 for EntryAssemblyVersion. Each one equals
            // the bound the unmanaged struct passes to Initialize and ToNative.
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
          $"ProcessId",
          factory.CreateString(64),
          3,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"ProcessName",
          factory.CreateString(255),
          4,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"CpuUsage",
          factory.GetPrimitiveType<float>(),
          5,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MemoryUsage",
          factory.GetPrimitiveType<float>(),
          6,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"EntryAssemblyName",
          factory.CreateString(255),
          7,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"EntryAssemblyVersion",
          factory.CreateString(32),
          8,
          false,
          false, false)
            };
            // Because the struct is appendable, further members go after EntryAssemblyVersion,
            // starting at id 9.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointProcessDetailsUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointProcessDetails")
                        .AddMembers(members));
        }
    }
}
