/*
 * Carries a ping message identified by two key members, SourceId and MessageId, and stamped with
 * StfTime and QuamemexTimeCode. Copying builds new time objects and shares the strings, and Clone
 * goes through that copy constructor. Equals and GetHashCode both cover all four properties, so
 * equal pings hash alike. ToString defers to PingSupport.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    [RealTimeAttribute]
    public class Ping : IDataTransportType, ICloneable, IEquatable<Ping>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// SourceId and MessageId together form the key, and PingKeyFilter carries exactly these
        /// two.
        /// </summary>
        [Key]
        [Bound(128)]
        public string SourceId { get; set; } = string.Empty;
        
        [Key]
        [Bound(64)]
        public string MessageId { get; set; } = string.Empty;

        /// <summary>
        /// Creates new time objects so neither is null on a default ping; both keys start empty.
        /// </summary>
        public Ping()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// The time objects passed in are stored by reference, not copied.
        /// </summary>
        public Ping(
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string SourceId,
            string MessageId)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.SourceId = SourceId;
            this.MessageId = MessageId;
        }

        /// <summary>
        /// A null source returns early, leaving only the empty-string initializers applied.
        /// </summary>
        public Ping(Ping other)
        {
            if (other == null)
                return;

            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            SourceId = other.SourceId;
            MessageId = other.MessageId;
        }

        public Object Clone()
        {
            return new Ping(this);
        }
        
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(SourceId);
            hashCode.Add(MessageId);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Then the time values and both keys
        /// must match, with the strings compared ordinally.
        /// </summary>
        public bool Equals(Ping other)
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

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Ping);
        }

        public override string ToString()
        { 
            return PingSupport .Instance. ToString(this);
        }
    }
}
