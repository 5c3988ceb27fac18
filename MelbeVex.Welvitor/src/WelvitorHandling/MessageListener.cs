/*
 * Each event arrives on a background thread. Its handler opens a session and transaction, loads
 * the changed competition, person or segment, and picks which message types to send. Every send
 * goes through WriteSegmentCsv or WriteParticipantForCurrentCompetition, which take a creator from
 * WelvitorFactory, compute one message type and hand the creator back to the factory. Transactions
 * only scope the reads and are rolled back at the end.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Persons;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Segments;
using MelbeVex.Welvitor.WelvitorHandling.Interfaces;
using Prism.Events;

namespace MelbeVex.Welvitor.WelvitorHandling;

/// <summary>
/// Listens for skater, result and segment events and turns each into one or more feed messages.
/// Without the Welvitor feature it subscribes to nothing, so no handler ever runs.
/// </summary>
public class MessageListener
{
    public MessageListener(IEventAggregator eventAggregator, IPermissionManagement permissionManagement)
    {
        if (!permissionManagement.IsFeaturePurchased(PermissionForFeature.Welvitor))
        {
            return;
        }

        // Handlers run on thread-pool threads, so the publisher does not wait for the database
        // reads or sends.
        eventAggregator.GetEvent<PersonChanged>().Subscribe(HandlePersonChanged, ThreadOption.BackgroundThread);
        eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
        eventAggregator.GetEvent<SegmentInformationChanged>()
            .Subscribe(HandleSegmentInformationChanged, ThreadOption.BackgroundThread);
    }

    /// <summary>
    /// Both are set by property injection, and the handlers use them without null checks, so they
    /// must be set before the first event.
    /// </summary>
    public IWelvitorFactory WelvitorFactory { get; set; }
    public ISessionManager SessionManager { get; set; }

    private void HandlePersonChanged(PersonInformation personInformation)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var currentCompetitionSetting = session.Load<CompetitionSetting>(personInformation
                        .CurrentCompetitionSettingId);

                // Participants for the whole competition are sent first, before any per-segment
                // competitor messages.
                WriteParticipantForCurrentCompetition(currentCompetitionSetting.Id);

                var person = session.Load<Person>(personInformation.PersonId);

                // These are the single entries of this person across all categories of the current
                // competition. Each of their results triggers a competitor message for its
                // segment, so a segment is sent once per matching result.
                var allSingles = currentCompetitionSetting
                    .GetAllCategories()
                    .SelectMany(x => x.Entries)
                    .Where(x => x.Competitor is Single)
                    .Where(x => ((Single)x.Competitor).Person.Id == person.Id);

                foreach (var result in allSingles.SelectMany(x => x.Results))
                {
                    WriteSegmentCsv(result.ParentSegment, WelvitorMessageType.tv_Competitors, false);
                }

                // Couples are queried across all competitions. Gender picks the partner column:
                // female matches Lady and any other gender matches Man. The competition filter
                // below runs in memory after List().
                var couples = session.QueryOver<Couple>();

                couples = person.Gender == Gender.Female
                    ? couples.Where(couple => couple.Lady.Id == person.Id)
                    : couples.Where(couple => couple.Man.Id == person.Id);

                foreach (
                    var result in
                        couples.List()
                            .SelectMany(x => x.EntriesInCategories)
                            .Where(x => x.Category.ParentEvent.CompetitionSetting.Id == currentCompetitionSetting.Id)
                            .SelectMany(x => x.Results))
                {
                    WriteSegmentCsv(result.ParentSegment, WelvitorMessageType.tv_Competitors, false);
                }

                transaction.Rollback();
            }
        }
    }

    private void HandleResultChanged(ResultInformation resultInformation)
    {
        // Announcer-only refreshes and non-positive segment ids are dropped before any session is
        // opened.
        if (resultInformation.RefreshAnnouncerOnly || resultInformation.SegmentId <= 0)
        {
            return;
        }

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var segment = session.Load<Segment>(resultInformation.SegmentId);
                var isTeamCompetition = segment.ParentCategory.ParentEvent.IsTeamCompetition;

                // CompetitionCreated, Official and any type without a case send nothing.
                switch (resultInformation.Result)
                {
                    // Released frozen results send event info with the cache flag set, then the
                    // results.
                    case ResultType.FrozenResultsReleased:
                    case ResultType.FrozenResultsReleasedStartListSegment:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_EventInfo, true);
                        WriteResult(segment, isTeamCompetition);
                        break;
                    case ResultType.PreScoreDataChanged:
                        WriteResult(segment, isTeamCompetition);
                        break;

                    // Competitor data changes send competitors, plus teams for team competitions,
                    // both without the cache flag.
                    case ResultType.CompetitionDataChanged:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_Competitors);

                        if (isTeamCompetition)
                        {
                            WriteSegmentCsv(segment, WelvitorMessageType.tv_Teams);
                        }

                        break;
                    case ResultType.StatusChanged:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_EventInfo);
                        break;

                    case ResultType.CompetitionCreated:
                    case ResultType.Official:
                        break;
                }

                transaction.Rollback();
            }
        }
    }

    private void HandleSegmentInformationChanged(SegmentInformation segmentInformation)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var segment = session.Load<Segment>(segmentInformation.SegmentId);

                switch (segmentInformation.SegmentChange)
                {
                    // Judge changes send officials, and segment property changes send event info.
                    case SegmentChangeType.JudgeInformationChanged:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_Officials);
                        break;

                    case SegmentChangeType.SegmentPropertiesChanged:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_EventInfo);
                        break;

                    // A schedule change sends the schedule with the cache flag set, then event
                    // info. Position changes send nothing.
                    case SegmentChangeType.SegmentScheduleHasChanged:
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_Schedule, true);
                        WriteSegmentCsv(segment, WelvitorMessageType.tv_EventInfo);
                        break;
                    case SegmentChangeType.PositionsHaveChanged:
                        break;
                }

                transaction.Rollback();
            }
        }
    }

    /// <summary>
    /// Creates a fresh competition creator per call. It opens its own session, which nests inside
    /// the handler's session.
    /// </summary>
    private void WriteParticipantForCurrentCompetition(int competitionSettingId)
    {
        var comp = WelvitorFactory.CreateWelvitorCompetitionCreator(competitionSettingId);
        comp.Compute(WelvitorMessageType.tv_Participants);
        WelvitorFactory.Dispose(comp);
    }

    /// <summary>
    /// For team competitions, competitors go with the cache flag set and teams follow. Otherwise
    /// competitors go without the flag.
    /// </summary>
    private void WriteResult(Segment segment, bool isTeamCompetition)
    {
        if (isTeamCompetition)
        {
            WriteSegmentCsv(segment, WelvitorMessageType.tv_Competitors, true);
            WriteSegmentCsv(segment, WelvitorMessageType.tv_Teams);
        }
        else
        {
            WriteSegmentCsv(segment, WelvitorMessageType.tv_Competitors);
        }
    }

    /// <summary>
    /// useCache passes through to the segment creator, where true yields an UPD1 header and false
    /// yields UPD0. Each call also sends a session status message afterwards.
    /// </summary>
    private void WriteSegmentCsv(Segment segment, WelvitorMessageType welvitorMessageType, bool useCache = false)
    {
        var comp = WelvitorFactory.CreateWelvitorSegmentCreator(segment);
        comp.Compute(welvitorMessageType, useCache);
        WelvitorFactory.Dispose(comp);
    }
}
