/*
 * Describes one team member's detailed result as a transport type: a ParticipantId key, a
 * participant type, start and result parts, a medal, nested member results and extension details.
 * Unlike BaseStat, its parts are not marked optional. The default constructor fills Start and
 * Result and sets both kinds to UNDEFINED, and the copy constructor copies them without null
 * checks. Hashing counts the Members and Details sequences while Equals compares them element by
 * element, and ToString goes through BaseTeamMembersDetailedResultSupport.Instance.
 */
using System;
using System.Linq;
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// The detailed result of a team member, keyed by ParticipantId, with start, result, medal and member results.
    /// Written from the members that BaseTeamMembersDetailedResultPlugin describes and BaseTeamMembersDetailedResultUnmanaged reads and writes.
    /// </summary>
    public class BaseTeamMembersDetailedResult : IDataTransportType, System.ICloneable, System.IEquatable<BaseTeamMembersDetailedResult>
    {
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public BaseTeamMembersDetailedResultParticipantTypeKind ParticipantType { get; set; }

        public BaseStart Start { get; set; }

        public BaseResult Result { get; set; }

        public BaseCompleteResultMedalKind Medal { get; set; }

        public Omg.Types.ISequence<BaseDetailedResult> Members { get; }

        public Omg.Types.ISequence<BaseExtension> Details { get; }

        public BaseTeamMembersDetailedResult()
        {
            ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.UNDEFINED;
            // Start and Result are created here, so a default-built value holds objects for both.
            // The copy constructor passes them straight to the BaseStart and BaseResult copy
            // constructors.
            Start = new BaseStart();
            Result = new BaseResult();
            Medal = BaseCompleteResultMedalKind.UNDEFINED;
            Members = new Renlarex.Types.Sequence<BaseDetailedResult>();
            Details = new Renlarex.Types.Sequence<BaseExtension>();
        }

        /// <summary>
        /// Keeps the given references, so Start, Result and both sequences stay shared with the
        /// caller.
        /// </summary>
        public BaseTeamMembersDetailedResult(
            string ParticipantId,
            BaseTeamMembersDetailedResultParticipantTypeKind ParticipantType,
            BaseStart Start,
            BaseResult Result,
            BaseCompleteResultMedalKind Medal,
            Omg.Types.ISequence<BaseDetailedResult> Members,
            Omg.Types.ISequence<BaseExtension> Details)
        {
            this.ParticipantId = ParticipantId;
            this.ParticipantType = ParticipantType;
            this.Start = Start;
            this.Result = Result;
            this.Medal = Medal;
            this.Members = Members;
            this.Details = Details;
        }

        public BaseTeamMembersDetailedResult(BaseTeamMembersDetailedResult other)
        {
            // A null source returns before any copy, so only the ParticipantId initializer has
            // run.
            if (other is null)
            {
                return;
            }

            ParticipantId = other.ParticipantId;
            ParticipantType = other.ParticipantType;
            Start = new BaseStart(other.Start);
            Result = new BaseResult(other.Result);
            Medal = other.Medal;
            // Members are deep-copied through the BaseDetailedResult copy constructor and keep
            // their order, which SequenceEqual relies on.
            Members = new Renlarex.Types.Sequence<BaseDetailedResult>(other.Members.Select(element => new BaseDetailedResult(element)));
            Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new BaseTeamMembersDetailedResult(this);
        }

        /// <summary>
        /// Sequences add only their length, which keeps the hash in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(ParticipantId);
            hashCode.Add(ParticipantType);
            hashCode.Add(Start);
            hashCode.Add(Result);
            hashCode.Add(Medal);
            // A team with three members and no details adds 3 and 0 here. Another team with three
            // different members hashes alike, and only Equals separates the two.
            hashCode.Add(Members.Count);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(BaseTeamMembersDetailedResult other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The two kinds compare through their own Equals, Start and Result go through
            // object.Equals, and Members must match both in count and in order.
            return ParticipantId.Equals(other.ParticipantId)
                && ParticipantType.Equals(other.ParticipantType)
                && object.Equals(Start, other.Start)
                && object.Equals(Result, other.Result)
                && Medal.Equals(other.Medal)
                && Members.SequenceEqual(other.Members)
                && Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BaseTeamMembersDetailedResult);
        }

        public override string ToString()
        {
            return BaseTeamMembersDetailedResultSupport.Instance.ToString(this);
        }
    }
}
