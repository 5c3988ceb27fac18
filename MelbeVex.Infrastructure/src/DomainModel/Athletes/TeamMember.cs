/*
 * Represents a competitor's membership in a team, with qualification and final flags,
 * participation type and entry status. Equality and hashing use the Team and Competitor pair once
 * both are set and non-transient, and use object identity otherwise. HasTeamMemberIrm reports
 * whether the status is one of four disqualification or withdrawal states.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    public class TeamMember : DomainObject<int>
    {
        private int? _cachedHashcode;
        public virtual Competitor Competitor { get; set; }
        public virtual bool IsInFinal { get; set; }
        public virtual bool IsInQualification { get; set; }
        public virtual string OsisId { get; set; }
        public virtual Category.Types ParticipationType { get; set; }
        public virtual EntryStatus Status { get; set; }
        public virtual Team Team { get; set; }

        public TeamMember() { }

        public TeamMember(Competitor competitor)
        {
            Competitor = competitor;
        }

        public TeamMember(Competitor competitor, Team team)
        {
            Competitor = competitor;
            Team = team;
        }

        public override bool Equals(object obj)
        {
            TeamMember other = obj as TeamMember;

            if (other == null)
                return false;

            // Only this instance's Competitor and Team are checked; if either is missing or
            // transient, only the very same object counts as equal.
            if (Competitor == null || Team == null || Competitor.IsTransient() || Team.IsTransient())
                return ReferenceEquals(this, other);

            return Equals(other.Team, Team) && Equals(other.Competitor, Competitor);
        }

        public override int GetHashCode()
        {
            // If we have a transient Competitor or Team, then use the default hash code
            if (!_cachedHashcode.HasValue)
                _cachedHashcode = Competitor == null || Team == null || Competitor.IsTransient() || Team.IsTransient() ? base.GetHashCode() : Competitor.GetHashCode() + Team.GetHashCode();

            return _cachedHashcode.Value;
        }

        public string GetNocCode()
        {
            // Returns null when no Competitor is set.
            return Competitor?.GetNocCode();
        }

        public virtual bool HasTeamMemberIrm()
        {
            return Status == EntryStatus.Disqualified ||
                   Status == EntryStatus.DisqualifiedForUnsportsmanlike ||
                   Status == EntryStatus.WithdrawnFinal ||
                   Status == EntryStatus.WithdrawnQualification;
        }
    }
}
