/*
 * Log record that StdkLoggingStore serializes for each written sample: topic, type and assembly
 * names, QoS, stratum, participant and domain, plus the packet holding the sample.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models.Logging
{
    public class StdkLogHeader : IStoreLogHeader
    {
        public string Topic { get; set; }
        public string AssemblyName { get; set; }
        public string DataType { get; set; }
        public string QoS { get; set; }
        public int Stratum { get; set; }
        public string ParticipantName { get; set; }
        public int DomainId { get; set; }

        public StdkLogPacket LogPacket { get; set; }
    }
}
