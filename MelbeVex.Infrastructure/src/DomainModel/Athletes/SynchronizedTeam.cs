/*
 * Models a team competitor that carries its own name, club, nation, federation id and
 * accreditations instead of deriving them from Person objects. With no people attached, age is
 * always empty and GetAllPeople yields nothing. Club and federation queries fall back to an empty
 * string, while name and nation queries can return null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class SynchronizedTeam : Competitor
    {
        #region Properties

        /// <summary>Accreditations for CompetitionSettings (in the mean time Federations)</summary>
        public virtual IDictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> Accreditations { get; set; } =
            new Dictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation>();

        /// <summary>Club of the team</summary>
        public virtual Club Club { get; set; }

        public virtual string FederationId { get; set; }

        /// <summary>
        /// Fixed at Mixed regardless of what is assigned through the inherited setter.
        /// </summary>
        public override EventGender Gender => EventGender.Mixed;

        public virtual string ModificationIndicator { get; set; }

        public virtual string Name { get; set; }

        /// <summary>Nation of the team</summary>
        public virtual Nation Nation { get; set; }

        #endregion Properties

        #region Functions

        public override T Accept<T>(ICompetitorVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        public override T Accept<T, TU>(ICompetitorVisitor<T, TU> visitor, TU parameter)
        {
            return visitor.Visit(this, parameter);
        }

        public override Accreditation GetAccreditation(Infrastructure.DomainModel.Competition.CompetitionEvent competition)
        {
            // Keyed by the event's CompetitionSetting; a missing entry yields null, and a null
            // competition throws.
            return Accreditations.ContainsKey(competition.CompetitionSetting) ? Accreditations[competition.CompetitionSetting] : null;
        }

        public override Accreditation GetAccreditation(Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting)
        {
            return Accreditations.ContainsKey(competitionSetting) ? Accreditations[competitionSetting] : null;
        }

        public override IDictionary<Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> GetAccreditations()
        {
            // The live dictionary, so a caller's changes affect this team.
            return Accreditations;
        }

        public override string GetAge()
        {
            return string.Empty;
        }

        public override IEnumerable<Person> GetAllPeople()
        {
            // A new empty list on each call; team members are not modeled as Person objects here.
            return new List<Person>();
        }

        public override string GetClub()
        {
            return Club?.Name ?? string.Empty;
        }

        public override string GetClub2()
        {
            return Club?.Name2 ?? string.Empty;
        }

        public override string GetClubShort()
        {
            return Club?.ShortName ?? string.Empty;
        }

        public override int GetExternalId()
        {
            // The team's own Id, as with Couple.
            return Id;
        }

        public override string GetFederationId()
        {
            return FederationId ?? string.Empty;
        }

        public override string GetName()
        {
            // May be null, since Name has no fallback.
            return Name;
        }

        public override string GetNation()
        {
            // Nation-based values pass through unpadded and are null when Nation is unset, unlike
            // the club methods' empty-string fallback.
            return Nation?.LongName;
        }

        public override string GetNocCode()
        {
            return Nation?.NocCode;
        }

        public override string GetNocSortCode()
        {
            return Nation?.SortCode;
        }

        public override Competitor GetParticipatingCompetitor(Segment segment, Competitor competitor)
        {
            // Ignores both arguments and returns the team itself; GetParticipatingCompetitors
            // wraps it in a one-element list.
            return this;
        }

        public override IList<Competitor> GetParticipatingCompetitors(Segment segment)
        {
            return new List<Competitor>
            {
                this
            };
        }

        #endregion Functions
    }
}
