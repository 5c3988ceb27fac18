/*
 * Mutable header fields for stored log data: topic, assembly and data type, QoS, stratum,
 * participant name and domain id.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IStoreLogHeader
{
    string Topic { get; set; }
    string AssemblyName { get; set; }
    string DataType { get; set; }
    string QoS { get; set; }
    int Stratum { get; set; }
    string ParticipantName { get; set; }
    int DomainId { get; set; }
}
