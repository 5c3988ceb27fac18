/*
 * Describes one time source by name with its offset, reach value and numeric status.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Models
{
    public class TimeSyncInfo
    {
        public string SourceName { get; set; }
        public double Offset { get; set; }
        public int Reach { get; set; }
        public int SourceStatus { get; set; }
    }
}
