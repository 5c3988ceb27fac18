/*
 * Carries summary figures for a discrete variable, with mean and variance as doubles and minimum
 * and maximum as longs. It is a transport type with a copy constructor, Clone, field-wise equality
 * and hashing, and formatting through the DiscreteVariableStatisticsSupport singleton. The fields
 * are plain storage: nothing here computes them, checks that minimum does not exceed maximum, or
 * checks that variance is non-negative.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace renlarex.monitoring
{
    /// <summary>
    /// Class definition for DiscreteVariableStatistics.
    /// </summary>
    public class DiscreteVariableStatistics : 
        IDataTransportType,
        ICloneable,
        System.IEquatable<DiscreteVariableStatistics>
    {
        /* language=C# property */
        public double mean { get; set; }

        /* language=C# property */
        public long minimum { get; set; }

        /* language=C# property */
        public long maximum { get; set; }

        /* language=C# property */
        public double variance { get; set; }

        public DiscreteVariableStatistics()
        {

        }

        /// <summary>
        /// Stores the four figures exactly as given, in the order mean, minimum, maximum, variance.
        /// Swapped minimum and maximum arguments would go unnoticed.
        /// </summary>
        public DiscreteVariableStatistics(
            double mean,
            long minimum,
            long maximum,
            double variance)
        {
            this.mean = mean;
            this.minimum = minimum;
            this.maximum = maximum;
            this.variance = variance;
        }

        public DiscreteVariableStatistics(DiscreteVariableStatistics other)
        {
            // A null source leaves all four fields at 0.
            if (other == null)
            {
                // Guards against copy-constructing null objects
                return;
            }

            mean = other.mean;
            minimum = other.minimum;
            maximum = other.maximum;
            variance = other.variance;
        }

        public object Clone()
        {
            return new DiscreteVariableStatistics(this);
        }

        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            // All four fields feed the hash, the same set that Equals compares.
            hashCode.Add(mean);
            hashCode.Add(minimum);
            hashCode.Add(maximum);
            hashCode.Add(variance);
            return hashCode.ToHashCode();
        }

        public bool Equals(DiscreteVariableStatistics other)
        {
            if ((Object)other == null)
            {
                // Guards against passing in null objects
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                // Test for reference equality to improve performance
                return true;
            }

            // double.Equals, unlike ==, treats NaN as equal to NaN, so two instances whose mean is
            // NaN still compare equal. The comparison is exact, so a mean computed as 0.1 + 0.2
            // differs from one stored as 0.3.
            return mean.Equals(other.mean)
                && minimum.Equals(other.minimum)
                && maximum.Equals(other.maximum)
                && variance.Equals(other.variance);
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as DiscreteVariableStatistics);
        }

        public override string ToString()
        {
            return DiscreteVariableStatisticsSupport.Instance.ToString(this);
        }
    }
}
