using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatistics

namespace DradeZa.Feed.DataModel.Implementation
{
    /// <summary>
    /// Type plugin for MonitoringEndpointBusStatistics, a flat block of four message rate figures
    /// embedded twice in the bus details.
    /// </summary>
    internal class MonitoringEndpointBusStatisticsPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointBusStatistics, MonitoringEndpointBusStatisticsUnmanaged>
    {
        /// <summary>
        /// Registered as not keyed, unlike the topic types that carry a ParticipantId key.
        /// </summary>
        internal MonitoringEndpointBusStatisticsPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointBusStatistics",
            isKeyed: false,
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
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // Three long values and one float, with no key and no optional member; indices 0 to 3
            // must follow the field order of MonitoringEndpointBusStatisticsUnmanaged.
            Renlarex.Types.Dynamic.StructMember[] members = {
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesPerSecMin",
          factory.GetPrimitiveType<long>(),
          0,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesPerSecMax",
          factory.GetPrimitiveType<long>(),
          1,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesPerSecMedian",
          factory.GetPrimitiveType<long>(),
          2,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesPerSecAvg",
          factory.GetPrimitiveType<float>(),
          3,
          false,
          false, false)
            };
            // Appendable, so further figures may only be appended after MessagesPerSecAvg.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointBusStatisticsUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointBusStatistics")
                        .AddMembers(members));
        }
    }
}
