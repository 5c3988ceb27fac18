using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointTransmissionStatistic

namespace DradeZa.Feed.DataModel.Implementation
{
    /// <summary>
    /// Type plugin for MonitoringEndpointTransmissionStatistic, the optional timing block carried
    /// by a used topic report.
    /// </summary>
    internal class MonitoringEndpointTransmissionStatisticPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointTransmissionStatistic, MonitoringEndpointTransmissionStatisticUnmanaged>
    {
        /// <summary>
        /// Registered as not keyed; it only appears inside MonitoringEndpointUsedTopic.
        /// </summary>
        internal MonitoringEndpointTransmissionStatisticPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointTransmissionStatistic",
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
            // Three long timings and a float average, indices 0 to 3, matching the field order in
            // MonitoringEndpointTransmissionStatisticUnmanaged.
            Renlarex.Types.Dynamic.StructMember[] members = {
        new Renlarex.Types.Dynamic.StructMember(
          $"TransmissionTimeMin",
          factory.GetPrimitiveType<long>(),
          0,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"TransmissionTimeMax",
          factory.GetPrimitiveType<long>(),
          1,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"TransmissionTimeMedian",
          factory.GetPrimitiveType<long>(),
          2,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"TransmissionTimeAvg",
          factory.GetPrimitiveType<float>(),
          3,
          false,
          false, false)
            };
            // Appendable, so additional timing figures may only be added after
            // TransmissionTimeAvg.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointTransmissionStatisticUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointTransmissionStatistic")
                        .AddMembers(members));
        }
    }
}
