/*
 * Turns a JSON query response string into a QueryResult, reading the status first, then the result
 * type, then the result entries. Error responses come back with only the error fields filled, and
 * scalar results come back with a single time-value pair. Matrix and vector results become one
 * MetricResult per entry, holding its labels and its time-value pairs. Unsupported statuses or
 * result types raise NotSupportedException instead of returning a partial result. Brace characters
 * are stripped from each status, type and label string before it is compared.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;
using DradeZa.Calvilia.Distributed.Monitoring.Querying.Enumeration;

namespace DradeZa.Calvilia.Distributed.Monitoring.Querying.Parser
{
    /// <summary>
    /// Parses responses from the Prometheus HTTP API into domain objects
    /// </summary>
    public static class ApiResultParser
    {
        #region Methods

        /// <summary>
        /// Parse an API response
        /// </summary>
        /// <param name="jsonResponse">The response as JSON</param>
        public static QueryResult ParseResult(string jsonResponse)
        {
            Guard.ArgumentNotNullOrEmpty(jsonResponse, nameof(jsonResponse));
            var parsedResult = new QueryResult();
            dynamic jsonContent = JObject.Parse(jsonResponse);
            // Only the exact strings "success" and "error" are accepted after the braces are
            // removed; anything else throws.
            var statusString = ((string) jsonContent.status).Replace("{", "").Replace("}", "");
            switch (statusString)
            {
                case "success":
                    parsedResult.Status = QueryResultStatus.Success;
                    break;
                case "error":
                    parsedResult.Status = QueryResultStatus.Error;
                    parsedResult.ErrorType = jsonContent.errorType;
                    parsedResult.Error = jsonContent.error;
                    break;
                default:
                    throw new NotSupportedException("API result status is not supported");
            }

            // On error the data section is never read, so Data keeps whatever QueryResult sets up
            // by default.
            if (parsedResult.Status == QueryResultStatus.Error)
            {
                return parsedResult;
            }

            var data = jsonContent.data;
            var resultString = ((string) data.resultType).Replace("{", "").Replace("}", "");
            switch (resultString)
            {
                case "matrix":
                    parsedResult.Data.ResultType = QueryResultType.Matrix;
                    break;
                case "vector":
                    parsedResult.Data.ResultType = QueryResultType.Vector;
                    break;
                case "scalar":
                    parsedResult.Data.ResultType = QueryResultType.Scalar;
                    break;
                case "string":
                    parsedResult.Data.ResultType = QueryResultType.String;
                    // The type is recorded before throwing, but the caller only sees the
                    // exception, because no result is returned.
                    throw new NotSupportedException("String result types are not supported");
                default:
                    throw new NotSupportedException("The result type is not supported");
            }

            if (parsedResult.Data.ResultType == QueryResultType.Scalar)
            {
                // The scalar result is a two-element array: First becomes UnixTime and Last
                // becomes Value, so [12.5, "3"] gives UnixTime 12.5 and Value "3".
                parsedResult.Data.ScalarResult = new ComplexValue
                {
                    UnixTime = data.result.First,
                    Value = data.result.Last
                };

                return parsedResult;
            }
            
            // Each entry of the result array becomes one MetricResult, added in input order.
            foreach (var result in data.result)
            {
                var metricResult = new MetricResult();
                foreach (var metric in result.metric)
                {
                    var label = ((string) metric.Name).Replace("{", "").Replace("}", "");
                    var value = ((string) metric.Value).Replace("{", "").Replace("}", "");
                    // A metric_type label sets MetricType only for the five listed names; any
                    // other value leaves MetricType at its default without an error.
                    if (label.Equals("metric_type", StringComparison.Ordinal))
                    {
                        switch (value)
                        {
                            case "Counter":
                                metricResult.MetricType = MetricType.Counter;
                                break;
                            case "Gauge":
                                metricResult.MetricType = MetricType.Gauge;
                                break;
                            case "Histogram":
                                metricResult.MetricType = MetricType.Histogram;
                                break;
                            case "StringInfo":
                                metricResult.MetricType = MetricType.StringInfo;
                                break;
                            case "Summary":
                                metricResult.MetricType = MetricType.Summary;
                                break;
                        }
                    }

                    // The __name__ label supplies MetricName; if it is absent, MetricName is never
                    // set.
                    if (label.Equals("__name__", StringComparison.Ordinal))
                    {
                        metricResult.MetricName = value;
                    }

                    // Every label, including metric_type and __name__, is also kept in Labels,
                    // with duplicates preserved.
                    metricResult.Labels.Add(new KeyValuePair<string, string>(label, value));
                }

                // A matrix entry carries a values array of pairs, and a vector entry carries one
                // value pair; values is checked first, and an entry with neither gets no
                // ComplexValues.
                if (result.values != null)
                {
                    foreach (var value in result.values)
                    {
                        metricResult.ComplexValues.Add(new ComplexValue
                        {
                            UnixTime = value.First,
                            Value = value.Last
                        });
                    }
                }
                else if (result.value != null)
                {
                    metricResult.ComplexValues.Add(new ComplexValue
                    {
                        UnixTime = result.value.First,
                        Value = result.value.Last
                    });
                }

                parsedResult.Data.MetricResults.Add(metricResult);
            }

            return parsedResult;
        }

        #endregion
    }
}
