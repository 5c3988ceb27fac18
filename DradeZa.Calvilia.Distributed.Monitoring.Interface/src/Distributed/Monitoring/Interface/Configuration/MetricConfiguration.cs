#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;

#endregion

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
    /// <summary>
    /// Base configuration class. All metric configuration classes should inherit from this one.
    /// <para>
    /// This class also provides validation function checking that the name and labels can be created.
    /// </para>
    /// </summary>
    [DataContract]
    public abstract class MetricConfiguration
    {
        #region Constants & Static Fields

        /// <summary>
        /// Checks both metric and label names: a letter or underscore first, then letters, digits
        /// or underscores, with no leading double underscore. "http_requests" and "_x" pass; "__x",
        /// "9a" and "a-b" fail.
        /// </summary>
        private const string METRIC_NAME_FORMAT = "^(?!__)[a-zA-Z_][a-zA-Z0-9_]*$";

        private static readonly Regex _metricNameFormat = new Regex(METRIC_NAME_FORMAT,
                                                                   RegexOptions.Compiled);

        /// <summary>
        /// Resolved once per process when the type is first used, so every metric carries the same
        /// hostname label.
        /// </summary>
        private static readonly string _hostname = Dns.GetHostName();

        private const string METRIC_TYPE_NAME = "metric_type";

        #endregion

        #region DataMember Fields

        /// <summary>
        /// Metric name.
        /// </summary>
        [DataMember]
        private string _name;

        /// <summary>
        /// Metric labels and their value.
        /// </summary>
        [DataMember]
        private ConcurrentDictionary<string, string> _labelsDictionary;

        /// <summary>
        /// Indicates if the list of labels is frozen and should not be modified anymore.
        /// </summary>
        [DataMember]
        private bool _isLabelsListFrozen;

        #endregion

        #region Properties

        /// <summary>
        /// Recreates an empty dictionary when the field is null, which can happen after
        /// DataContract deserialization because it does not run constructors.
        /// </summary>
        [DataMember]
        protected ConcurrentDictionary<string, string> LabelsDictionary
        {
            get
            {
                if (_labelsDictionary == null)
                {
                    _labelsDictionary = new ConcurrentDictionary<string, string>();
                }

                return _labelsDictionary;
            }
        }

        /// <summary>
        /// Metric Id. This Id uniquely identifies the Metric object.
        /// </summary>
        [DataMember]
        public string Id { get; private set; }

        /// <summary>
        /// Metric name.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// Help Description of metric.
        /// This property can be changed because the value is not tracked in Metric Id.
        /// </summary>
        [DataMember]
        public string Help { get; set; }

        /// <summary>
        /// Indicates if the initial value should be suppressed in metric storage.
        /// </summary>
        [DataMember]
        public bool SuppressInitialValue { get; set; }

        /// <summary>
        /// Metric type.
        /// </summary>
        [DataMember]
        public MetricType MetricType { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this object is label list frozen. Once set, the
        /// list of labels cannot be updated. If the property is set to true after having
        /// been set to false, the list of labels will end-up being frozen.
        /// </summary>
        ///
        /// <value>
        /// True if this object is label list frozen, false if not.
        /// </value>
        [DataMember]
        public bool IsLabelListFrozen
        {
            get { return _isLabelsListFrozen; }
            // One-way switch: once true, every later assignment, false included, is ignored.
            set
            {
                if (!_isLabelsListFrozen)
                {
                    _isLabelsListFrozen = value;
                }
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DradeZa.Stdk.Distributed.Monitoring.Interface.Configuration.MetricConfiguration class.
        /// </summary>
        protected MetricConfiguration()
        {
            // Every other constructor chains here, so the label dictionary exists before
            // DoAddLabel writes to it.
            _labelsDictionary = new ConcurrentDictionary<string, string>();
        }

        protected MetricConfiguration(string name, MetricType metricType) : this()
        {
            Guard.ArgumentNotNullOrWhiteSpace(name, "name");

            if (!_metricNameFormat.IsMatch(name))
            {
                throw new ArgumentException("The metric name does not match expected format", "name");
            }

            Name       = name;
            MetricType = metricType;

            // This order does not affect Id, which sorts labels by key.
            DoAddLabel("hostname", _hostname);
            DoAddLabel(METRIC_TYPE_NAME, metricType.ToString());
        }

        protected MetricConfiguration(string name, string help, MetricType metricType, bool suppressInitialValue)
            : this()
        {
            Guard.ArgumentNotNullOrWhiteSpace(name, "name");
            Guard.ArgumentNotNull(metricType, "metricType");

            if (!_metricNameFormat.IsMatch(name))
            {
                throw new ArgumentException("The metric name does not match expected format", "name");
            }

            Name = name;
            Help = help;
            MetricType = metricType;
            SuppressInitialValue = suppressInitialValue;
            DoAddLabel("hostname", _hostname);
            DoAddLabel(METRIC_TYPE_NAME, metricType.ToString());
        }

        protected MetricConfiguration(string                           name, string help, MetricType metricType,
                                      IEnumerable<KeyValuePair<string, string>> labels, bool suppressInitialValue)
            : this()
        {
            Guard.ArgumentNotNullOrWhiteSpace(name, "name");
            Guard.ArgumentNotNull(metricType, "metricType");
            Guard.ArgumentNotNull(labels, "labels");

            if (!_metricNameFormat.IsMatch(name))
            {
                throw new ArgumentException("The metric name does not match expected format", "name");
            }

            Name = name;
            Help = help;
            MetricType = metricType;
            SuppressInitialValue = suppressInitialValue;
            // metric_type goes in before the caller's labels and hostname after them. Because the
            // first value for a key wins, a caller cannot change the type label but can supply its
            // own hostname.
            DoAddLabel(METRIC_TYPE_NAME, metricType.ToString());
            foreach (KeyValuePair<string, string> oneLabel in labels)
            {
                DoAddLabel(oneLabel.Key, oneLabel.Value);
            }
            DoAddLabel("hostname", _hostname);
        }

        #endregion

        #region Public Functions
        /// <summary>
        /// Add a label to the metric.
        /// <para>Labels must apply to all values, which is the reason why they cannot be added after
        /// the metric has been created, as the user needs to call Add or Set on the metric value.</para>
        /// </summary>
        ///
        /// <param name="name">
        /// Label's name.
        /// </param>
        /// <param name="value">
        /// Label's value.
        /// </param>
        [Obsolete("Avoid adding labels after the metric has been created, as it is a bad practice.")]
        public void AddLabel(string name, string value)
        {
            // A frozen list makes this a silent no-op rather than an error.
            if (IsLabelListFrozen)
            {
                return;
            }

            DoAddLabel(name, value);
        }

        /// <summary>
        /// Add a label to the metric.
        /// <para>Labels must apply to all values, which is the reason why they cannot be added after
        /// the metric has been created, as the user needs to call Add or Set on the metric value.</para>
        /// </summary>
        ///
        /// <param name="name">
        /// Label's name.
        /// </param>
        /// <param name="value">
        /// Label's value.
        /// </param>
        private void DoAddLabel(string name, string value)
        {
            Guard.ArgumentNotNullOrWhiteSpace(name, "name");

            // Label names must match the metric name pattern, so an invalid label name throws with
            // the metric name message. The value is not checked.
            if (!_metricNameFormat.IsMatch(name))
            {
                throw new ArgumentException("The metric name does not match expected format", "name");
            }

            // Keys are lowercased, so "Host" and "host" collide, and TryAdd keeps the first value
            // while dropping later ones without error. Id is rebuilt after every add.
            _labelsDictionary.TryAdd(name.ToLowerInvariant(), value);
            GenerateId();
        }

        /// <summary>
        /// Adds a labels to the metric.
        /// <para>Labels must apply to all values, which is the reason why they cannot be added after
        /// the metric has been created, as the user needs to call Add or Set on the metric value.</para>
        /// </summary>
        ///
        /// <param name="labels">
        /// A variable-length parameters list containing labels.
        /// </param>
        [Obsolete("Avoid adding labels after the metric has been created, as it is a bad practice.")]
        public void AddLabels(IEnumerable<KeyValuePair<string, string>> labels)
        {
            Guard.ArgumentNotNull(labels, "labels");

            if (IsLabelListFrozen)
            {
                return;
            }

            foreach (KeyValuePair<string, string> oneLabel in labels)
            {
                DoAddLabel(oneLabel.Key, oneLabel.Value);
            }
        }

        /// <summary>
        /// Gets label names.
        /// </summary>
        ///
        /// <returns>
        /// An array of label names.
        /// </returns>
        public List<string> GetLabelNames()
        {
            // Uses the same key order as GetLabelValues, so position i in both lists refers to the
            // same label.
            return _labelsDictionary.OrderBy(kv => kv.Key)
                                    .Select(kv => kv.Key)
                                    .ToList();
        }

        /// <summary>
        /// Gets a label value.
        /// </summary>
        ///
        /// <param name="name">
        /// Label name.
        /// </param>
        ///
        /// <returns>
        /// Label value. This method returns an empty string if the label is not found.
        /// </returns>
        public string GetLabelValue(string name)
        {
            // The lookup is case-insensitive through lowercasing. A null, empty or unknown name
            // yields an empty string.
            var key = name?.ToLowerInvariant() ?? string.Empty;
            return (key.IsNullOrEmpty() == false)
                       ? _labelsDictionary.TryGetValue(key, out var value) ? value : string.Empty
                       : string.Empty;
        }

        /// <summary>
        /// Gets an array of labels values.
        /// </summary>
        ///
        /// <returns>
        /// An array of label values.
        /// </returns>
        public List<string> GetLabelValues()
        {
            return _labelsDictionary.OrderBy(kv => kv.Key)
                                    .Select(kv => kv.Value)
                                    .ToList();
        }

        /// <summary>
        /// Gets an enumerator of label name/value tuples.
        /// </summary>
        ///
        /// <returns>
        /// An enumerator of label name/value tuples.
        /// </returns>
        public IReadOnlyList<KeyValuePair<string, string>> GetLabels()
        {
            // Unlike the other getters, this copy is not sorted.
            return _labelsDictionary.ToList();
        }

        /// <summary>
        /// Generates the Metric Id.
        /// </summary>
        public void GenerateId()
        {
            // Name "jobs" with labels hostname "web1" and metric_type "Counter" gives
            // jobs{hostname="web1",metric_type="Counter"}.
            void AppendLabels(StringBuilder sb)
            {
                // Set to true once a label is written, so a comma comes before every later label
                // but not the first.
                var first = false;

                // A label keyed "value" is left out of Id. Sorting by key makes Id independent of
                // insertion order.
                foreach (KeyValuePair<string, string> oneLabel in _labelsDictionary.Where(oneLabel =>
                             !oneLabel.Key.Equals("value", StringComparison.Ordinal)).OrderBy(oneLabel => oneLabel.Key))

                {
                    if (first)
                    {
                        sb.Append(',');
                    }

                    sb.Append(oneLabel.Key).Append("=\"").Append(oneLabel.Value).Append('\"');

                    first = true;
                }
            }

            // Help and SuppressInitialValue are not part of Id, so changing them keeps Id stable.
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(Name).Append('{');
            AppendLabels(stringBuilder);
            stringBuilder.Append('}');

            Id = stringBuilder.ToString();
        }
        #endregion

    }
}
