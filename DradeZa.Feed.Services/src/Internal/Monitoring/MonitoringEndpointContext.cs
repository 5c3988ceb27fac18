/*
 * Mutable holder for the endpoint's identifying context: stage, discipline, sport and event codes,
 * and participant type. No validation or defaults are applied.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointContext : IMonitoringEndpointContext
    {
        public DradeZa.Feed.Infrastructure.Models.Environment Stage { get; set; }
        public string DisciplineCode { get; set; }
        public string SportCode { get; set; }
        public string EventCode { get; set; }
        public ParticipantType ParticipantType { get; set; }
    }
}
