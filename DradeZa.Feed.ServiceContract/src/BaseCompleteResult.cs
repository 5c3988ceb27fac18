namespace DradeZa.Feed.ServiceContract
{

    using System;
    using System.Linq;

    using Omg.Types;

    using Renlarex.Types;

    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// Full result of one competitor: start, result, medal, per-member results and extensions.
    /// </summary>
    public class BaseCompleteResult : IDataTransportType,
    System.ICloneable, System.IEquatable<BaseCompleteResult>
    {

        [Key]
        [Bound(40L)]
        public string ParticipantId { get; set; } = string.Empty;

        /// <summary>
        /// Starting position of competitor.
        /// </summary>
        public BaseStart Start { get; set; }

        /// <summary>
        /// Result for one unique competitor. Could be an athlete , team, country .... etc.
        /// </summary>
        public BaseResult Result { get; set; }

        /// <summary>
        /// Medal obtained by competitor.
        /// </summary>
        public BaseCompleteResultMedalKind Medal { get; set; }

        /// <summary>
        /// Sequence of BaseTeamMembersDetailedResult associated.
        /// If the competitor is a team this result is management at team athlete level.
        /// The part of the result of the team is defined at team level.
        /// So if BaseTeam is SOLO we have one BaseResult and no members.
        /// </summary>
        public ISequence<BaseTeamMembersDetailedResult> Members { get; }

        /// <summary>
        /// Additionnal information about complete result result....
        /// </summary>
        public ISequence<BaseExtension> Details { get; }


        /// <summary>
        /// Start and Result are created empty and Medal is set to UNDEFINED. A new instance
        /// therefore has no null nested object, and Equals and GetHashCode work on it at once.
        /// </summary>
        public BaseCompleteResult() {
            Start = new BaseStart();
            Result = new BaseResult();
            Medal = BaseCompleteResultMedalKind.UNDEFINED;
            Members = new Sequence<BaseTeamMembersDetailedResult>();
            Details = new Sequence<BaseExtension>();
        }

        /// <summary>
        /// Nested objects and sequences are stored as given and shared with the caller. Start must
        /// be non-null for Equals to run.
        /// </summary>
        public BaseCompleteResult(
        string ParticipantId, 
        BaseStart Start, 
        BaseResult Result, 
        BaseCompleteResultMedalKind Medal, 
        ISequence<BaseTeamMembersDetailedResult> Members, 
        ISequence<BaseExtension> Details
        )
        {
            this.ParticipantId = ParticipantId;
            this.Start = Start;
            this.Result = Result;
            this.Medal = Medal;
            this.Members = Members;
            this.Details = Details;
        }

        /// <summary>
        /// A null source leaves Start, Result and both sequences null, and Medal at its zero value.
        /// The default constructor is not run.
        /// </summary>
        public BaseCompleteResult(BaseCompleteResult other)
        {
            if (other == null) {
                return;
            }
            ParticipantId = other.ParticipantId;
            // Start and Result are rebuilt as new objects, so the clone does not share them with
            // the source.
            Start = new BaseStart(other.Start);
            Result = new BaseResult(other.Result);
            Medal = other.Medal;
            Members = new Sequence<BaseTeamMembersDetailedResult>(other.Members.Select(element => 
            new BaseTeamMembersDetailedResult(element)));
            Details = new Sequence<BaseExtension>(other.Details.Select(element => 
            new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseCompleteResult(this);
        }

        /// <summary>
        /// Start and Result contribute their own hash codes. Members and Details add only their
        /// counts, which stays consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(ParticipantId);
            hashCode.Add(Start);
            hashCode.Add(Result);
            hashCode.Add(Medal);
            hashCode.Add(Members.Count);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseCompleteResult other)
        {
            if (other == null) {
                return false;
            }
            if (ReferenceEquals(this, other)) {
                return true;
            }
            if (ParticipantId.Equals(other.ParticipantId)) {
                // Start and Result must be non-null on this instance. The default constructor
                // ensures this, but the field constructor does not.
                if (Start.Equals(other.Start)) {
                    if (Result.Equals(other.Result)) {
                        if (Medal.Equals(other.Medal)) {
                            // Order-sensitive: the same members listed in another order make two
                            // results unequal.
                            if (Members.SequenceEqual(other.Members)) {
                                return Details.SequenceEqual(other.Details);
                            }
                        }
                    }
                }
            }
            return false;
        }

        public override bool Equals(object obj) {
            return Equals(obj as BaseCompleteResult);
        }

        public override string ToString() {
            return BaseCompleteResultSupport.Instance.ToString(this);
        }
    } // class BaseCompleteResult
} // namespace DradeZa.Feed.ServiceContract
