/*
 * Extends the live publisher with bulk publishing of a competition's state, using the same
 * pattern: load one entity by id in its own session, hand it or its competition setting to the
 * transport services, then roll back. PublishAllStateInfo sends organizations, persons, teams,
 * hierarchy, participants, officials, results and rankings in one pass, while the start list and
 * medal presenter methods send narrower sets. Medal presenter codes are derived from event-level
 * result system codes by a private helper.
 */
using System.Collections.Generic;

using NHibernate;

using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

using MelbeVex.TimingScoringFeed.Transport;

namespace MelbeVex.TimingScoringFeed.Handling
{
    public class TsfPointInTimePublisher : TsfLivePublisher, ITsfPointInTimePublisher
    {
        public ITransportDisciplineParticipants TransportDisciplineParticipants { get; set; }

        public ITransportEventParticipants TransportEventParticipants { get; set; }

        public ITransportOrganizations TransportOrganizations { get; set; }

        public ITransportPersons TransportPersons { get; set; }

        public ITransportTeams TransportTeams { get; set; }

        public ITransportUnitParticipants TransportUnitParticipants { get; set; }

        /// <summary>
        /// Used only by PublishAllStateInfo, and there only when the competition is not
        /// multi-sport.
        /// </summary>
        public ITransportVenueLocations TransportVenueLocations { get; set; }

        /// <summary>
        /// Publishes all data for the competition setting of the given event in the fixed order
        /// below; for an unknown event id only the log line is written.
        /// </summary>
        public void PublishAllStateInfo(int competitionEventId)
        {
            LoggingWrapper.Info("Publish StateInfo");
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitionEvent = session.Get<CompetitionEvent>(competitionEventId);
                    if (competitionEvent == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var competitionSetting = competitionEvent.CompetitionSetting;
                    TransportOrganizations.PublishAllOrganizations(competitionSetting);
                    TransportPersons.PublishAllPersons(competitionSetting);
                    TransportTeams.PublishAllTeams(competitionSetting);
                    TransportTournamentHierarchy.PublishTournamentHierarchy(competitionSetting);
                    TransportDisciplineParticipants.PublishAllPersonParticipants(competitionSetting);
                    TransportDisciplineParticipants.PublishAllTeamParticipants(competitionSetting);
                    TransportEventParticipants.PublishAllEntries(competitionSetting);
                    TransportEventParticipants.PublishAllEventOfficials(competitionSetting);
                    TransportUnitParticipants.PublishAllSegmentOfficials(competitionSetting);
                    TransportResults.PublishAllResults(competitionSetting);
                    // Cumulative results and rankings are passed true here, while the per-segment
                    // methods of the live publisher pass false.
                    TransportResults.PublishAllCumulativeResults(competitionSetting, true);
                    TransportResults.PublishAllRankings(competitionSetting, true);

                    // Venue locations are skipped for multi-sport competitions.
                    if (!competitionEvent.CompetitionSetting.IsMultiSportCompetition())
                    {
                        TransportVenueLocations.PublishVenueLocations(competitionSetting);
                    }

                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// The loaded event only gates the call: if the id is unknown nothing is sent, otherwise
        /// the common codes go out with the export root folder, which does not depend on the event.
        /// </summary>
        public void PublishCommonCodes(int competitionEventId)
        {
            LoggingWrapper.Info("Publish Common Codes");
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitionEvent = session.Get<CompetitionEvent>(competitionEventId);
                    if (competitionEvent == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var exportFolderName = ExportFolderNameCreator.GetRoot();
                    BusWrapper.PublishCommonCodes(exportFolderName);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Collects medal presenter codes and publishes them together with the export root folder.
        /// </summary>
        public void PublishMedalPresenter(int competitionEventId)
        {
            LoggingWrapper.Info("Publish Medal Presenter");
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var competitionEvent = session.Get<CompetitionEvent>(competitionEventId);
                    if (competitionEvent == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    // The list always starts with FULL, followed by three codes for each non-team
                    // category and three for the team competition, each set only when its code is
                    // usable.
                    var list = new List<string> { "FULL" };
                    var competitionSetting = competitionEvent.CompetitionSetting;
                    // With no non-team competition, the empty set makes the loop run zero times
                    // instead of throwing.
                    foreach (var category in competitionSetting.GetNonTeamCompetition()?.Categories ??
                                             new HashSet<Category>())
                    {
                        var rscEvent = ResultSystemCode.GetFrom(category, Level.Event, false);
                        list.AddRange(GetMedalRscCodes(rscEvent));
                    }

                    var teamCompetition = competitionSetting.GetTeamCompetition();
                    var teamRscEvent = ResultSystemCode.GetFrom(teamCompetition, Level.Event, false);
                    list.AddRange(GetMedalRscCodes(teamRscEvent));
                    var exportFolderName = ExportFolderNameCreator.GetRoot();
                    BusWrapper.PublishMedalPresenter(exportFolderName, list);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Publishes what a segment needs before it starts: unit hierarchy, updated entries, event
        /// and segment officials, start list, and the category ranking.
        /// </summary>
        public void PublishSegmentStartList(int segmentId)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    if (segment == null)
                    {
                        transaction.Rollback();
                        return;
                    }

                    var competitionEvent = segment.ParentCategory.ParentEvent;
                    TransportTournamentHierarchy.PublishUnitHierarchy(segment);
                    TransportEventParticipants.UpdateSegmentEntries(segment);
                    TransportEventParticipants.PublishEventOfficials(segment);
                    TransportUnitParticipants.PublishSegmentOfficials(segment);
                    TransportResults.PublishStartList(competitionEvent, segment);
                    TransportResults.PublishRanking(competitionEvent, segment.ParentCategory, false);
                    transaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Returns an empty list for a code that is null, empty or shorter than 22 characters.
        /// Otherwise it keeps the first 22 characters and appends each of three 12-character
        /// suffixes, so a 34-character code gives three 34-character codes that share its first 22
        /// characters and differ only in the tail.
        /// </summary>
        private static IEnumerable<string> GetMedalRscCodes(string rscEvent)
        {
            if (string.IsNullOrEmpty(rscEvent))
            {
                return new List<string>();
            }

            if (rscEvent.Length < 22)
            {
                return new List<string>();
            }

            var list = new List<string>();
            var text = rscEvent.Substring(0, 22);
            list.Add(text + "VICT--------");
            list.Add(text + "VICTFLOWER--");
            list.Add(text + "VICTMEDAL---");
            return list;
        }
    }
}
