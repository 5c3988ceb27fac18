/*
 * Holds four transmission-time figures: minimum, maximum and median as longs, and the average as a
 * float. It gives them copying, value equality and hashing. Clone goes through the copy
 * constructor. GetHashCode and Equals read the same four fields, so equal instances hash alike.
 * ToString hands formatting to a separate support singleton.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class MonitoringEndpointTransmissionStatistic : IDataTransportType, ICloneable, IEquatable<MonitoringEndpointTransmissionStatistic>
    {
        public long TransmissionTimeMin { get; set; }
        public long TransmissionTimeMax { get; set; }
        public long TransmissionTimeMedian { get; set; }
        public float TransmissionTimeAvg { get; set; }

        public MonitoringEndpointTransmissionStatistic()
        {
        }

        public MonitoringEndpointTransmissionStatistic(
            long TransmissionTimeMin,
            long TransmissionTimeMax,
            long TransmissionTimeMedian,
            float TransmissionTimeAvg)
        {
            this.TransmissionTimeMin = TransmissionTimeMin;
            this.TransmissionTimeMax = TransmissionTimeMax;
            this.TransmissionTimeMedian = TransmissionTimeMedian;
            this.TransmissionTimeAvg = TransmissionTimeAvg;
        }

        /// <summary>
        /// A null source returns early and leaves all four fields at zero. Otherwise all four are
        /// copied, which makes a full copy because every field is a value type.
        /// </summary>
        public MonitoringEndpointTransmissionStatistic(MonitoringEndpointTransmissionStatistic other)
        {
            if (other == null)
                return;

            TransmissionTimeMin = other.TransmissionTimeMin;
            TransmissionTimeMax = other.TransmissionTimeMax;
            TransmissionTimeMedian = other.TransmissionTimeMedian;
            TransmissionTimeAvg = other.TransmissionTimeAvg;
        }

        /// <summary>
        /// Returns a new, independent instance built by the copy constructor; callers must cast the
        /// object result back to this type.
        /// </summary>
        public Object Clone()
        {
            return new MonitoringEndpointTransmissionStatistic(this);
        }
        
        /// <summary>
        /// Mixes in exactly the four fields that Equals compares, so any two instances that compare
        /// equal produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(TransmissionTimeMin);
            hashCode.Add(TransmissionTimeMax);
            hashCode.Add(TransmissionTimeMedian);
            hashCode.Add(TransmissionTimeAvg);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. After that the fields are compared
        /// in declaration order, stopping at the first difference.
        /// </summary>
        public bool Equals(MonitoringEndpointTransmissionStatistic other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!TransmissionTimeMin.Equals(other.TransmissionTimeMin))
                return false;
            if (!TransmissionTimeMax.Equals(other.TransmissionTimeMax))
                return false;
            if (!TransmissionTimeMedian.Equals(other.TransmissionTimeMedian))
                return false;
            // float.Equals, unlike ==, treats NaN as equal to NaN, so two records whose averages
            // are both NaN still compare equal.
            if (!TransmissionTimeAvg.Equals(other.TransmissionTimeAvg))
                return false;

            return true;
        }

        /// <summary>
        /// A null argument or one of another type becomes null through 'as', so the typed Equals
        /// returns false for it.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as MonitoringEndpointTransmissionStatistic);
        }

        public override string ToString()
        { 
            // The text form is defined by MonitoringEndpointTransmissionStatisticSupport, not
            // here.
            return MonitoringEndpointTransmissionStatisticSupport .Instance. ToString(this);
        }
    }
}
