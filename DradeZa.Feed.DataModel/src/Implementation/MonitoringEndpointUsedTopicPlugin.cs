/*
 * Describes the used-topic sample to the runtime and registers a keyed plugin linking
 * MonitoringEndpointUsedTopic with its unmanaged struct. CreateDynamicType is called from the
 * constructor with false and builds twelve members with ids 0 to 11. Unlike the other detail
 * types, its key has two parts, since ParticipantId and TopicName both have the key flag set. Four
 * members, LastSent, LastReceived, InstanceCount and TransmissionStatistic, have the last flag
 * set, and the unmanaged struct holds them in optional wrappers.
 */
using DradeZa.Feed.DataModel;
using Renlarex.Dds.Core;

// Plugin for data type: global::DradeZa.Feed.DataModel.MonitoringEndpointUsedTopic

namespace DradeZa.Feed.DataModel.Implementation
{
    internal class MonitoringEndpointUsedTopicPlugin
        : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin
        <MonitoringEndpointUsedTopic, MonitoringEndpointUsedTopicUnmanaged>
    {
        /// <summary>
        /// Keyed on the pair ParticipantId and TopicName, the two members flagged as key in the
        /// list below.
        /// </summary>
        internal MonitoringEndpointUsedTopicPlugin ()
            : base ("global::DradeZa.Feed.DataModel.MonitoringEndpointUsedTopic",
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
            // The factory and the three nested GetDynamicTypeInternal calls all use this isPublic
            // scope.
            var factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The sixth argument is true for exactly the members the unmanaged struct stores as
            // NativeUnmanagedOptional or NativeManagedOptional, so the two lists should be changed
            // together. The 64 and 255 bounds for the two key strings match the sizes used there.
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
          $"TopicName",
          factory.CreateString(255),
          3,
          false,
          true, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesSent",
          factory.GetPrimitiveType<ulong>(),
          4,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"MessagesReceived",
          factory.GetPrimitiveType<ulong>(),
          5,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"LastSent",
          factory.GetPrimitiveType<long>(),
          6,
          false,
          false, true),
        new Renlarex.Types.Dynamic.StructMember(
          $"LastReceived",
          factory.GetPrimitiveType<long>(),
          7,
          false,
          false, true),
        new Renlarex.Types.Dynamic.StructMember(
          $"InstanceCount",
          factory.GetPrimitiveType<ulong>(),
          8,
          false,
          false, true),
        new Renlarex.Types.Dynamic.StructMember(
          $"KbSent",
          factory.GetPrimitiveType<float>(),
          9,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"KbReceived",
          factory.GetPrimitiveType<float>(),
          10,
          false,
          false, false),
        new Renlarex.Types.Dynamic.StructMember(
          $"TransmissionStatistic",
          global::DradeZa.Feed.DataModel.MonitoringEndpointTransmissionStatisticSupport.Instance.GetDynamicTypeInternal(isPublic),
          11,
          false,
          false, true)
            };
            // Because the struct is appendable, new members go after TransmissionStatistic,
            // starting at id 12.
            return Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<MonitoringEndpointUsedTopicUnmanaged>(
                        factory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                        .WithName($"DradeZa::Feed::DataModel::MonitoringEndpointUsedTopic")
                        .AddMembers(members));
        }
    }
}
