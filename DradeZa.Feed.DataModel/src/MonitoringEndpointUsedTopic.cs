/*
 * Carries one monitoring record per participant and topic, stamped with an StfTime and a
 * QuamemexTimeCode. It holds message counts, optional last-send and last-receive values, an
 * optional instance count, kilobyte totals and an optional nested transmission statistic.
 * ParticipantId and TopicName are the members marked as key, and
 * MonitoringEndpointUsedTopicKeyFilter carries exactly those two. The copy constructor builds new
 * time objects and a new nested statistic, and Clone relies on it. Equals and GetHashCode cover
 * the same twelve properties, so equal records hash alike.
 */
using Omg.Types;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    [RealTimeAttribute]
    public class MonitoringEndpointUsedTopic : IDataTransportType, ICloneable, IEquatable<MonitoringEndpointUsedTopic>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// This is the first of the two key members, and the key filter copies it together with
        /// TopicName. It starts as an empty string, so a record built with the parameterless
        /// constructor can be compared without a null string.
        /// </summary>
        [Key]
        [Bound(64)]
        public string ParticipantId { get; set; } = string.Empty;
        
        [Key]
        [Bound(255)]
        public string TopicName { get; set; } = string.Empty;
        
        public ulong MessagesSent { get; set; }
        
        public ulong MessagesReceived { get; set; }
        
        /// <summary>
        /// This is nullable, and Equals treats null as different from any number, including zero.
        /// </summary>
        [Optional]
        public long? LastSent { get; set; }
        
        [Optional]
        public long? LastReceived { get; set; }
        
        [Optional]
        public ulong? InstanceCount { get; set; }
        
        public float KbSent { get; set; }
        
        public float KbReceived { get; set; }
        
        /// <summary>
        /// May be null; the copy constructor and Equals both handle that case explicitly.
        /// </summary>
        [Optional]
        public MonitoringEndpointTransmissionStatistic TransmissionStatistic { get; set; }

        /// <summary>
        /// Creates fresh time objects, so StfTime and TimeCode are non-null on a default record.
        /// TransmissionStatistic and the nullable members stay null, and the counts and sizes stay
        /// zero.
        /// </summary>
        public MonitoringEndpointUsedTopic()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
        }

        /// <summary>
        /// Stores every argument as given, including the StfTime, TimeCode and statistic
        /// references, so those objects are shared with the caller rather than copied.
        /// </summary>
        public MonitoringEndpointUsedTopic(
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string ParticipantId,
            string TopicName,
            ulong MessagesSent,
            ulong MessagesReceived,
            long? LastSent,
            long? LastReceived,
            ulong? InstanceCount,
            float KbSent,
            float KbReceived,
            MonitoringEndpointTransmissionStatistic TransmissionStatistic)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.TopicName = TopicName;
            this.MessagesSent = MessagesSent;
            this.MessagesReceived = MessagesReceived;
            this.LastSent = LastSent;
            this.LastReceived = LastReceived;
            this.InstanceCount = InstanceCount;
            this.KbSent = KbSent;
            this.KbReceived = KbReceived;
            this.TransmissionStatistic = TransmissionStatistic;
        }

        /// <summary>
        /// A null source returns at once, so only the property initializers have run and both
        /// strings are empty.
        /// </summary>
        public MonitoringEndpointUsedTopic(MonitoringEndpointUsedTopic other)
        {
            if (other == null)
                return;

            // New StfTime and QuamemexTimeCode objects are built from the source's, so the copy
            // does not hold the source's time objects. Strings are shared, which is harmless
            // because they are immutable.
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            ParticipantId = other.ParticipantId;
            TopicName = other.TopicName;
            MessagesSent = other.MessagesSent;
            MessagesReceived = other.MessagesReceived;
            LastSent = other.LastSent;
            LastReceived = other.LastReceived;
            InstanceCount = other.InstanceCount;
            KbSent = other.KbSent;
            KbReceived = other.KbReceived;
            // A null statistic stays null on the copy. Otherwise a separate
            // MonitoringEndpointTransmissionStatistic is made, so the copy owns its own instance.
            if (other.TransmissionStatistic != null)
            {
                TransmissionStatistic = new MonitoringEndpointTransmissionStatistic(other.TransmissionStatistic);
            }
        }

        public Object Clone()
        {
            return new MonitoringEndpointUsedTopic(this);
        }
        
        /// <summary>
        /// Adds all twelve properties. A non-null statistic contributes its own field-based hash
        /// through its GetHashCode override.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(ParticipantId);
            hashCode.Add(TopicName);
            hashCode.Add(MessagesSent);
            hashCode.Add(MessagesReceived);
            hashCode.Add(LastSent);
            hashCode.Add(LastReceived);
            hashCode.Add(InstanceCount);
            hashCode.Add(KbSent);
            hashCode.Add(KbReceived);
            hashCode.Add(TransmissionStatistic);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Then properties are compared in
        /// declaration order, stopping at the first difference.
        /// </summary>
        public bool Equals(MonitoringEndpointUsedTopic other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!StfTime.Equals(other.StfTime))
                return false;
            if (!TimeCode.Equals(other.TimeCode))
                return false;
            // string.Equals is an ordinal, case-sensitive comparison, so topic names "A" and "a"
            // count as different keys.
            if (!ParticipantId.Equals(other.ParticipantId))
                return false;
            if (!TopicName.Equals(other.TopicName))
                return false;
            if (!MessagesSent.Equals(other.MessagesSent))
                return false;
            if (!MessagesReceived.Equals(other.MessagesReceived))
                return false;
            // The two-argument Equals here is the static object.Equals. Two nulls give true and
            // one null gives false, so LastSent null against 5 returns false. Otherwise the boxed
            // values are compared.
            if (!Equals(LastSent, other.LastSent))
                return false;
            if (!Equals(LastReceived, other.LastReceived))
                return false;
            if (!Equals(InstanceCount, other.InstanceCount))
                return false;
            if (!KbSent.Equals(other.KbSent))
                return false;
            if (!KbReceived.Equals(other.KbReceived))
                return false;
            // object.Equals settles the null cases first. Then it calls the statistic's
            // Equals(object), which reaches its typed field-by-field comparison.
            if (!Equals(TransmissionStatistic, other.TransmissionStatistic))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MonitoringEndpointUsedTopic);
        }

        public override string ToString()
        { 
            // Formatting is delegated to the MonitoringEndpointUsedTopicSupport singleton.
            return MonitoringEndpointUsedTopicSupport .Instance. ToString(this);
        }
    }
}
