using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Helpers;
using System.CodeDom.Compiler;

namespace Renlarex.Dds.NativeInterface.Generated
{
    [GeneratedCode("connextdds", "7.3.0.8")]
    internal enum DDS_ServiceQosPolicyKind
    {
        DDS_NO_SERVICE_QOS = 0,
        DDS_PERSISTENCE_SERVICE_QOS = 1,
        DDS_QUEUING_SERVICE_QOS = 2,
        DDS_ROUTING_SERVICE_QOS = 3,
        DDS_RECORDING_SERVICE_QOS = 4,
        DDS_REPLAY_SERVICE_QOS = 5,
        DDS_DATABASE_INTEGRATION_SERVICE_QOS = 6,
        DDS_WEB_INTEGRATION_SERVICE_QOS = 7,
        DDS_OBSERVABILITY_COLLECTOR_SERVICE_QOS = 8,
    }
}
