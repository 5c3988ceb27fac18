/*
 * Describes one participant's configuration, stamped with StfTime and QuamemexTimeCode. It holds
 * identity and naming strings, domain, environment, failover settings and a participant type. It
 * also holds four ordered sequences: partitions, topic settings, data-contract settings and
 * remote-command channel settings. Id is the only key member and the one
 * ParticipantConfigurationKeyFilter carries. The copy constructor rebuilds each sequence, and
 * Clone uses it. Equals compares sequences element by element, while GetHashCode uses only their
 * lengths, so instances that differ only inside equally long sequences share a hash.
 */
using Omg.Types;
using System;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    [StateInfoAttribute]
    public class ParticipantConfiguration : IDataTransportType, ICloneable, IEquatable<ParticipantConfiguration>
    {
        public StfTime StfTime { get; set; }
        
        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(128)]
        public string Id { get; set; } = string.Empty;
        
        public int DomainId { get; set; }
        
        [Bound(16)]
        public string EventCode { get; set; } = string.Empty;
        
        [Bound(16)]
        public string SportCode { get; set; } = string.Empty;
        
        public int FailoverStratum { get; set; }
        
        /// <summary>
        /// This is the one optional string. It has no initializer, so it is null on a default
        /// instance, and Equals compares it through object.Equals, which accepts null.
        /// </summary>
        [Optional, Bound(255)]
        public string FailoverGroupName { get; set; }
        
        [Bound(255)]
        public string ParticipantName { get; set; } = string.Empty;
        
        /// <summary>
        /// The four sequences are get-only: their contents can change, but the sequence objects
        /// themselves are set only by the constructors.
        /// </summary>
        [Bound(32)]
        public ISequence<string> Partitions { get; }
        
        public ISequence<TopicConfiguration> TopicConfigurations { get; }
        
        [Bound(64)]
        public ISequence<DataContractConfiguration> DataContractConfigurations { get; }
        
        public int Environment { get; set; }
        
        public ParticipantTypeKind ParticipantType { get; set; }
        
        [Bound(16)]
        public string DisciplineCode { get; set; } = string.Empty;
        
        [Bound(64)]
        public ISequence<RemoteCommandChannelConfiguration> RemoteCommandConfiguration { get; }

        /// <summary>
        /// Gives each sequence a new, empty Renlarex.Types.Sequence and sets ParticipantType to
        /// UNDEFINED. FailoverGroupName stays null and the other strings stay empty.
        /// </summary>
        public ParticipantConfiguration()
        {
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Partitions = new Renlarex.Types.Sequence<string>();
            TopicConfigurations = new Renlarex.Types.Sequence<TopicConfiguration>();
            DataContractConfigurations = new Renlarex.Types.Sequence<DataContractConfiguration>();
            ParticipantType = ParticipantTypeKind.UNDEFINED;
            RemoteCommandConfiguration = new Renlarex.Types.Sequence<RemoteCommandChannelConfiguration>();
        }

        /// <summary>
        /// The parameter order differs from the property order: Id follows
        /// DataContractConfigurations, so positional callers must follow this list. All arguments,
        /// sequences included, are stored by reference.
        /// </summary>
        public ParticipantConfiguration(
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            int DomainId,
            int FailoverStratum,
            string FailoverGroupName,
            string ParticipantName,
            ISequence<string> Partitions,
            ISequence<TopicConfiguration> TopicConfigurations,
            ISequence<DataContractConfiguration> DataContractConfigurations,
            string Id,
            string EventCode,
            string SportCode,
            int Environment,
            ParticipantTypeKind ParticipantType,
            string DisciplineCode,
            ISequence<RemoteCommandChannelConfiguration> RemoteCommandConfiguration)
        {
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.DomainId = DomainId;
            this.FailoverStratum = FailoverStratum;
            this.FailoverGroupName = FailoverGroupName;
            this.ParticipantName = ParticipantName;
            this.Partitions = Partitions;
            this.TopicConfigurations = TopicConfigurations;
            this.DataContractConfigurations = DataContractConfigurations;
            this.Id = Id;
            this.EventCode = EventCode;
            this.SportCode = SportCode;
            this.Environment = Environment;
            this.ParticipantType = ParticipantType;
            this.DisciplineCode = DisciplineCode;
            this.RemoteCommandConfiguration = RemoteCommandConfiguration;
        }

        /// <summary>
        /// A null source returns at once, leaving only the property initializers applied.
        /// </summary>
        public ParticipantConfiguration(ParticipantConfiguration other)
        {
            if (other == null)
                return;

            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            DomainId = other.DomainId;
            FailoverStratum = other.FailoverStratum;
            FailoverGroupName = other.FailoverGroupName;
            ParticipantName = other.ParticipantName;
            // Partitions gets a new sequence holding the same strings. The three sequences below
            // go further and build each element with its own copy constructor, so the copy shares
            // no element object with the source.
            Partitions = new Renlarex.Types.Sequence<string>(other.Partitions);
            TopicConfigurations = new Renlarex.Types.Sequence<TopicConfiguration>(other.TopicConfigurations.Select(element => new TopicConfiguration(element)));
            DataContractConfigurations = new Renlarex.Types.Sequence<DataContractConfiguration>(other.DataContractConfigurations.Select(element => new DataContractConfiguration(element)));
            Id = other.Id;
            EventCode = other.EventCode;
            SportCode = other.SportCode;
            Environment = other.Environment;
            ParticipantType = other.ParticipantType;
            DisciplineCode = other.DisciplineCode;
            RemoteCommandConfiguration = new Renlarex.Types.Sequence<RemoteCommandChannelConfiguration>(other.RemoteCommandConfiguration.Select(element => new RemoteCommandChannelConfiguration(element)));
        }

        public Object Clone()
        {
            return new ParticipantConfiguration(this);
        }
        
        /// <summary>
        /// Scalars and strings are mixed in directly, but each sequence contributes only its Count.
        /// Two configurations with three partitions each, differing in one partition name, hash
        /// alike yet are not Equal. Equal sequences always have equal counts, so equal instances
        /// still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            hashCode.Add(StfTime);
            hashCode.Add(TimeCode);
            hashCode.Add(DomainId);
            hashCode.Add(FailoverStratum);
            hashCode.Add(FailoverGroupName);
            hashCode.Add(ParticipantName);
            hashCode.Add(Partitions.Count);
            hashCode.Add(TopicConfigurations.Count);
            hashCode.Add(DataContractConfigurations.Count);
            hashCode.Add(Id);
            hashCode.Add(EventCode);
            hashCode.Add(SportCode);
            hashCode.Add(Environment);
            hashCode.Add(ParticipantType);
            hashCode.Add(DisciplineCode);
            hashCode.Add(RemoteCommandConfiguration.Count);
            return hashCode.ToHashCode();
        }
        
        /// <summary>
        /// Null gives false and the same reference gives true. Then members are checked in the
        /// order below, stopping at the first mismatch.
        /// </summary>
        public bool Equals(ParticipantConfiguration other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (!StfTime.Equals(other.StfTime))
                return false;
            if (!TimeCode.Equals(other.TimeCode))
                return false;
            if (!DomainId.Equals(other.DomainId))
                return false;
            if (!FailoverStratum.Equals(other.FailoverStratum))
                return false;
            // Uses the static object.Equals because FailoverGroupName may be null; two nulls count
            // as equal.
            if (!Equals(FailoverGroupName, other.FailoverGroupName))
                return false;
            if (!ParticipantName.Equals(other.ParticipantName))
                return false;
            // SequenceEqual requires the same length and equal elements at each position, so the
            // same partitions in a different order make two configurations unequal.
            if (!Partitions.SequenceEqual(other.Partitions))
                return false;
            if (!TopicConfigurations.SequenceEqual(other.TopicConfigurations))
                return false;
            if (!DataContractConfigurations.SequenceEqual(other.DataContractConfigurations))
                return false;
            if (!Id.Equals(other.Id))
                return false;
            if (!EventCode.Equals(other.EventCode))
                return false;
            if (!SportCode.Equals(other.SportCode))
                return false;
            if (!Environment.Equals(other.Environment))
                return false;
            if (!ParticipantType.Equals(other.ParticipantType))
                return false;
            if (!DisciplineCode.Equals(other.DisciplineCode))
                return false;
            if (!RemoteCommandConfiguration.SequenceEqual(other.RemoteCommandConfiguration))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ParticipantConfiguration);
        }

        public override string ToString()
        { 
            // The text form comes from the ParticipantConfigurationSupport singleton.
            return ParticipantConfigurationSupport .Instance. ToString(this);
        }
    }
}
