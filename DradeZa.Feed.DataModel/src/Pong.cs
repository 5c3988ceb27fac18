/*
 * Carries a pong message keyed by three members: SourceId, MessageId and TargetId. It also holds
 * two long values for a ping's send and reception time, and is stamped with StfTime and
 * QuamemexTimeCode. The copy constructor makes new time objects and copies the rest as values or
 * shared immutable strings, and Clone relies on it. Equals and GetHashCode cover the same seven
 * properties, and ToString defers to PongSupport.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    [RealTimeAttribute]
    public class Pong : IDataTransportType, ICloneable, IEquatable<Pong>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(128)]
        public string SourceId { get; set; } = string.Empty;
        
        [Key]
        [Bound(64)]
        public string MessageId { get; set; } = string.Empty;
        
        /// <summary>
        /// This third key member goes beyond the two that Ping has; PongKeyFilter carries all
        /// three.
        /// </summary>
        [Key]
        [Bound(128)]
        public string TargetId { get; set; } = string.Empty;
        
        /// <summary>
        /// A plain long with no unit or range check here; Equals compares it exactly, and it is not
        /// part of the key.
        /// </summary>
        public long PingSendTime { get; set; }
        
        public long PingReceptionTime { get; set; }

        /// <summary>
        /// Creates new time objects; the keys start empty and both times start at zero.
        /// </summary>
        public Pong()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Stores the arguments as given, so the time objects are shared with the caller, not
        /// copied.
        /// </summary>
        public Pong(
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string SourceId,
            string MessageId,
            string TargetId,
            long PingSendTime,
            long PingReceptionTime)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.SourceId = SourceId;
            this.MessageId = MessageId;
            this.TargetId = TargetId;
            this.PingSendTime = PingSendTime;
            this.PingReceptionTime = PingReceptionTime;
        }

        /// <summary>
        /// A null source returns early with only the initializers applied. Otherwise new time
        /// objects are built and the five remaining members are copied.
        /// </summary>
        public Pong(Pong other)
        {
            if (other == null)
                return;

            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            SourceId = other.SourceId;
            MessageId = other.MessageId;
            TargetId = other.TargetId;
            PingSendTime = other.PingSendTime;
            PingReceptionTime = other.PingReceptionTime;
        }

        public Object Clone()
        {
            return new Pong(this);
        }
        
        /// <summary>
        /// Includes the two non-key times, matching Equals, which also compares them, so two pongs
        /// with equal keys but different times are distinct values.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(SourceId);
            hashCode.Add(MessageId);
            hashCode.Add(TargetId);
            hashCode.Add(PingSendTime);
            hashCode.Add(PingReceptionTime);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Then properties are checked in
        /// order, stopping at the first difference.
        /// </summary>
        public bool Equals(Pong other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!StfTime.Equals(other.StfTime))
                return false;
            if (!TimeCode.Equals(other.TimeCode))
                return false;
            if (!SourceId.Equals(other.SourceId))
                return false;
            if (!MessageId.Equals(other.MessageId))
                return false;
            if (!TargetId.Equals(other.TargetId))
                return false;
            if (!PingSendTime.Equals(other.PingSendTime))
                return false;
            if (!PingReceptionTime.Equals(other.PingReceptionTime))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Pong);
        }

        public override string ToString()
        { 
            return PongSupport .Instance. ToString(this);
        }
    }
}
