/*
 * Carries a participant heartbeat, stamped with StfTime and QuamemexTimeCode. It holds the
 * participant's Id, which is its only key member, and a LastSend string. The copy constructor
 * builds new time objects and shares the immutable strings, and Clone uses it. Equals and
 * GetHashCode cover the same four properties, and ToString defers to a support singleton.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    [StateInfoAttribute]
    public class ParticipantHeartbeat : IDataTransportType, ICloneable, IEquatable<ParticipantHeartbeat>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(128)]
        public string Id { get; set; } = string.Empty;
        
        /// <summary>
        /// This is a string, not a number, and Equals compares it ordinally, just as it does Id.
        /// </summary>
        [Bound(255)]
        public string LastSend { get; set; } = string.Empty;

        /// <summary>
        /// Creates fresh time objects; Id and LastSend start empty from their initializers.
        /// </summary>
        public ParticipantHeartbeat()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Stores the given time objects by reference, so they are shared with the caller.
        /// </summary>
        public ParticipantHeartbeat(
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string Id,
            string LastSend)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.Id = Id;
            this.LastSend = LastSend;
        }

        /// <summary>
        /// A null source returns at once with only the initializers applied. Otherwise new time
        /// objects are built from the source's.
        /// </summary>
        public ParticipantHeartbeat(ParticipantHeartbeat other)
        {
            if (other == null)
                return;

            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            Id = other.Id;
            LastSend = other.LastSend;
        }

        public Object Clone()
        {
            return new ParticipantHeartbeat(this);
        }
        
        /// <summary>
        /// Hashes the same four properties that Equals compares, keeping equal heartbeats on equal
        /// hashes.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(Id);
            hashCode.Add(LastSend);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Otherwise all four properties must
        /// match, checked in order.
        /// </summary>
        public bool Equals(ParticipantHeartbeat other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!StfTime.Equals(other.StfTime))
                return false;
            if (!TimeCode.Equals(other.TimeCode))
                return false;
            if (!Id.Equals(other.Id))
                return false;
            if (!LastSend.Equals(other.LastSend))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ParticipantHeartbeat);
        }

        public override string ToString()
        { 
            return ParticipantHeartbeatSupport .Instance. ToString(this);
        }
    }

}
