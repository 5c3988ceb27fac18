/*
 * Carries one participant's heartbeat: its id, a time stamp kept as text and an integer cycle
 * duration. Equality and hashing cover all three fields, so two heartbeats from the same
 * participant differ when their time stamps differ. HeartbeatKeyFilter copies only the keyed
 * ParticipantId.
 */
using System; 
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    public class Heartbeat
        : IDataTransportType
        , IEquatable<Heartbeat>
        , ICloneable
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Stored as a string and never parsed; no format is checked here.
        /// </summary>
        [Bound(32)]
		public string TimeStamp { get; set; } = string.Empty;

		public int CycleDuration { get; set; }

        public Heartbeat()
        {
        }

        public Heartbeat(string ParticipantId, string TimeStamp, int CycleDuration)
        {
            this.ParticipantId = ParticipantId;
            this.TimeStamp = TimeStamp;
            this.CycleDuration = CycleDuration;
        }

        
        // copy constructor
        public Heartbeat(Heartbeat other)
        {
            // On a null source the copy keeps empty strings and a CycleDuration of zero.
            if (other == null)
            {
                return;
            }
            this.ParticipantId = other.ParticipantId;
            this.TimeStamp = other.TimeStamp;
            this.CycleDuration = other.CycleDuration;
        }

        // clone method
        public Object Clone() {
            // Returns a separate Heartbeat whose fields are strings and an int, so nothing can be
            // changed through the original.
            return new Heartbeat(this);
        }


        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.ParticipantId);
            hash.Add(this.TimeStamp);
            hash.Add(CycleDuration);
            return hash.ToHashCode();
        }

        public bool Equals(Heartbeat other) {
            
            if (other == null) return false;
            
            if (ReferenceEquals(this, other)) return true;
            
            // String comparison is ordinal and case-sensitive, so "p1" and "P1" are different
            // participants. Each string on this side must be non-null.
            return ParticipantId.Equals(other.ParticipantId)
                && TimeStamp.Equals(other.TimeStamp)
                && CycleDuration.Equals(other.CycleDuration);
        } // Equals


        public override bool Equals(object obj) {
            return Equals(obj as Heartbeat);
        } // Equals


        public override String ToString()
        {
            return HeartbeatSupport.Instance.ToString(this);
        } // ToString

    } // Heartbeat

} // DradeZa.Feed.DataModel
