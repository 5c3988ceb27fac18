/*
 * Announces a participant on the bus by id and display name, stamped with an StfTime and a
 * QuamemexTimeCode. ParticipantId is the only key and the only field MonitoringEndpointKeyFilter
 * carries. Equality and hashing also cover the name and both time objects, so two announcements
 * from one participant at different times are unequal.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    [RealTime]
    public class MonitoringEndpoint
        : IDataTransportType
        , IEquatable<MonitoringEndpoint>
        , ICloneable
    {
        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Not marked as a key, so the key filter drops it.
        /// </summary>
        [Bound(255)]
		public string ParticipantName { get; set; } = string.Empty;

        public MonitoringEndpoint()
        {
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Unlike the copy constructor, this one stores the passed StfTime and TimeCode directly
        /// and accepts null for any argument.
        /// </summary>
        public MonitoringEndpoint(StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantId, string ParticipantName)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.ParticipantName = ParticipantName;
        }

        
        // copy constructor
        public MonitoringEndpoint(MonitoringEndpoint other)
        {
            // A null source leaves StfTime and TimeCode null, since the parameterless
            // constructor's body does not run; only the two string initializers apply.
            if (other == null)
            {
                return;
            }
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ParticipantId = other.ParticipantId;
            this.ParticipantName = other.ParticipantName;
        }

        // clone method
        public Object Clone() {
            return new MonitoringEndpoint(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.StfTime);
            hash.Add(this.TimeCode);
            hash.Add(this.ParticipantId);
            hash.Add(this.ParticipantName);
            return hash.ToHashCode();
        }

        public bool Equals(MonitoringEndpoint other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // Calls Equals on this sample's StfTime, TimeCode and strings, so all four must be
            // non-null. The strings are compared ordinally.
            return this.StfTime.Equals(other.StfTime)
                && TimeCode.Equals(other.TimeCode)
                && ParticipantId.Equals(other.ParticipantId)
                && ParticipantName.Equals(other.ParticipantName);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as MonitoringEndpoint);
        } // Equals


        public override String ToString()
        {
            return MonitoringEndpointSupport.Instance.ToString(this);
        } // ToString

    } // MonitoringEndpoint

} // DradeZa.Feed.DataModel
