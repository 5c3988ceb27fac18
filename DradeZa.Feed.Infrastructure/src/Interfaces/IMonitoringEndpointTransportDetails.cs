/*
 * Lists the data-model assemblies loaded and the topics hosted by a monitoring endpoint's
 * transport.
 */
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointTransportDetails
{
    IEnumerable<IMonitoringEndpointDataModelAssembly> LoadedDataModels { get; }
    IEnumerable<IMonitoringEndpointTopic> HostedTopics { get; }
}
