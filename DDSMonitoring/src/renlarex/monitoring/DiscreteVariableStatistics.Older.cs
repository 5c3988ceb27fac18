using System;
using DDS = Renlarex.Dds;
using Renlarex.Types;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using Renlarex.Dds.NativeInterface.TypePlugin;
using renlarex.monitoring.Implementation;

namespace renlarex.monitoring
{
    /// <summary>
    /// Statistics over the last fixed sample window; minimum and maximum are declared on the wire
    /// as the DiscreteVariable alias of Int64.
    /// </summary>
    [DDSTopicType("renlarex::monitoring::DiscreteVariableStatistics")]
    public class DiscreteVariableStatistics : IEquatable<DiscreteVariableStatistics> {
        /// <summary>
        /// Shared all-zero instance; its fields are public and mutable.
        /// </summary>
        public static readonly DiscreteVariableStatistics Default = new DiscreteVariableStatistics(
            mean: 0, 
            minimum: 0, 
            maximum: 0, 
            variance: 0);
        ///
        /// Mean of the nanosecond duration values during the last fixed sample window
        ///
        public double mean;
        ///
        /// Min of the nanosecond duration values during the last fixed sample window
        ///
        public long minimum;
        ///
        /// Max of the nanosecond duration values during the last fixed sample window
        ///
        public long maximum;
        ///
        /// Variance of the nanosecond duration values during the last fixed sample window
        ///
        public double variance;
        ///
        /// Create new instance of DiscreteVariableStatistics
        ///
        public DiscreteVariableStatistics() {
        }
        ///
        /// Create new instance of DiscreteVariableStatistics
        ///
        /// <param name="mean">[in] Mean of the nanosecond duration values during the last fixed sample window </param>
        /// <param name="minimum">[in] Min of the nanosecond duration values during the last fixed sample window </param>
        /// <param name="maximum">[in] Max of the nanosecond duration values during the last fixed sample window </param>
        /// <param name="variance">[in] Variance of the nanosecond duration values during the last fixed sample window </param>
        public DiscreteVariableStatistics(double mean, long minimum, long maximum, double variance) {
            this.mean = mean;
            this.minimum = minimum;
            this.maximum = maximum;
            this.variance = variance;
        }
        public override String ToString() {
            return "Struct renlarex.monitoring.DiscreteVariableStatistics"
                + "(mean: " + mean
                + ", minimum: " + minimum
                + ", maximum: " + maximum
                + ", variance: " + variance + ")";
        }
        /// <summary>
        /// Unwraps dynamic wrappers repeatedly until it finds a matching type or null.
        /// </summary>
        public override bool Equals(Object other) {
            while (true) {
                switch(other) {
                    case DiscreteVariableStatistics b: return  Equals(b);
                    case null: return false;
                    default:
                        other = DDS.EqualityComparatorDynamic.Instance.Unwrap(other);
                        break;
                }
            }
        }
        /// <summary>
        /// Doubles go through EqualityComparator&lt;double&gt;; how NaN mean or variance compare
        /// depends on that comparator.
        /// </summary>
        public bool Equals(DiscreteVariableStatistics other) {
            if (ReferenceEquals(other, null)) return false;
            var comparator1 = EqualityComparator<double>.Default;
            if(!comparator1(mean, other.mean)) return false;
            var comparator2 = EqualityComparator<long>.Default;
            if(!comparator2(minimum, other.minimum)) return false;
            var comparator3 = EqualityComparator<long>.Default;
            if(!comparator3(maximum, other.maximum)) return false;
            var comparator4 = EqualityComparator<double>.Default;
            if(!comparator4(variance, other.variance)) return false;
            return true;
        }
        /// <summary>
        /// Hashes the same four fields that Equals compares, in the same order.
        /// </summary>
        public override int GetHashCode() {
            HashCode hashCode = new HashCode();
            hashCode.Add(mean);
            hashCode.Add(minimum);
            hashCode.Add(maximum);
            hashCode.Add(variance);
            return hashCode.ToHashCode();
        }
    }
}
