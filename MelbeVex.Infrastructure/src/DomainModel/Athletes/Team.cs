/*
 * Models a team competitor as a dictionary of member competitors. Each member is wrapped in a
 * TeamMember that records its discipline and whether it skates in qualification, final or both.
 * AddTeamMember fills Members. The segment queries filter Members by the segment's parent category
 * type, then by the qualification flag for non-free segments or the final flag for free ones. The
 * event-level queries gather members discipline by discipline, sorted by name, and pair each one
 * with the event's category of that type. Name, nation, club and accreditation lookups fall back
 * to null or empty strings when the referenced object is absent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    /// <summary>
    /// A team is a competitor whose members are themselves competitors, keyed by competitor so each
    /// one appears at most once.
    /// </summary>
    public class Team : Competitor
    {
        /// <summary>
        /// Source of the three club name getters below; all of them tolerate a null club.
        /// </summary>
        public virtual Club Club { get; set; }
        /// <summary>
        /// Keyed by competition setting; both GetAccreditation overloads and GetOrganization read
        /// it.
        /// </summary>
        public virtual IDictionary<CompetitionSetting, Accreditation> Accreditations { get; set; } = new Dictionary<CompetitionSetting, Accreditation>();
        public virtual int ExternalTeamId { get; set; }
        /// <summary>
        /// Fixed at Mixed whatever the members' genders are.
        /// </summary>
        public override EventGender Gender => EventGender.Mixed;
        /// <summary>
        /// Keys are compared with the competitor's own Equals and GetHashCode, so member lookups
        /// depend on competitor identity.
        /// </summary>
        public virtual IDictionary<Competitor, TeamMember> Members { get; set; } = new Dictionary<Competitor, TeamMember>();
        public virtual string ModificationIndicator { get; set; }
        public virtual string Name { get; set; }
        public virtual Nation Nation { get; set; }
        public virtual int SequenceNumber { get; set; }
        /// <summary>
        /// Stored standings for this team, kept as plain values in TeamRankLegacy.
        /// </summary>
        public virtual TeamRankLegacy TeamRankLegacy { get; set; }

        /// <summary>
        /// Double dispatch: the call to Visit is resolved against this object's static type Team.
        /// </summary>
        public override T Accept<T>(ICompetitorVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        /// <summary>
        /// Same dispatch with an extra argument passed through unchanged to the visitor.
        /// </summary>
        public override T Accept<T, TU>(ICompetitorVisitor<T, TU> visitor, TU parameter)
        {
            return visitor.Visit(this, parameter);
        }

        /// <summary>
        /// Idempotent per competitor: if already present the existing member is returned unchanged,
        /// so a different type passed later is ignored.
        /// </summary>
        public virtual TeamMember AddTeamMember(Competitor competitor, Category.Types type)
        {
            if (Members.ContainsKey(competitor))
                return Members[competitor];

            // The constructor sets the member's Team back-reference to this team, which
            // TeamMember's equality and hash code then use.
            var teamMember = new TeamMember(competitor, this)
            {
                ParticipationType = type
            };

            // No duplicate key reaches Add, because the lookup above returned early for any
            // competitor already present.
            Members.Add(competitor, teamMember);

            return teamMember;
        }

        /// <summary>
        /// The event's CompetitionSetting is the dictionary key, so two events sharing a setting
        /// share one accreditation.
        /// </summary>
        public override Accreditation GetAccreditation([DisallowNull] CompetitionEvent competition)
        {
            // Returns null rather than throwing when the team has no accreditation for this
            // setting.
            if (!Accreditations.ContainsKey(competition.CompetitionSetting))
                return null;

            return Accreditations[competition.CompetitionSetting];
        }

        public override Accreditation GetAccreditation([DisallowNull] CompetitionSetting competitionSetting)
        {
            if (!Accreditations.ContainsKey(competitionSetting))
                return null;

            return Accreditations[competitionSetting];
        }

        /// <summary>
        /// Hands back the stored dictionary itself, so changes made by the caller change the team's
        /// accreditations.
        /// </summary>
        public override IDictionary<CompetitionSetting, Accreditation> GetAccreditations()
        {
            return Accreditations;
        }

        /// <summary>
        /// A team has no age, so the empty string is returned.
        /// </summary>
        public override string GetAge()
        {
            return string.Empty;
        }

        public override IEnumerable<Person> GetAllPeople()
        {
            // Flattens every member's people; a pair or dance couple member contributes more than
            // one person.
            return Members.SelectMany(competitor => competitor.Key.GetAllPeople());
        }

        public override string GetClub()
        {
            return Club?.Name ?? string.Empty;
        }

        public override string GetClub2()
        {
            return Club?.Name2 ?? string.Empty;
        }

        /// <summary>
        /// Unlike GetClub and GetClub2, this yields null rather than an empty string when there is
        /// no club.
        /// </summary>
        public override string GetClubShort()
        {
            return Club?.ShortName;
        }

        /// <summary>
        /// For example, ExternalTeamId 0 with Id 42 returns 42, and ExternalTeamId 7 returns 7.
        /// </summary>
        public override int GetExternalId()
        {
            // Prefers the external team id when it is positive, so zero or negative falls back to
            // the persistent Id.
            return this.ExternalTeamId > 0 ? this.ExternalTeamId : this.Id;
        }

        /// <summary>
        /// Teams carry no federation id here, so the result is always empty.
        /// </summary>
        public override string GetFederationId()
        {
            return string.Empty;
        }

        public override string GetName()
        {
            // A team without its own name is shown by its nation's long name, which may itself be
            // null.
            return !string.IsNullOrEmpty(Name)
                ? Name
                : GetNation();
        }

        /// <summary>
        /// Null when no nation is set; GetName passes that null through for an unnamed team.
        /// </summary>
        public override string GetNation()
        {
            return Nation?.LongName;
        }

        /// <summary>
        /// Both NOC codes are null when Nation is unset.
        /// </summary>
        public override string GetNocCode()
        {
            return this.Nation?.NocCode;
        }

        public override string GetNocSortCode()
        {
            return this.Nation?.SortCode;
        }

        public virtual string GetOrganization(CompetitionEvent competitionEvent)
        {
            // Null when the event's setting has no accreditation or the accreditation has no id;
            // the length test below is then false and the result is empty.
            var accreditation = GetAccreditation(competitionEvent)?.AccreditationId;

            // Only accreditation ids of at least 15 characters carry the organization; characters
            // 12 to 14 are taken, e.g. a 15-character id yields its last three.
            return accreditation?.Length >= 15 ? accreditation.Substring(12, 3) : String.Empty;
        }

        /// <summary>
        /// A null competitor matches any member of the discipline; otherwise only that competitor
        /// is considered.
        /// </summary>
        public override Competitor GetParticipatingCompetitor(Segment segment, Competitor competitor)
        {
            // Members are first narrowed to the discipline of the segment's parent category.
            IEnumerable<KeyValuePair<Competitor, TeamMember>> participatingCompetitors = Members
                .Where(member => member.Value.ParticipationType == segment.ParentCategory.Type);

            // Equality here is the competitor's own Equals, applied to each key in turn.
            if (competitor != null)
                participatingCompetitors = participatingCompetitors.Where(member => member.Key.Equals(competitor));

            // Non-free segments read qualification membership, free segments read final
            // membership.
            if (!segment.IsFreeSegment())
            {
                // The first match follows the dictionary's enumeration order, which is not sorted
                // by name or any other key.
                KeyValuePair<Competitor, TeamMember> participatingCompetitorsInQualification =
                    participatingCompetitors.FirstOrDefault(member => member.Value.IsInQualification);

                // FirstOrDefault on a key/value pair yields a default pair when nothing matches,
                // so Key is null then.
                return participatingCompetitorsInQualification.Key;
            }
            else
            {
                // In a free segment a member counts only when IsInFinal is set, whatever its
                // qualification flag.
                KeyValuePair<Competitor, TeamMember> participatingCompetitorsInFinal =
                    participatingCompetitors.FirstOrDefault(member => member.Value.IsInFinal);

                return participatingCompetitorsInFinal.Key;
            }
        }

        /// <summary>
        /// Like GetParticipatingCompetitor without a competitor filter, but returns every match as
        /// a new list, which is empty when none match.
        /// </summary>
        public override IList<Competitor> GetParticipatingCompetitors(Segment segment)
        {
            IEnumerable<KeyValuePair<Competitor, TeamMember>> participatingCompetitors = Members
                .Where(member => member.Value.ParticipationType == segment.ParentCategory.Type);

            if (!segment.IsFreeSegment())
            {
                IList<Competitor> participatingCompetitorsInQualification =
                    participatingCompetitors
                    .Where(pair => pair.Value.IsInQualification)
                    .Select(pair => pair.Key)
                    .ToList();

                return participatingCompetitorsInQualification;
            }
            else
            {
                IList<Competitor> participatingCompetitorsInFinal =
                    participatingCompetitors
                    .Where(pair => pair.Value.IsInFinal)
                    .Select(pair => pair.Key)
                    .ToList();

                return participatingCompetitorsInFinal;
            }
        }

        /// <summary>
        /// Same filtering as GetParticipatingCompetitor, returning the TeamMember wrapper instead
        /// of the competitor key.
        /// </summary>
        public virtual TeamMember GetParticipatingTeamMember(Segment segment, Competitor competitor)
        {
            IEnumerable<KeyValuePair<Competitor, TeamMember>> participatingCompetitors = Members
                .Where(member => member.Value.ParticipationType == segment.ParentCategory.Type);

            if (competitor != null)
                participatingCompetitors = participatingCompetitors.Where(member => member.Key.Equals(competitor));

            if (!segment.IsFreeSegment())
            {
                KeyValuePair<Competitor, TeamMember> participatingCompetitorsInQualification =
                    participatingCompetitors.FirstOrDefault(member => member.Value.IsInQualification);

                // As above, no match gives a null TeamMember rather than an exception.
                return participatingCompetitorsInQualification.Value;
            }
            else
            {
                KeyValuePair<Competitor, TeamMember> participatingCompetitorsInFinal =
                    participatingCompetitors.FirstOrDefault(member => member.Value.IsInFinal);

                return participatingCompetitorsInFinal.Value;
            }
        }

        /// <summary>
        /// Returns the TeamMember wrappers of the selection GetParticipatingCompetitors makes, in
        /// the same dictionary order.
        /// </summary>
        public virtual IList<TeamMember> GetParticipatingTeamMembers(Segment segment)
        {
            IEnumerable<KeyValuePair<Competitor, TeamMember>> participatingCompetitors = Members
                .Where(member => member.Value.ParticipationType == segment.ParentCategory.Type);

            if (!segment.IsFreeSegment())
            {
                IList<TeamMember> participatingCompetitorsInQualification =
                    participatingCompetitors
                    .Where(pair => pair.Value.IsInQualification)
                    .Select(pair => pair.Value)
                    .ToList();

                return participatingCompetitorsInQualification;
            }
            else
            {
                IList<TeamMember> participatingCompetitorsInFinal =
                    participatingCompetitors
                    .Where(pair => pair.Value.IsInFinal)
                    .Select(pair => pair.Value)
                    .ToList();

                return participatingCompetitorsInFinal;
            }
        }

        /// <summary>
        /// Each pair's Category is the event's category matching the member's discipline, or null
        /// if the event has none of that type.
        /// </summary>
        public virtual IEnumerable<KeyValuePair<TeamMember, Category>> GetParticipatingTeamMembers(CompetitionEvent competitionEvent)
        {
            var participatingCompetitors = new List<KeyValuePair<TeamMember, Category>>();

            // Order of disciplines here fixes the order of the result: men, ladies, pairs, ice
            // dance.
            participatingCompetitors.AddRange(GetParticipatingMembers(competitionEvent, Category.Types.Men));
            participatingCompetitors.AddRange(GetParticipatingMembers(competitionEvent, Category.Types.Ladies));
            participatingCompetitors.AddRange(GetParticipatingMembers(competitionEvent, Category.Types.Pairs));
            participatingCompetitors.AddRange(GetParticipatingMembers(competitionEvent, Category.Types.IceDance));

            return participatingCompetitors;
        }

        /// <summary>
        /// One discipline only; the category paired by GetParticipatingMembers is dropped and just
        /// the members are kept.
        /// </summary>
        public virtual IEnumerable<TeamMember> GetParticipatingTeamMembers(CompetitionEvent competitionEvent, Category.Types categoryType)
        {
            var participatingCompetitors = new List<KeyValuePair<TeamMember, Category>>();

            participatingCompetitors.AddRange(GetParticipatingMembers(competitionEvent, categoryType));

            return participatingCompetitors.Select(pair => pair.Key);
        }

        /// <summary>
        /// Lists all members grouped in the same discipline order, without the name sort or the
        /// qualification/final filter; a member whose type is none of these four is not returned.
        /// </summary>
        public virtual IEnumerable<TeamMember> GetTeamMembers()
        {
            var members = new List<TeamMember>();

            members.AddRange(GetTeamMembers(Category.Types.Men));
            members.AddRange(GetTeamMembers(Category.Types.Ladies));
            members.AddRange(GetTeamMembers(Category.Types.Pairs));
            members.AddRange(GetTeamMembers(Category.Types.IceDance));

            return members;
        }

        /// <summary>
        /// A lazy iterator: Members is read when the result is enumerated, not when this is called,
        /// so later additions show up.
        /// </summary>
        public virtual IEnumerable<TeamMember> GetTeamMembers(Category.Types categoryType)
        {
            var participatingCompetitors = Members
                .Where(member => member.Value.ParticipationType == categoryType);

            foreach (var competitor in participatingCompetitors)
            {
                yield return competitor.Value;
            }
        }

        private IEnumerable<KeyValuePair<TeamMember, Category>> GetParticipatingMembers(CompetitionEvent competitionEvent, Category.Types categoryType)
        {
            // Sorted by name before filtering so each discipline's members come out
            // alphabetically; members in neither qualification nor final are left out.
            List<KeyValuePair<Competitor, TeamMember>> participatingCompetitors = Members
                .OrderBy(pair => pair.Key.GetName())
                .Where(member => member.Value.ParticipationType == categoryType && (member.Value.IsInFinal || member.Value.IsInQualification))
                .ToList();

            // The ToList above fixes the sorted, filtered snapshot once enumeration starts; the
            // category search then runs per member.
            foreach (KeyValuePair<Competitor, TeamMember> competitor in participatingCompetitors)
            {
                // Category is null when the event has no category of this member's type.
                Category category = competitionEvent.Categories.FirstOrDefault(category => category.Type == competitor.Value.ParticipationType);

                // The TeamMember is the key and its category the value, the reverse of the Members
                // dictionary's layout.
                yield return new KeyValuePair<TeamMember, Category>(competitor.Value, category);
            }
        }
    }
}
