/*
 * Reports one participant's bus traffic: kilobytes sent and received, memory usage, a master flag,
 * and two MonitoringEndpointBusStatistics blocks for send and receive rates. Each report is
 * stamped with an StfTime and a QuamemexTimeCode. ParticipantId is the only key, and
 * MonitoringEndpointBusDetailsKeyFilter carries nothing else. Equality and hashing walk every
 * field and delegate the two statistics blocks to their own member-wise Equals and GetHashCode,
 * which keeps the two consistent. Clone goes through the copy constructor, which rebuilds the time
 * and statistics objects.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    [RealTime]
    public class MonitoringEndpointBusDetails
        : IDataTransportType
        , IEquatable<MonitoringEndpointBusDetails>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

		public float KbSent { get; set; }

		public float KbReceived { get; set; }

		public float MemoryUsage { get; set; }

		public MonitoringEndpointBusStatistics SendStatistics { get; set; }

		public MonitoringEndpointBusStatistics ReceiveStatistics { get; set; }

		public bool IsMaster { get; set; }

        public MonitoringEndpointBusDetails()
        {
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            // Both statistics blocks start as zeroed objects rather than null, so Equals can call
            // them on a fresh sample.
            this.SendStatistics = new MonitoringEndpointBusStatistics();
            this.ReceiveStatistics = new MonitoringEndpointBusStatistics();
        }

        public MonitoringEndpointBusDetails(StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantId, float KbSent, float KbReceived, float MemoryUsage, MonitoringEndpointBusStatistics SendStatistics, MonitoringEndpointBusStatistics ReceiveStatistics, bool IsMaster)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.KbSent = KbSent;
            this.KbReceived = KbReceived;
            this.MemoryUsage = MemoryUsage;
            // Stored as given. Passing the same statistics object for both arguments leaves the
            // two properties pointing at one instance.
            this.SendStatistics = SendStatistics;
            this.ReceiveStatistics = ReceiveStatistics;
            this.IsMaster = IsMaster;
        }

        
        // copy constructor
        public MonitoringEndpointBusDetails(MonitoringEndpointBusDetails other)
        {
            // On null, the statistics and time properties stay null, because the parameterless
            // constructor's body does not run.
            if (other == null)
            {
                return;
            }
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ParticipantId = other.ParticipantId;
            this.KbSent = other.KbSent;
            this.KbReceived = other.KbReceived;
            this.MemoryUsage = other.MemoryUsage;
            // The statistics copy constructor tolerates null. A source whose SendStatistics is
            // null therefore yields a copy holding a zeroed block (min, max and median 0, average
            // 0.0), and that copy no longer equals the source.
            this.SendStatistics = new MonitoringEndpointBusStatistics(other.SendStatistics);
            this.ReceiveStatistics = new MonitoringEndpointBusStatistics(other.ReceiveStatistics);
            this.IsMaster = other.IsMaster;
        }

        // clone method
        public Object Clone() {
            return new MonitoringEndpointBusDetails(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.ParticipantId);
            hash.Add(KbSent);
            hash.Add(KbReceived);
            hash.Add(MemoryUsage);
            hash.Add(this.SendStatistics);
            hash.Add(this.ReceiveStatistics);
            hash.Add(IsMaster);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEndpointBusDetails other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // float.Equals treats NaN as equal to NaN, so a KbSent of NaN on both sides still
            // matches, unlike with the == operator.
            return this.StfTime.Equals(other.StfTime)
                && TimeCode.Equals(other.TimeCode)
                && ParticipantId.Equals(other.ParticipantId)
                && KbSent.Equals(other.KbSent)
                && KbReceived.Equals(other.KbReceived)
                && MemoryUsage.Equals(other.MemoryUsage)
                && SendStatistics.Equals(other.SendStatistics)
                && ReceiveStatistics.Equals(other.ReceiveStatistics)
                && IsMaster.Equals(other.IsMaster);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as MonitoringEndpointBusDetails);
        } // Equals


        public override String ToString()
        {
            return MonitoringEndpointBusDetailsSupport.Instance.ToString(this);
        } // ToString

    } // MonitoringEndpointBusDetails

} // DradeZa.Feed.DataModel
