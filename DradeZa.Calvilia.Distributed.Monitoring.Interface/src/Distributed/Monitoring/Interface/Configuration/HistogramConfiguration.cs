/*
 * Describes a histogram metric: constructors pass MetricType.Histogram to the metric base, and
 * those taking a buckets collection reject null before storing it. Buckets is a plain data member
 * with no check in its setter, so constructors without buckets, or a later assignment, can leave
 * it null.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Attributes;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Enumeration;

#endregion

namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration
{
    /// <summary>
    /// Histogram configuration class.
    /// </summary>
    [DataContract]
    public class HistogramConfiguration : MetricConfiguration
    {
        #region Fields

        /// <summary>
        /// Holds the caller's collection by reference, so later changes made through that reference
        /// show up here.
        /// </summary>
        private ICollection<double> _buckets;

        #endregion

        #region Properties

        /// <summary>
        /// List of bucket values.
        /// </summary>
        [DataMember]
        public ICollection<double> Buckets
        {
            get { return _buckets; }
            set { _buckets = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Buckets null until it is assigned.
        /// </summary>
        public HistogramConfiguration(string name) : base(name, MetricType.Histogram)
        {
        }

        public HistogramConfiguration([NotNull] string name, string help, bool suppressInitialValue,
                                      [NotNull] ICollection<double> buckets)
            : base(name, help, MetricType.Histogram, suppressInitialValue)
        {
            // Runs after the base constructor, so an invalid name is reported before a null
            // buckets argument.
            Guard.ArgumentNotNull(buckets, "buckets");

            _buckets = buckets;
        }

        /// <summary>
        /// Takes labels but no buckets, so Buckets stays null.
        /// </summary>
        public HistogramConfiguration(
            [NotNull]                                 string name, string help,
            [NotNull]                                 IEnumerable<KeyValuePair<string, string>> labels,
            [NotNull]                                 bool suppressInitialValue)
            : base(name, help, MetricType.Histogram, labels, suppressInitialValue)
        {
        }

        public HistogramConfiguration(
            [NotNull]                                 string name, string help,
            [NotNull]                                 IEnumerable<KeyValuePair<string, string>> labels,
            [NotNull]                                 bool suppressInitialValue,
            [NotNull]                                 ICollection<double> buckets)
            : base(name, help, MetricType.Histogram, labels, suppressInitialValue)
        {
            // Same order as above: name and labels are validated by the base before buckets is
            // checked.
            Guard.ArgumentNotNull(buckets, "buckets");

            _buckets = buckets;
        }
        #endregion
    }
}
