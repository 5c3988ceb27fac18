/*
 * Imports ODF documents into the competition stored through NHibernate. CreateCompetitionFrom and
 * CreateTeamsFrom each open a session and a transaction, load or create the competition by the
 * body's competition code, apply their changes, then save and commit. A competition import fills
 * only empty names and venue values from common codes chosen by competition type, clears each
 * segment's components and deductions, and imports schedule units from schedule units or from
 * participants' registered events. It then makes this competition the only current one and
 * recomputes session numbers. A team import builds teams from a participant-teams document and
 * attaches members from an entries document.
 */
using System;
using System.Linq;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Odf.Schema;
using NHibernate;

namespace MelbeVex.Odf.Importer
{
    public class CompetitionImporter : ICompetitionImporter
    {
        /// <summary>
        /// Supplies the unit and team importers; each importer it creates is handed back through
        /// its Dispose once the loop over the document is done.
        /// </summary>
        private readonly IOdfUnitImporterFactory _odfUnitImporterFactory;
        /// <summary>
        /// A couple whose accreditation id contains this text, matched case-sensitively, becomes a
        /// Pairs team member; every other couple becomes IceDance.
        /// </summary>
        private const string PAIRS_IDENTIFIER = "PAIRS";

        public CompetitionImporter(IOdfUnitImporterFactory odfUnitImporterFactory)
        {
            _odfUnitImporterFactory = odfUnitImporterFactory;
        }

        /// <summary>
        /// These properties are filled after construction, and the import methods call
        /// CommonCodesFactory, SessionManager and SessionNumberCalc directly, so they must be set
        /// first.
        /// </summary>
        public ICommonCodesFactory CommonCodesFactory { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public ISessionManager SessionManager { get; set; }
        public ISessionNumberCalc SessionNumberCalc { get; set; }

        public CompetitionEvent CreateCompetitionFrom(bodyType body)
        {
            CompetitionEvent competition;

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Either the stored competition for this code or a new, not yet saved one with
                    // default settings.
                    competition = GetCompetitionFromDatabase(session, body);

                    var competitionSetting = competition.CompetitionSetting;
                    // For example, a code starting "OWG" sets OlympicWinterGames, while an unknown
                    // prefix gives None and keeps the stored type, which then selects the common
                    // codes.
                    var competitionType = GetCompetitionType(body.CompetitionCode);
                    if (competitionType != CompetitionType.None)
                        competitionSetting.CompetitionType = competitionType;
                    // The common codes only fill empty fields, so values already set survive a
                    // re-import, and they are handed back to the factory once used.
                    var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
                    if (competitionSetting.Odf != null && string.IsNullOrEmpty(competitionSetting.Odf.VenueCode))
                        competitionSetting.Odf.VenueCode = commonCodes.GetVenueCode();
                    if (string.IsNullOrEmpty(competition.Name))
                        competition.Name = commonCodes.GetCompetitionName();
                    if (string.IsNullOrEmpty(competition.ShortName))
                        competition.ShortName = competitionSetting.Odf?.CompetitionCode?.ToLower();
                    if (string.IsNullOrEmpty(competitionSetting.RinkName))
                        competitionSetting.RinkName = commonCodes.GetVenueName();
                    CommonCodesFactory.Dispose(commonCodes);

                    // The list is copied with ToList, and each flush writes the cleared
                    // collections inside the transaction before the schedule import adds units.
                    foreach (var segment in competition.CompetitionSetting.GetAllSegments().ToList())
                    {
                        segment.SegmentParameter?.SegmentSkatingComponents.Clear();
                        segment.SegmentParameter?.SegmentDeductions.Clear();
                        session.Flush();
                    }

                    // Schedule documents add each schedule unit directly; any other document type
                    // derives units from the events participants registered for.
                    if (body.DocumentType == documentTypeType.DT_SCHEDULE ||
                        body.DocumentType == documentTypeType.DT_SCHEDULE_UPDATE)
                    {
                        CreateScheduleEntries(body, competition);
                    }
                    else
                    {
                        CreateScheduleEntriesFromPartic(body, competition);
                    }

                    // Every stored setting is cleared first and this one set afterwards, so after
                    // commit this competition is the only current one.
                    ResetCurrentOfAllCompetitions(
                        session.QueryOver<CompetitionSetting>().List<CompetitionSetting>());
                    competition.CompetitionSetting.IsCurrent = true;

                    foreach (var segment in competition.CompetitionSetting.GetAllSegments().ToList())
                    {
                        // Runs after the schedule import so segments created by it get a session
                        // number as well.
                        segment.SessionNumber = SessionNumberCalc.GetSessionNumber(segment);
                    }

                    // SaveOrUpdate inserts a new competition or updates the loaded one; an
                    // exception before Commit leaves the transaction uncommitted.
                    session.SaveOrUpdate(competition);
                    transaction.Commit();
                }
            }

            return competition;
        }

        public CompetitionEvent CreateTeamsFrom(bodyType body)
        {
            CompetitionEvent competition;

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    competition = GetCompetitionFromDatabase(session, body);
                    // Both helpers get this team competition and each checks the document type
                    // first, so one body runs at most one of them.
                    var teamComp = competition.CompetitionSetting.GetTeamCompetition();
                    CreateTeams(session, body, teamComp);
                    AddTeamMemberToTeam(session, body, teamComp);
                    session.SaveOrUpdate(competition);
                    transaction.Commit();
                }
            }

            return competition;
        }

        /// <summary>
        /// Runs only for entries documents: each entry is matched to a team accreditation by code,
        /// athletes and couples are matched by accreditation id, then members and team are saved.
        /// </summary>
        private void AddTeamMemberToTeam(ISession session, bodyType body, CompetitionEvent competition)
        {
            if (body.DocumentType != documentTypeType.DT_ENTRIES) return;
            var allEntries = body.Competition?.Items?.OfType<EntriesEntry>();
            if (allEntries == null) return;

            foreach (var teamType in allEntries)
            {
                // When nothing matches, FirstOrDefault yields a default pair whose Key is null.
                var team = competition.CompetitionSetting.TeamAccreditations.FirstOrDefault(accreditation1 =>
                    accreditation1.Value.AccreditationId.Equals(teamType.Code)).Key;
                // An entry whose team code matches no accreditation is skipped, and the
                // entries after it are still processed.
                if (team == null)
                {
                    continue;
                }
                
                // A missing composition or athlete list gives an empty loop; athlete codes with no
                // matching person are ignored.
                foreach (var singleNode in teamType.Composition?.Athlete ?? Array.Empty<athleteResultsType>())
                {
                    var singler = competition.CompetitionSetting.PersonAccreditations.Keys.FirstOrDefault(person2 =>
                        string.Equals(person2.GetAccreditation(competition.CompetitionSetting)?.AccreditationId,
                            singleNode.Code));
                    if (singler != null)
                    {
                        // A Single is created only when the person has none, so an existing one is
                        // reused.
                        singler.Single ??= new MelbeVex.Infrastructure.DomainModel.Athletes.Single(singler);
                        // Any gender other than Man, including an unset one, maps to Ladies.
                        var category = singler.Single.Gender == EventGender.Man ? Types.Men : Types.Ladies;
                        team.AddTeamMember(singler.Single, category);
                    }
                }
                
                foreach (var coupleNode in teamType.Composition?.Team ?? Array.Empty<teamofteamscompositionType>())
                {
                    var couple = competition.CompetitionSetting.CoupleAccreditations.Keys.FirstOrDefault(couple1 =>
                        string.Equals(couple1.GetAccreditation(competition.CompetitionSetting)?.AccreditationId,
                            coupleNode.Code));
                    if (couple != null)
                    {
                        // A null accreditation makes the comparison false, so such a couple is
                        // taken as IceDance.
                        var category = couple.GetAccreditation(competition.CompetitionSetting)?.AccreditationId
                            .Contains(PAIRS_IDENTIFIER) == true
                            ? Types.Pairs
                            : Types.IceDance;
                        team.AddTeamMember(couple, category);
                    }
                }

                // Every member key is saved before the team itself is saved.
                foreach (var member in team.Members)
                {
                    session.Save(member.Key);
                }

                session.SaveOrUpdate(team);
            }
        }

        private void CreateScheduleEntries(bodyType body, CompetitionEvent competition)
        {
            // Without units no importer is created, so there is nothing to hand back.
            var allUnits = body.Competition?.Items?.OfType<scheduleUnitType>();
            if (allUnits == null)
                return;

            var unitImporter = _odfUnitImporterFactory.Create(competition);
            foreach (var scheduleUnitType in allUnits)
            {
                unitImporter.Add(scheduleUnitType);
            }

            _odfUnitImporterFactory.Dispose(unitImporter);
        }

        private void CreateScheduleEntriesFromPartic(bodyType body, CompetitionEvent competition)
        {
            var unitImporter = _odfUnitImporterFactory.CreateUnitFromPartic(competition);
            var allParticpiants = body.Competition?.Items?.OfType<participantType>();

            if (allParticpiants == null)
                return;

            // Participants with no discipline or no registered events drop out, and events of the
            // rest are flattened into one sequence.
            var participants = allParticpiants.Where(x => x.Discipline != null)
                .Where(x => x.Discipline.RegisteredEvent != null)
                .SelectMany(x => x.Discipline.RegisteredEvent);

            // Distinct passes an event registered by several participants to the importer only
            // once, using the event type's equality.
            var eventsPar = participants.Select(x => x.Event).Distinct().ToList();

            foreach (var scheduleUnitType in eventsPar)
            {
                unitImporter.Add(scheduleUnitType);
            }

            _odfUnitImporterFactory.Dispose(unitImporter);
        }

        private void CreateTeams(ISession session, bodyType body, CompetitionEvent competition)
        {
            // Only participant-teams documents create teams.
            if (body.DocumentType != documentTypeType.DT_PARTIC_TEAMS) return;

            var teams = body.Competition?.Items?.OfType<teamType>();
            if (teams == null || competition == null)
                return;

            var teamImporter = _odfUnitImporterFactory.CreateTeamImporter(competition);
            // Numbers start at 1 in document order and count only teams the importer returns; for
            // three teams where the second returns null, the others get 1 and 2.
            int sequenceNumber = 1;

            foreach (var teamType in teams)
            {
                var team = teamImporter.Add(teamType);

                if (team != null)
                {
                    team.SequenceNumber = sequenceNumber++;
                    // The nation is resolved before the team is saved so the team points at the
                    // stored nation.
                    NationToDatabase(session, team);
                    foreach (var teamMember in team.Members)
                    {
                        session.Save(teamMember.Key);
                    }

                    session.SaveOrUpdate(team);
                }
            }

            _odfUnitImporterFactory.Dispose(teamImporter);
        }

        private static CompetitionEvent GetCompetitionFromDatabase(ISession session,
            bodyType body)
        {
            CompetitionEvent competition;
            // Take(1) keeps several rows with the same code from making SingleOrDefault throw.
            var odfCompetition = session.QueryOver<OdfCompetition>()
                .Where(competition1 => competition1.CompetitionCode == body.CompetitionCode).Take(1).SingleOrDefault();

            if (odfCompetition == null)
            {
                competition = new CompetitionEvent();
                // The ODF record carries the code so a later import finds this competition.
                competition.CompetitionSetting.Odf = new OdfCompetition(competition) {CompetitionCode = body.CompetitionCode};
                competition.CompetitionSetting.IceCondition = "very good";
                competition.CompetitionSetting.RinkSize = "30m*60m";
                competition.CompetitionSetting.PdfShowNation = true;
            }
            else
            {
                // Can be null if the stored setting has no competitions.
                competition = odfCompetition.CompetitionSetting.Competitions.FirstOrDefault();
            }

            return competition;
        }

        /// <summary>
        /// Maps the code prefix to a competition type, e.g. "WUNI..." gives WinterUniversiade.
        /// Matching is ordinal by default culture and case-sensitive, and a null code throws.
        /// </summary>
        private static CompetitionType GetCompetitionType(string competitionCode)
        {

            if (competitionCode.StartsWith("OWG"))
            {
                return CompetitionType.OlympicWinterGames;
            }

            if (competitionCode.StartsWith("WUNI"))
            {
                return CompetitionType.WinterUniversiade;
            }

            if (competitionCode.StartsWith("WYOG"))
            {
                return CompetitionType.YouthOlympicWinterGames;
            }

            // None tells CreateCompetitionFrom to keep the competition type already stored.
            return CompetitionType.None;
        }

        private static void NationToDatabase(ISession session, Team team)
        {
            // A team without a NOC code gets no nation.
            if (string.IsNullOrEmpty(team.Nation?.NocCode))
            {
                team.Nation = null;
            }
            else
            {
                // The NOC code is used as the identifier; a stored nation replaces the imported
                // instance, otherwise the imported one is saved as new.
                var existingNation = session.Get<Nation>(team.Nation?.NocCode);
                if (existingNation != null)
                {
                    team.Nation = existingNation;
                }

                session.SaveOrUpdate(team.Nation);
            }
        }

        private static void ResetCurrentOfAllCompetitions(System.Collections.Generic.IEnumerable<CompetitionSetting> competitionList)
        {
            foreach (var competition in competitionList)
                competition.IsCurrent = false;
        }
    }
}
