/*
 * Lists the metric kinds a configuration declares to its base class.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration
{
	public enum MetricType
	{
		Counter,
		Gauge,
		Summary,
		Histogram,
		StringInfo
	}
}
