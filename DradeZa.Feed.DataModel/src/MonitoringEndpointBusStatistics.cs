/*
 * Holds four message-rate figures for one direction of bus traffic: minimum, maximum and median as
 * whole numbers, and the average as a float. It has no key and no time stamp. It is embedded twice
 * in MonitoringEndpointBusDetails, whose copy, equality and hash code all call into this class.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    public class MonitoringEndpointBusStatistics
        : IDataTransportType
        , IEquatable<MonitoringEndpointBusStatistics>
        , ICloneable
    {
		/// <summary>
		/// Nothing here keeps MessagesPerSecMin at or below the median and maximum; the setters
		/// store any long, negatives included.
		/// </summary>
		public long MessagesPerSecMin { get; set; }

		public long MessagesPerSecMax { get; set; }

		public long MessagesPerSecMedian { get; set; }

		public float MessagesPerSecAvg { get; set; }

        public MonitoringEndpointBusStatistics()
        {
        }

        public MonitoringEndpointBusStatistics(long MessagesPerSecMin, long MessagesPerSecMax, long MessagesPerSecMedian, float MessagesPerSecAvg)
        {
            this.MessagesPerSecMin = MessagesPerSecMin;
            this.MessagesPerSecMax = MessagesPerSecMax;
            this.MessagesPerSecMedian = MessagesPerSecMedian;
            this.MessagesPerSecAvg = MessagesPerSecAvg;
        }

        
        // copy constructor
        public MonitoringEndpointBusStatistics(MonitoringEndpointBusStatistics other)
        {
            // A null source yields all zeros, which is what MonitoringEndpointBusDetails' copy
            // constructor gets when it passes a null statistics block.
            if (other == null)
            {
                return;
            }
            this.MessagesPerSecMin = other.MessagesPerSecMin;
            this.MessagesPerSecMax = other.MessagesPerSecMax;
            this.MessagesPerSecMedian = other.MessagesPerSecMedian;
            this.MessagesPerSecAvg = other.MessagesPerSecAvg;
        }

        // clone method
        public Object Clone() {
            // The copy shares nothing with the original, since every field is a number.
            return new MonitoringEndpointBusStatistics(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.MessagesPerSecMin);
            hash.Add(this.MessagesPerSecMax);
            hash.Add(this.MessagesPerSecMedian);
            hash.Add(this.MessagesPerSecAvg);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEndpointBusStatistics other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // All four fields are value types, so no null checks are needed. float.Equals on the
            // average counts NaN as equal to NaN.
            return this.MessagesPerSecMin.Equals(other.MessagesPerSecMin)
                && this.MessagesPerSecMax.Equals(other.MessagesPerSecMax)
                && this.MessagesPerSecMedian.Equals(other.MessagesPerSecMedian)
                && this.MessagesPerSecAvg.Equals(other.MessagesPerSecAvg);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as MonitoringEndpointBusStatistics);
        } // Equals


        public override String ToString()
        {
            return MonitoringEndpointBusStatisticsSupport.Instance.ToString(this);
        } // ToString

    } // MonitoringEndpointBusStatistics

} // DradeZa.Feed.DataModel
