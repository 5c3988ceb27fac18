/*
 * Builds the runtime type description for the bus-details sample and registers a keyed plugin that
 * pairs the managed MonitoringEndpointBusDetails class with the
 * MonitoringEndpointBusDetailsUnmanaged struct. The constructor calls CreateDynamicType with
 * false. That method gets a type factory for that scope, lists nine struct members with ids 0
 * through 8, and hands the finished struct to the type-support factory together with the unmanaged
 * struct type. Nested members reuse the descriptors returned by the StfTime, QuamemexTimeCode and
 * MonitoringEndpointBusStatistics support singletons, so those descriptors are fetched while this
 * plugin is being constructed.
 */
using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails

namespace DradeZa.Feed.DataModel.Implementation
{
    /// <summary>
    /// The two type arguments tie the managed sample class to its unmanaged mirror, and the base
    /// class receives the type name, the key flag and the descriptor.
    /// </summary>
    internal class MonitoringEndpointBusDetailsPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointBusDetails, MonitoringEndpointBusDetailsUnmanaged>
    {
        /// <summary>
        /// Registered as keyed (ParticipantId), so this struct travels as a topic type; the
        /// descriptor is built privately, not for the public API.
        /// </summary>
        internal MonitoringEndpointBusDetailsPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointBusDetails",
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
            // The same isPublic flag goes to every nested GetDynamicTypeInternal call below, so
            // the struct and its nested types are built in one scope.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Member ids 0 to 8 follow the field order of MonitoringEndpointBusDetailsUnmanaged.
            // The fifth argument is true only for ParticipantId, which is the one field the
            // unmanaged struct still handles in keys-only mode, and its bound of 64 matches the
            // size used there. SendStatistics and ReceiveStatistics share one nested descriptor.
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
          $"KbSent",
          factory.GetPrimitiveType<float>(),
          3,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"KbReceived",
          factory.GetPrimitiveType<float>(),
          4,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MemoryUsage",
          factory.GetPrimitiveType<float>(),
          5,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"SendStatistics",
          global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
          6,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"ReceiveStatistics",
          global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic),
          7,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"IsMaster",
          factory.GetPrimitiveType<bool>(),
          8,
          false,
          false, false)
            };
            // The unmanaged struct is given as the type argument so the descriptor carries access
            // information for that layout. Appendable extensibility allows new members only after
            // the last one, so any addition goes after IsMaster with id 9.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointBusDetailsUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointBusDetails")
                        .AddMembers(members));
        }
    }
}
