/*
 * Name and version, both as strings, of one data model assembly.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IMonitoringEndpointDataModelAssembly
{
    string AssemblyName { get; }
    string AssemblyVersion { get; }
}
