using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;
using DradeZa.Calvilia.Distributed.Monitoring.Querying.Enumeration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying
{
    /// <summary>
    /// One response of the Prometheus HTTP query API.
    /// </summary>
    public class QueryResult
    {
        public QueryResultStatus Status { get; set; }
        public string ErrorType { get; set; }
        public string Error { get; set; }
        public ResultData Data { get; set; } = new ResultData();
    }

    /// <summary>
    /// The data section of a response: one scalar, or a list of series.
    /// </summary>
    public class ResultData
    {
        public QueryResultType ResultType { get; set; }
        public ComplexValue ScalarResult { get; set; }
        public IList<MetricResult> MetricResults { get; set; } = new List<MetricResult>();
    }

    /// <summary>
    /// One series: its labels and its [time, value] pairs.
    /// </summary>
    public class MetricResult
    {
        public string MetricName { get; set; }
        public MetricType MetricType { get; set; }
        public IDictionary<string, string> Labels { get; set; } = new Dictionary<string, string>();
        public IList<ComplexValue> ComplexValues { get; set; } = new List<ComplexValue>();
    }

    /// <summary>
    /// A sample: Unix time in seconds and the value as the API writes it.
    /// </summary>
    public class ComplexValue
    {
        public double UnixTime { get; set; }
        public string Value { get; set; }
    }
}
