using System;
using Omg.Types;
using Renlarex.Types;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Defines the StateInfo payload for participants. This includes players, teams, hosts and so on.
    /// In theory, a participant can be associated with a person or organization or neither and still be valid.
    /// In practice, the typical use case is for there to be one and only one person or organization association.
    /// Participants are global configuration managed entirely by SPS or an upstream master data manager.
    /// Eac participants has a globally unique id. In DDS lingo, the participantId is the key which means
    /// that a given feed can only know about one "latest" version of a particular participant.
    /// Participants may be referenced in competitors, conatins, etc. If an id is referenced but that id 
    /// has not been published, the receiving party may emit a warning but should not consider it as a 
    /// fatal error since messages can arrive out of order and the query and updates of referential integrity
    /// is beyond the scope of this protocol. 
    /// </summary>
    [StateInfo]
    public class ParticipantRole : IDataTransportType, ICloneable, IEquatable<ParticipantRole>
    {
        /// <summary>
        /// SPS-local ID of the record.
        /// </summary>
        [Key]
        [Bound(40)]
        public string ParticipantRoleId { get; set; } = string.Empty;
        /// <summary>
        /// A string which globally identifies the durable entity.
        /// </summary>
        [Bound(80)]
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// The parameterless constructor always creates Source, StfTime and TimeCode, and Details
        /// starts as an empty sequence.
        /// </summary>
        public BaseSource Source { get; set; }
        public StfTime StfTime { get; set; }
        public QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// Get-only. Only a constructor sets the sequence reference itself.
        /// </summary>
        public ISequence<BaseCodeValue> Details { get; }

        public ParticipantRole()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Details = new Sequence<BaseCodeValue>();
        }
        /// <summary>
        /// Keeps the caller's references, Details included, without copying any of them.
        /// </summary>
        public ParticipantRole(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantRoleId, string Name, ISequence<BaseCodeValue> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantRoleId = ParticipantRoleId;
            this.Name = Name;
            this.Details = Details;
        }
        /// <summary>
        /// A null source returns early. ParticipantRoleId and Name stay empty, and every other
        /// member is null.
        /// </summary>
        public ParticipantRole(ParticipantRole other)
        {
            if (other == null)
            {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            ParticipantRoleId = other.ParticipantRoleId;
            Name = other.Name;
            // Elements are rebuilt one by one, so the copy and the original share no BaseCodeValue
            // instance.
            Details = new Sequence<BaseCodeValue>(
                other.Details.Select(element => new BaseCodeValue(element)));
        }
        public object Clone()
        {
            return new ParticipantRole(this);
        }

        /// <summary>
        /// Details adds only its count. Equal roles still hash alike, since equal sequences have
        /// equal length.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(ParticipantRoleId);
            hash.Add(Name);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }
        public bool Equals(ParticipantRole other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Details must match element by element and in the same order. The same codes in
            // another order make the roles unequal.
            return Source.Equals(other.Source)
            && StfTime.Equals(other.StfTime)
            && TimeCode.Equals(other.TimeCode)
            && ParticipantRoleId.Equals(other.ParticipantRoleId)
            && Name.Equals(other.Name)
            && Details.SequenceEqual(other.Details);
        }
        public override bool Equals(Object obj)
        {
            return Equals(obj as ParticipantRole);
        }
        public override string ToString()
        {
            return ParticipantRoleSupport.Instance.ToString(this);
        }
    }

}
