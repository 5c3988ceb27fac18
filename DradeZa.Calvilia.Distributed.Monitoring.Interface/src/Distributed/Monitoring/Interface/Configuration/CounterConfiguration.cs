/*
 * Every constructor forwards to the metric base with the type fixed to MetricType.Counter; the
 * base checks the name, adds default labels and builds the Id.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;

#endregion

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
    /// <summary>
    /// Counter configuration class.
    /// </summary>
    [DataContract]
    public class CounterConfiguration : MetricConfiguration
    {
        public CounterConfiguration(string name) : base(name, MetricType.Counter)
        {
        }

        public CounterConfiguration(string name, string help, bool suppressInitialValue)
            : base(name, help, MetricType.Counter, suppressInitialValue)
        {
        }

        /// <summary>
        /// Label keys are lowercased; metric_type is added before these labels and hostname after,
        /// and the first value stored for a key is kept.
        /// </summary>
        public CounterConfiguration(string                           name, string help,
                                    IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue)
            : base(name, help, MetricType.Counter, labels, suppressInitialValue)
        {
        }
    }
}
