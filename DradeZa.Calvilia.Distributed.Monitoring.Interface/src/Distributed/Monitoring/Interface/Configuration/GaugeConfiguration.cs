/*
 * Describes a gauge metric, differing from the counter form only in passing MetricType.Gauge,
 * which also becomes the metric_type label value in the Id.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;

#endregion

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
    /// <summary>
    /// Gauge configuration class.
    /// </summary>
    [DataContract]
    public class GaugeConfiguration : MetricConfiguration
    {
        /// <summary>
        /// Only the name is taken, so Help stays null and SuppressInitialValue false.
        /// </summary>
        public GaugeConfiguration(string name) : base(name, MetricType.Gauge)
        {
        }

        public GaugeConfiguration(string name, string help, bool suppressInitialValue)
            : base(name, help, MetricType.Gauge, suppressInitialValue)
        {
        }

        /// <summary>
        /// A caller label named hostname wins over the machine name, because TryAdd keeps the
        /// earlier value.
        /// </summary>
        public GaugeConfiguration(string                           name, string help,
                                  IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue)
            : base(name, help, MetricType.Gauge, labels, suppressInitialValue)
        {
        }
    }
}
