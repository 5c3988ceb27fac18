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
    /// 
    /// DOC BASE
    /// A participating unit. This can be an organizational unit or an individual.
    /// This role in a Tournament Node is identified by the ParticipantRoleId.
    /// It can be used along with the PersonId or OrganizationId to retrieve
    /// the person or organization definition this aspect the participant.
    /// This role in a tournament is also identified by the ParticipantRoleId.
    /// </summary>
    [StateInfo]
    public class Participant : IDataTransportType, ICloneable, IEquatable<Participant>
    {
        /// <summary>
        /// A string which globally identifies the durable entity.
        /// </summary>
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;
        /// <summary>
        /// If the participant id used by the publisher is different from this one,
        /// This is the ID of the participant in the source system.
        /// </summary>
        [Bound(40)]
        public string ForeignId { get; set; } = string.Empty;
        /// <summary>
        /// Source, StfTime and TimeCode are required members. The parameterless constructor always
        /// creates them, and the copy constructor copies each one through its own copy constructor.
        /// </summary>
        public BaseSource Source { get; set; }
        public StfTime StfTime { get; set; }
        public QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// Implements ParticipantRole interface in SPTS 4.2.x/4.4.0
        /// </summary>
        [Bound(40)]
        public string ParticipantRoleId { get; set; } = string.Empty;
        [Bound(40)]
        public string OrganizationId { get; set; } = string.Empty;
        /// <summary>
        /// Status and Type are set to UNDEFINED explicitly by the parameterless constructor.
        /// </summary>
        public ParticipantStatusKind Status { get; set; }
        public ParticipantTypeKind Type { get; set; }
        /// <summary>
        /// Implenents PersonSource interface in SPTS 4.2.x/4.4.0
        /// </summary>
        [Optional, Bound(10)]
        public System.String IRM { get; set; }
        /// <summary>
        /// Implements PersonSource interface in SPTS 4.2.x/4.4.0
        /// Bib number ("player number" in SPTS 4.11.x/4.12.x)
        /// </summary>
        [Optional, Bound(20)]
        public System.String Number { get; set; }
        /// <summary>
        /// Implements PersonSource interface in SPTS 4.2.x/4.4.0
        /// Indicates ordering between the competitors
        /// in a Tournament Node, when known.
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// DOC PERSON_SOURCE Holds the federation- or society-internal code that identifies this person. This value is used for qualifying competition participants.
        /// </summary>
        [Optional, Bound(32)]
        public string FederationCode { get; set; }
        /// <summary>
        /// Get-only. Only a constructor can set either sequence, so after construction callers
        /// change the contents but not the reference.
        /// </summary>
        public ISequence<BaseUniform> Uniforms { get; }
        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// The key and id strings start empty through their initializers. IRM, Number and
        /// FederationCode are optional and stay null here.
        /// </summary>
        public Participant()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            Status = ParticipantStatusKind.UNDEFINED;
            Type = ParticipantTypeKind.UNDEFINED;
            Uniforms = new Sequence<BaseUniform>();
            Details = new Sequence<BaseExtension>();
        }
        /// <summary>
        /// Stores every argument as given, including both sequences, so the instance shares them
        /// with the caller. Use the copy constructor to get an independent instance.
        /// </summary>
        public Participant(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string ParticipantId, string ForeignId, string ParticipantRoleId, string OrganizationId, ParticipantStatusKind Status, ParticipantTypeKind Type, System.String IRM, System.String Number, int Order, System.String FederationCode, ISequence<BaseUniform> Uniforms, ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ParticipantId = ParticipantId;
            this.ForeignId = ForeignId;
            this.ParticipantRoleId = ParticipantRoleId;
            this.OrganizationId = OrganizationId;
            this.Status = Status;
            this.Type = Type;
            this.IRM = IRM;
            this.Number = Number;
            this.Order = Order;
            this.FederationCode = FederationCode;
            this.Uniforms = Uniforms;
            this.Details = Details;
        }
        /// <summary>
        /// A null source returns early. The string properties then keep their empty initializer
        /// values, and the required members and both sequences remain null.
        /// </summary>
        public Participant(Participant other)
        {
            if (other == null)
            {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            ParticipantId = other.ParticipantId;
            ForeignId = other.ForeignId;
            ParticipantRoleId = other.ParticipantRoleId;
            OrganizationId = other.OrganizationId;
            Status = other.Status;
            Type = other.Type;
            IRM = other.IRM;
            Number = other.Number;
            Order = other.Order;
            FederationCode = other.FederationCode;
            // Each element is rebuilt through its own copy constructor, so the new sequences hold
            // none of the element instances the source holds.
            Uniforms = new Sequence<BaseUniform>(
                other.Uniforms.Select(element => new BaseUniform(element)));
            Details = new Sequence<BaseExtension>(
                other.Details.Select(element => new BaseExtension(element)));
        }
        public object Clone()
        {
            return new Participant(this);
        }

        /// <summary>
        /// Sequences add only their Count. Two instances whose lists have the same length but
        /// different elements hash alike, and Equals still tells them apart. Equal instances always
        /// hash alike, because equal sequences have equal counts.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(ParticipantId);
            hash.Add(ForeignId);
            hash.Add(ParticipantRoleId);
            hash.Add(OrganizationId);
            hash.Add(Status);
            hash.Add(Type);
            // HashCode.Add accepts null, so an absent IRM, Number or FederationCode hashes without
            // throwing.
            hash.Add(IRM);
            hash.Add(Number);
            hash.Add(Order);
            hash.Add(FederationCode);
            hash.Add(Uniforms.Count);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }
        public bool Equals(Participant other)
        {
            // A null argument is unequal before any member is read. The same reference is equal
            // without comparing members.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Optional strings go through Object.Equals, so null on both sides counts as equal.
            // Both sequences are compared element by element in order, so a reordered list makes
            // the instances unequal.
            return Source.Equals(other.Source)
            && StfTime.Equals(other.StfTime)
            && TimeCode.Equals(other.TimeCode)
            && ParticipantId.Equals(other.ParticipantId)
            && ForeignId.Equals(other.ForeignId)
            && ParticipantRoleId.Equals(other.ParticipantRoleId)
            && OrganizationId.Equals(other.OrganizationId)
            && Status.Equals(other.Status)
            && Type.Equals(other.Type)
            && Object.Equals(IRM, other.IRM)
            && Object.Equals(Number, other.Number)
            && Order.Equals(other.Order)
            && Object.Equals(FederationCode, other.FederationCode)
            && Uniforms.SequenceEqual(other.Uniforms)
            && Details.SequenceEqual(other.Details);
        }
        /// <summary>
        /// The as cast turns null or any other type into a false result.
        /// </summary>
        public override bool Equals(Object obj)
        {
            return Equals(obj as Participant);
        }
        public override string ToString()
        {
            return ParticipantSupport.Instance.ToString(this);
        }
    }

}
