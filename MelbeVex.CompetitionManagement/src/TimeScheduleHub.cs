/*
 * Exposes time schedule operations as a SignalR hub marked with AuthorizeClients for FullAccess
 * clients. Each call opens its own NHibernate session and transaction. The read calls compute a
 * schedule with a calculator from SegmentScheduleCalcFactory, map it to DTOs and then roll back,
 * so nothing touched during the calculation is stored. SaveSegmentSchedule instead applies the
 * client's edits, recomputes the schedule, and commits both the schedule and the segment status.
 * It can then publish a SegmentInformationChanged event through the Prism event aggregator. Each
 * calculator taken from the factory is handed back to the factory's Dispose after use.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Segments;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts.TimeSchedule;
using System.Linq;

namespace MelbeVex.CompetitionManagement
{
    /// <inheritdoc cref="ITimeScheduleService" />
    [AuthorizeClients(Clients = "FullAccess")]
    public class TimeScheduleHub : Hub, ITimeScheduleService
    {
        public ICompetitionSchedule CompetitionSchedule { get; set; }
        public IEventAggregator EventAggregator { get; set; }
        public IMapper Mapper { get; set; }
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        public GetSegmentScheduleResponse GetSegmentSchedule(GetSegmentScheduleRequest request)
        {
            GetSegmentScheduleResponse response = new GetSegmentScheduleResponse();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Segment>(request.SegmentId);

                    ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
                    SegmentSchedule timeSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
                    SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

                    response.SegmentSchedule = Mapper.Map<SegmentScheduleDto>(timeSchedule);
                    // The call only reads, so it rolls back instead of committing, and any change
                    // the calculation made to loaded entities is not written.
                    transaction.Rollback();
                }
            }

            return response;
        }

        public GetTimeScheduleForCompetitionResponse GetTimeScheduleForEvent(GetTimeScheduleForCompetitionRequest request)
        {
            var response = new GetTimeScheduleForCompetitionResponse { SegmentSchedules = new List<SegmentScheduleDto>() };
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // Get returns null for an unknown id. In that case the pre-built response with
                    // an empty schedule list is returned instead of an error.
                    var competition = session.Get<CompetitionEvent>(request.CompetitionId);
                    if (competition is not null)
                    {
                        // The pre-built response is replaced entirely by the one
                        // CompetitionSchedule builds.
                        response = CompetitionSchedule.CreateTimeSchedule(competition);
                    }
                    transaction.Rollback();
                }
            }
            return response;
        }

        public GetWarmupGroupsResponse GetWarmupGroups(GetWarmupGroupRequest request)
        {
            GetWarmupGroupsResponse response = new GetWarmupGroupsResponse();
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Load<Segment>(request.SegmentId);

                    ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
                    SegmentSchedule timeSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
                    SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

                    // Each WarmupGroups entry becomes one DTO, with the key as group number and
                    // the value as count. Example: an entry with key 2 and value 6 yields
                    // GroupNumber 2 and GroupCount 6.
                    response.WarmupGroups = timeSchedule.WarmupGroups.Select(group => new WarmupGroupDto
                    {
                        GroupNumber = group.Key,
                        GroupCount = group.Value
                    }).ToList();

                    transaction.Rollback();
                }
            }

            return response;
        }

        public SaveSegmentScheduleResponse SaveSegmentSchedule(SaveSegmentScheduleRequest request)
        {
            SaveSegmentScheduleResponse response;
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var schedule = session.Load<SegmentSchedule>(request.SaveSegmentSchedule.Id);
                    // Copies the client's edited fields onto the loaded schedule entity. Its
                    // Segment is then used for all further work in this call.
                    schedule = Mapper.Map(request.SaveSegmentSchedule, schedule);
                    var segment = schedule.Segment;
                    
                    foreach (var timeEntry in request.SaveSegmentSchedule.TimeEntries)
                    {
                        // Time entries whose CompetitorResultId does not belong to this segment
                        // are ignored.
                        var competitorResult = segment.CompetitorResults.FirstOrDefault(result => result.Id == timeEntry.CompetitorResultId);
                        if (competitorResult is not null)
                        {
                            competitorResult.NoTimesCalculated = !timeEntry.NoTimesCalculated;
                        }
                    }

                    ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
                    // The schedule is recalculated from the edited segment, with
                    // SetNoTimesCalculatedFlag passed to the calculator. The result replaces the
                    // mapped entity as the schedule that is saved and returned.
                    schedule =
                        segmentScheduleCalc.CreateTimeSchedule(segment, request.SetNoTimesCalculatedFlag);
                    SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);

                    session.SaveOrUpdate(schedule);

                    // The status comes from the request. It is committed together with the
                    // recalculated schedule in the same transaction.
                    segment.SegmentStatus =
                        Mapper
                            .Map<Segment.ScheduleStatus>(request
                                .SaveSegmentSchedule.SegmentStatus);
                    session.SaveOrUpdate(segment);
                    transaction.Commit();

                    // The response is built from the recalculated schedule after Commit, so it
                    // matches what was stored.
                    response = new SaveSegmentScheduleResponse { SegmentSchedule = Mapper.Map<SegmentScheduleDto>(schedule) };
                    response.SegmentSchedule.IsTeamCompetition = segment.ParentCategory.ParentEvent.IsTeamCompetition;
                    // The change event is published only when the client asks for output updates,
                    // and only after the commit succeeded.
                    if (request.UpdateOutputs)
                    {
                        EventAggregator.GetEvent<SegmentInformationChanged>().Publish(new SegmentInformation
                        {
                            SegmentId = schedule.Segment.Id,
                            SegmentChange = SegmentChangeType.ScheduleStatusChanged
                        });
                    }
                }
            }

            return response;
        }
    }
}
