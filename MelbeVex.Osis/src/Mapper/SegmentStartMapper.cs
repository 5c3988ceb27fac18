/*
 * Links a stored segment to an OSIS segment-start feed. In one session and transaction, it loads
 * the segment by its OSIS id and copies OSIS ids onto the category's entries by accreditation id.
 * For team events it also copies ids and status onto team members. It then saves the segment and
 * runs checks that only log missing ids, count mismatches, team-member flags and officials, and
 * commits. When no segment matches, it rolls back without logging.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;
using MelbeVex.Osis.Extensions;
using NHibernate;

namespace MelbeVex.Osis.Mapper
{
    /// <summary>
    /// Implements the competitor visitor only to narrow a competitor to Team: Accept(this) returns
    /// the team for a Team and null for every other competitor kind.
    /// </summary>
    public class SegmentStartMapper : ISegmentStartMapper, ICompetitorVisitor<Team>
    {
        public ILoggingWrapper AppLog { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Entry point; all loading, mapping, checking and committing happens in
        /// GetTheCorrectSegment.
        /// </summary>
        public void MapSegmentStart(OsisSegmentStart root)
        {
            GetTheCorrectSegment(root);
        }

        /// <summary>
        /// Matches feed teams to entries through the OsisId that SetOsisIdForTeams assigned
        /// earlier, so it must run after that mapping.
        /// </summary>
        private void CheckAllTeamMembers(OsisEvent osisEvent, Segment segment)
        {
            if (!segment.ParentCategory.ParentEvent.IsTeamCompetition)
                return;

            foreach (var osisTeam in osisEvent.TeamList)
            {
                // Entries with no OsisId never match; when several match, only the first is
                // checked.
                var entry =segment.ParentCategory.Entries.FirstOrDefault(entry1 => entry1.OsisId != null && entry1.OsisId.Equals(osisTeam.Id));
                if (entry != null)
                {
                    CheckTeamMember(osisTeam, entry);
                }
            }
        }

        private void CheckSegmentOfficials(OsisEvent osisEvent, Segment segment)
        {
            // The feed category and segment are looked up by OsisId; if either lookup or list is
            // missing, the method returns without logging anything.
            var osisCategory = osisEvent?.Categories?.FirstOrDefault(category => category.Id == segment.ParentCategory.OsisId);
            var osisSegment =
                osisCategory?.SegmentList?.FirstOrDefault(segment1 => segment1?.Id == segment.OsisId);


            if (osisSegment == null)
                return;

            // With a null feed list the lifted comparison null != n is true, so this warns and
            // prints an empty count.
            if (osisSegment.SegmentOfficialList?.Count != segment.Officials.Count)
                AppLog.Warn("Officials count " + segment.Officials.Count + " not the same as in OSIS feed: " +
                            osisSegment.SegmentOfficialList?.Count);

            // A null feed list makes null <= 0 false, so this warning fires only for a present but
            // empty list.
            if (osisSegment.SegmentOfficialList?.Count <= 0)
            {
                AppLog.Warn("No officials found in OSIS feed for segment " + osisSegment.Name);
            }

            var allMatch = true;
            // A null official list is treated as empty, so the loop is skipped and allMatch stays
            // true.
            foreach (var osisOfficial in (osisSegment.SegmentOfficialList ?? []))
            {
                // Officials match on first and last name compared case-insensitively through
                // ToUpper; a feed official with a null name never matches.
                if (segment.Officials.FirstOrDefault(pair =>
                            pair.Person.LastName.ToUpper().Equals(osisOfficial.FamilyName?.ToUpper())
                            && pair.Person.FirstName.ToUpper().Equals(osisOfficial.GivenName?.ToUpper())) ==
                    null)
                {
                    allMatch = false;
                    AppLog.Warn("Segment official not found " + osisOfficial?.FullName);
                }
            }

            // Logged when every feed official is found, even if the segment holds extra officials;
            // only the count warning reflects those.
            if (allMatch)
                AppLog.TraceMessage("All segment officials found");
        }

        /// <summary>
        /// Compares feed members with team members by accreditation id for the entry's event and
        /// logs final and qualification flag mismatches.
        /// </summary>
        private void CheckTeamMember(OsisTeam osisTeam, Entry entry)
        {
            // An empty feed member list returns early, so the OSIS-id check at the end is skipped
            // too.
            if (osisTeam.TeamMembers.Count <= 0)
            {
                AppLog.Warn("No team members found in OSIS feed for team: " + entry.Competitor.GetName());
                return;
            }
            // Relies on the entry being a team; a non-team competitor yields null and is skipped.
            var team = entry.Competitor.Accept(this);
            if (team == null)
                return;
            foreach (var osisTeamMember in osisTeam.TeamMembers)
            {
                var teamMember = team.Members.Values.FirstOrDefault(member =>
                    member.Competitor.GetAccreditation(entry.Category.ParentEvent)?.AccreditationId ==
                    osisTeamMember.AccreditationId);
                if (teamMember != null)
                {
                    if (teamMember.IsInFinal != osisTeamMember.IsInFinal)
                        AppLog.Warn("Team member " + osisTeamMember.FullName + " final flag not correct for team " +
                                    team.GetName());
                    if (teamMember.IsInQualification != osisTeamMember.IsInQualification)
                        AppLog.Warn("Team member " + osisTeamMember.FullName + " qualification flag not correct for team " +
                                    team.GetName());
                }
                else
                {
                    AppLog.Warn("Team member " + osisTeamMember.FullName + " not found for team " + team.GetName());
                }
            }

            // Runs after the flag comparison and logs any team member still lacking an OsisId.
            CheckThatAllTeamMembersHaveOsisId(team);
        }

        /// <summary>
        /// Checks only entries that have a result in this segment. The flag turns true when an
        /// entry without an OsisId is found, so the trace appears only when none is missing.
        /// </summary>
        private void CheckThatAllEntriesHaveOsisId(Segment segment)
        {
            var allEntriesHaveOsisId = false;

            foreach (var result in segment.CompetitorResults.Where(result =>
                         string.IsNullOrEmpty(result.Entry.OsisId)))
            {
                allEntriesHaveOsisId = true;
                AppLog.Error("Entry has no OSIS Id: " + result.Entry.Competitor.GetName());
            }

            if (!allEntriesHaveOsisId)
                AppLog.TraceMessage("All entries have a OSIS Id");
        }

        /// <summary>
        /// Same pattern as the entry check: the trace is logged only when no member lacks an
        /// OsisId.
        /// </summary>
        private void CheckThatAllTeamMembersHaveOsisId(Team team)
        {
            var allMembersHaveOsisId = false;

            foreach (var member in team.Members.Values.Where(member => string.IsNullOrEmpty(member.OsisId)))
                if (string.IsNullOrEmpty(member.OsisId))
                {
                    allMembersHaveOsisId = true;
                    AppLog.Error("Team member " + member.Competitor.GetName() + " has no OSIS Id for team: " +
                                 team.GetName());
                }

            if (!allMembersHaveOsisId)
                AppLog.TraceMessage("All team members have a OSIS Id for team: " + team.GetName());
        }

        private void GetTheCorrectSegment(OsisSegmentStart root)
        {
            // Session and transaction wrap the whole mapping; if anything throws before Commit,
            // the changes are not committed.
            using (var session = SessionManager.GetSession())
            using (var tx = session.BeginTransaction())
            {
                var segment = session.QueryOver<Segment>().Where(settings => settings.OsisId == root.SegmentId)
                    .SingleOrDefault();
                if (segment != null)
                {
                    
                    if (segment.ParentCategory.ParentEvent.IsTeamCompetition)
                    {
                        // Team events take teams from the event-wide TeamList rather than from a
                        // feed category.
                        SetOsisIdForTeams(segment.ParentCategory.Entries, root.Event.TeamList);
                    }
                    else
                    {
                        // Only the feed category matching this segment's category is matched
                        // against this segment's entries.
                        foreach (var category in root.Event.Categories.Where(category => category.Id == segment.ParentCategory.OsisId))
                        {
                            SetOsisIdForEntries(segment.ParentCategory.Entries, category.ParticipantList);
                        }
                    }

                  
                    // Saved before the checks; the checks only log, so their findings never stop
                    // the commit.
                    session.Save(segment);
                    CheckThatAllEntriesHaveOsisId(segment);
                    // Team-member checks depend on the entry OsisIds set just above.
                    CheckAllTeamMembers(root.Event, segment);
                    CheckSegmentOfficials(root.Event, segment);
                    tx.Commit();
                }
                else
                {
                    // No segment with this OSIS id: nothing is mapped and nothing is logged.
                    tx.Rollback();
                }
            }
        }

        /// <summary>
        /// Sets OsisId and mapped status on every member whose accreditation matches; there is no
        /// break, so duplicates all get the same id.
        /// </summary>
        private void SetOsisIdAndStatusForTeamMembers(Entry entry, ICollection<OsisTeamMember> teamMemberList)
        {
            var team = entry.Competitor.Accept(this);

            if (team == null) // Entry is not of type team
                return;

            foreach (var osisTeamMember in teamMemberList)
            {
                var accreditationId = osisTeamMember.AccreditationId;

                foreach (var member in team.Members.Values)
                    if (accreditationId != null && member.Competitor.GetAccreditation(entry.Category.ParentEvent)?.AccreditationId == accreditationId)
                    {
                        member.OsisId = osisTeamMember.Id;
                        member.Status = osisTeamMember.Status.GetEntryStatus();
                    }
            }

            // Compares only counts, so equal counts can still hide unmatched members.
            if(teamMemberList.Count != team.Members.Count)
                AppLog.Warn("Team member count " + team.Members.Count + " for team " + team.Name + " not the same as in OSIS feed: " + teamMemberList.Count);
        }

        /// <summary>
        /// Each participant sets its OsisId on the first entry with the same accreditation id and
        /// then stops. Entries matched by no participant keep whatever OsisId they already had.
        /// </summary>
        private void SetOsisIdForEntries(ICollection<Entry> categoryEntries, ICollection<OsisParticipant> participantList)
        {
            foreach (var osisParticipant in participantList)
            {
                var accreditationId = osisParticipant.AccreditationId;

                foreach (var entry in categoryEntries)
                    if (accreditationId != null && entry.Competitor.GetAccreditation(entry.Category.ParentEvent)?.AccreditationId == accreditationId)
                    {
                        entry.OsisId = osisParticipant.Id;

                        break;
                    }
            }
            // For example, three participants and three entries log nothing even if one
            // participant matched no entry.
            if (participantList.Count != categoryEntries.Count)
                AppLog.Warn("Entry count " + categoryEntries.Count + " not the same as in OSIS feed: " + participantList.Count);
        }

        private void SetOsisIdForTeams(ICollection<Entry> categoryEntriesTeam, ICollection<OsisTeam> teamList)
        {
            foreach (var osisTeam in teamList)
            {
                // Team accreditation comes from the optional extended block. When that block is
                // absent, the team matches no entry.
                var accreditationId = osisTeam.Extended?.AccreditationId;

                foreach (var entry in categoryEntriesTeam)
                    if (accreditationId != null && entry.Competitor.GetAccreditation(entry.Category.ParentEvent)?.AccreditationId == accreditationId)
                    {
                        entry.OsisId = osisTeam.Id;
                        SetOsisIdAndStatusForTeamMembers(entry, osisTeam.TeamMembers);
                    }
            }

            if(teamList.Count != categoryEntriesTeam.Count)
                AppLog.Warn("Team count " + categoryEntriesTeam.Count + " not the same as in OSIS feed: " + teamList.Count);
        }

        /// <summary>
        /// Single, Couple and SynchronizedTeam all yield null, which callers treat as "not a team".
        /// </summary>
        public Team Visit(Single single)
        {
            return null;
        }

        public Team Visit(Couple couple)
        {
            return null;
        }

        public Team Visit(Team team)
        {
            return team;
        }

        public Team Visit(SynchronizedTeam synchronizedTeam)
        {
            return null;
        }
    }
}
