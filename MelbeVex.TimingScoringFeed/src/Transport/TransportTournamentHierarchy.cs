/*
 * Builds the figure-skating tournament hierarchy as feed transport records and sends them through
 * BusWrapper. The hierarchy runs tournament, season, competition, discipline, gender, event, phase
 * and unit, with sessions under the discipline and warm-up, skater-group and ice-resurfacing
 * period nodes under each unit. The builder methods do not send anything themselves. They append
 * nodes, parent-child relations and venue relations to three instance lists. Each public publish
 * method first clears those lists, fills them, and then sends them in bulk. UpdateTournamentNodes
 * and UpdateWarmupGroupTournamentNode do not rebuild anything: they fetch one existing node from
 * the bus, refresh its status (and, for units, its dates), and send it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.TimingScoringFeed.Helper;
using TournamentNodeTypeKind = DradeZa.Feed.ServiceContract.TournamentNodeTypeKind;

namespace MelbeVex.TimingScoringFeed.Transport
{
    /// <summary>
    /// Each Rel_TournamentNode_TournamentNode built here stores the child in TournamentNodeId and
    /// the parent in ParentTournamentNodeId, with type HIERARCHY. Every node id comes from
    /// TournamentNodeIdGenerator or GetPeriodId, so ids stay stable for the same source objects.
    /// </summary>
    public class TransportTournamentHierarchy: TransportStateInfoBase, ITransportTournamentHierarchy
    {
        private const string DISCIPLINE = "FSK";  // Figure Skating 
        /// <summary>
        /// Created at the start of each publish method and disposed before that method sends. It is
        /// only valid while a publish call is building its lists, and AddDisciplineTransport and
        /// PublishUnit read it.
        /// </summary>
        private ICommonCodes _commonCodes;
        /// <summary>
        /// These three lists are shared by every builder method and by both publish methods. Each
        /// publish call clears them first, so they hold only the records of the current call until
        /// it sends them.
        /// </summary>
        private readonly IList<DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode> _relationTournamentNodeTransportList = new List<DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode>();
        private readonly IList<DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation> _relationVenueLocationTransportList = new List<DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation>();
        private readonly IList<DradeZa.Feed.ServiceContract.TournamentNode> _tournamentNodeTransportList = new List<DradeZa.Feed.ServiceContract.TournamentNode>();
        /// <summary>
        /// Dereferenced without a null check by PublishUnit and UpdateTournamentNodes, so it must
        /// be assigned before either runs.
        /// </summary>
        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }
        /// <summary>
        /// Supplies session nodes and session relations. It is dereferenced without a null check in
        /// AddAllSessions and UpdateTournamentNodes.
        /// </summary>
        public ISession Session { get; set; }

        /// <summary>
        /// Publishes the full hierarchy for one competition setting. It builds the nodes from the
        /// root downward, so each relation can reference the parent id that was created just before
        /// it.
        /// </summary>
        public void PublishTournamentHierarchy(CompetitionSetting competitionSetting)
        {
            // The common codes are chosen by competition type and must exist before
            // AddAllSegments, which reads the discipline name and venue code from them.
            _commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
            // The lists are cleared so records from an earlier publish on this instance are not
            // sent again.
            _relationTournamentNodeTransportList.Clear();
            _tournamentNodeTransportList.Clear();
            _relationVenueLocationTransportList.Clear();

            DradeZa.Feed.ServiceContract.TournamentNode tournament = GetTournament(competitionSetting);
            _tournamentNodeTransportList.Add(tournament);

            DradeZa.Feed.ServiceContract.TournamentNode season = GetSeason(competitionSetting);
            _tournamentNodeTransportList.Add(season);

            // The season is linked as a child of the tournament, with the default order of 1.
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relSeasonTournament =
                GetRelTournamentNodeTournamentNode(season.TournamentNodeId, tournament.TournamentNodeId);
            _relationTournamentNodeTransportList.Add(relSeasonTournament);

            DradeZa.Feed.ServiceContract.TournamentNode competition = GetCompetition(competitionSetting);
            _tournamentNodeTransportList.Add(competition);

            // The competition is linked as a child of the season.
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relCompetitionSeason =
                GetRelTournamentNodeTournamentNode(competition.TournamentNodeId, season.TournamentNodeId);
            _relationTournamentNodeTransportList.Add(relCompetitionSeason);

            // Adds the discipline, sessions, gender, event, phase and unit subtrees under the
            // competition node id.
            AddAllSegments(competitionSetting, competition.TournamentNodeId);

            // The dispose must stay after AddAllSegments, because PublishUnit calls
            // _commonCodes.GetVenueCode for every unit. Nothing after this line reads
            // _commonCodes.
            CommonCodesFactory.Dispose(_commonCodes);

            // Nodes are sent before the relations that reference them. Only the tournament-node
            // relation call passes the "HIERARCHY" argument.
            BusWrapper.BulkUpdateAndRemove(_tournamentNodeTransportList);
            BusWrapper.BulkUpdateAndRemove(_relationTournamentNodeTransportList, "HIERARCHY");
            BusWrapper.BulkUpdateAndRemove(_relationVenueLocationTransportList);
        }

        /// <summary>
        /// Republishes one segment's unit subtree: the unit node, its period nodes, its relation to
        /// the phase, and its venue relation. It does not touch the upper levels.
        /// </summary>
        public void PublishUnitHierarchy(Segment segment)
        {
            // The competition type is reached through segment, category and event, so
            // segment.ParentCategory.ParentEvent must be set.
            CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
            _commonCodes = CommonCodesFactory.CreateCommonCodes(competitionEvent.CompetitionSetting.CompetitionType);
            _relationTournamentNodeTransportList.Clear();
            _tournamentNodeTransportList.Clear();
            _relationVenueLocationTransportList.Clear();

            // This is the parent id for the unit relation. During a full publish, AddAllSegments
            // passes the PHASE node id in its place.
            string phaseId = GetPhaseId(segment);
            PublishUnit(competitionEvent, segment, phaseId);
            CommonCodesFactory.Dispose(_commonCodes);

            // This method uses BulkUpdate instead of the BulkUpdateAndRemove calls used by the
            // full publish, and it sends in the same order: nodes, relations, then venue
            // relations.
            BusWrapper.BulkUpdate(_tournamentNodeTransportList);
            BusWrapper.BulkUpdate(_relationTournamentNodeTransportList);
            BusWrapper.BulkUpdate(_relationVenueLocationTransportList);
        }

        /// <summary>
        /// Refreshes an already-published unit node from the segment's current state. It may also
        /// publish a START or OFFICIAL marker, and it resends the segment's session nodes in the
        /// same bulk update.
        /// </summary>
        public void UpdateTournamentNodes(Segment segment)
        {
            var tournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.UNIT);
            DradeZa.Feed.ServiceContract.TournamentNode tournamentNode = BusWrapper.GetTournamentNodeById(tournamentNodeId);
            // If no unit node exists on the bus, nothing is sent at all, not even the session
            // nodes built below.
            if (tournamentNode == null)
            {
                return;
            }
            // Session nodes for the segment go first in the batch, and the refreshed unit node is
            // appended last.
            var sendList =
                new List<DradeZa.Feed.ServiceContract.TournamentNode>(
                    Session.CreateSessionsFor(segment));
            // The switch reads the status stored on the bus before the overwrite below. That is
            // how it detects a change, for example from SCHEDULED to Running. Moving the overwrite
            // above the switch would stop markers from being published. Statuses other than
            // UNOFFICIAL and SCHEDULED produce no marker.
            switch (tournamentNode.Status)
            {
                case DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.UNOFFICIAL:
                    // A node stored as UNOFFICIAL whose segment is now Official gets an OFFICIAL
                    // unit marker.
                    if (segment.SegmentStatus == Segment.ScheduleStatus.Official)
                    {
                        DradeZa.Feed.DataModel.Marker marker = new DradeZa.Feed.DataModel.Marker { Type = DradeZa.Feed.DataModel.MarkerTypeKind.UNIT, Code = DradeZa.Feed.DataModel.MarkerCodeKind.OFFICIAL, Value = tournamentNodeId };
                        BusWrapper.PublishMarker(marker);
                    }
                    break;
                case DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.SCHEDULED:
                    // A node still SCHEDULED on the bus whose segment is now Running gets a START
                    // marker.
                    if (segment.SegmentStatus == Segment.ScheduleStatus.Running)
                    {
                        DradeZa.Feed.DataModel.Marker marker = new DradeZa.Feed.DataModel.Marker { Type = DradeZa.Feed.DataModel.MarkerTypeKind.UNIT, Code = DradeZa.Feed.DataModel.MarkerCodeKind.START, Value = tournamentNodeId };
                        BusWrapper.PublishMarker(marker);
                    }
                    break;
            }
            // The stored status is replaced with the segment status mapped to the feed status
            // kind.
            tournamentNode.Status = Mapper.Map<DradeZa.Feed.ServiceContract.TournamentNodeStatusKind>(segment.SegmentStatus);
            // A schedule calculator is created for each call and disposed straight after it has
            // produced the schedule. The schedule supplies the unit's end time.
            ISegmentScheduleCalc segmentScheduleCalcs = SegmentScheduleCalcFactory.Create();
            SegmentSchedule segmentSchedule = segmentScheduleCalcs.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalcs);
            // Start comes from segment.StartTime and Finish from the computed schedule's EndTime.
            // A null value on either side becomes default(DateTime) through GetValueOrDefault
            // before conversion.
            tournamentNode.ScheduledDate = new DradeZa.Feed.ServiceContract.BaseStartEndDate
            {
                Start = new DradeZa.Feed.ServiceContract.BaseDateTime { DateTime = segment.StartTime.GetValueOrDefault().ToTsfDateTime() },
                Finish = new DradeZa.Feed.ServiceContract.BaseDateTime { DateTime = segmentSchedule.EndTime.GetValueOrDefault().ToTsfDateTime() }
            };
            sendList.Add(tournamentNode);

            BusWrapper.BulkUpdate(sendList);
        }

        /// <summary>
        /// Sets the status of one warm-up period node of a segment's unit to the given schedule
        /// status, leaving its other fields as stored.
        /// </summary>
        public void UpdateWarmupGroupTournamentNode(Segment segment, int number, Segment.ScheduleStatus scheduleStatus)
        {
            string tournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.UNIT);
            // This rebuilds the same period id that PublishUnit gives a warm-up group. For number
            // 2, the code is WARMUP_GROUP_CODE followed by "2", combined with the unit id by
            // GetPeriodId.
            var code = WARMUP_GROUP_CODE + number.ToString();
            string periodId = GetPeriodId(code, tournamentNodeId);
            DradeZa.Feed.ServiceContract.TournamentNode tournamentNode = BusWrapper.GetTournamentNodeById(periodId);
            // No update is sent when that warm-up node was never published.
            if (tournamentNode == null)
            {
                return;
            }
            IList<DradeZa.Feed.ServiceContract.TournamentNode> sendList = new List<DradeZa.Feed.ServiceContract.TournamentNode>();
            // Only the status is changed; the name, Extra and dates stay as fetched from the bus.
            tournamentNode.Status = Mapper.Map<DradeZa.Feed.ServiceContract.TournamentNodeStatusKind>(scheduleStatus);
            sendList.Add(tournamentNode);
            BusWrapper.BulkUpdate(sendList);
        }

        /// <summary>
        /// Builds everything below the competition node. The discipline and its sessions are added
        /// once. Then each category gets a gender node, an event node and one phase node per
        /// segment, and PublishUnit adds the unit subtree under each phase.
        /// </summary>
        private void AddAllSegments(CompetitionSetting competitionSetting, string competitionId)
        {
            IEnumerable<Category> categories = competitionSetting.GetAllCategories();
            // The discipline must be added before the sessions and genders, because both use its
            // node id as their parent.
            DradeZa.Feed.ServiceContract.TournamentNode disciplineTransport = AddDisciplineTransport(competitionSetting, competitionId);
            AddAllSessions(competitionSetting, disciplineTransport.TournamentNodeId);

            // This counter numbers the event relations of non-team categories only, starting at 1.
            int teamSortOrder = 1;
            foreach (var category in categories)
            {
                DradeZa.Feed.ServiceContract.TournamentNode genderTransport = AddGenderToTransport(category, disciplineTransport);
                string eventCode = ResultSystemCode.GetFrom(category, Level.Event);
                CompetitionEvent competitionEvent = category.ParentEvent;
                // For a team competition, the event and its segments are named after the
                // competition event instead of the category.
                bool isTeamPhase = competitionEvent.IsTeamCompetition;
                string categoryName = isTeamPhase ? competitionEvent.Name : category.Name;
                string categoryShortName = isTeamPhase ? competitionEvent.ShortName : category.Name;
                // The node held in phase has type EVENT, and its id is derived from the category.
                var phase = new DradeZa.Feed.ServiceContract.TournamentNode
                {
                    Type = TournamentNodeTypeKind.EVENT,
                    TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(category, TournamentNodeTypeKind.EVENT),
                    Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                    {
                        Name = categoryName,
                        LongName = categoryName,
                        ShortName = categoryShortName
                    },
                    ResultSystemCode = eventCode
                };
                _tournamentNodeTransportList.Add(phase);
                // Team categories always get order 1, and each non-team category takes the next
                // counter value. Categories in the order non-team, team, non-team get orders 1, 1
                // and 2.
                var order = isTeamPhase ? 1 : teamSortOrder++;
                DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relPhaseGender = GetRelTournamentNodeTournamentNode(phase.TournamentNodeId,
                    genderTransport.TournamentNodeId, order);
                _relationTournamentNodeTransportList.Add(relPhaseGender);
                foreach (var segment in category.Segments)
                {
                    string code = ResultSystemCode.GetFrom(segment);
                    // Team phase names use only a Final or Qualification suffix. With event name
                    // "Team Event" and the last segment, the name is "Team Event Final". A
                    // non-team phase in category "Men" with segment "Short Program" is named "Men
                    // - Short Program", with the short name "Short Program".
                    string endCode = segment.IsLastSegment() ? " Final" : " Qualification";
                    string segmentName = isTeamPhase ? categoryName + endCode : categoryName + " - " + segment.Name;
                    string segmentShortName = isTeamPhase ? categoryShortName + endCode : segment.Name;
                    // The node held in unit has type PHASE, and its id is derived from the
                    // segment. The actual UNIT node is created by PublishUnit.
                    var unit = new DradeZa.Feed.ServiceContract.TournamentNode
                    {
                        Type = TournamentNodeTypeKind.PHASE,
                        TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.PHASE),
                        Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                        {
                            Name = segmentName,
                            LongName = segmentName,
                            ShortName = segmentShortName
                        },
                        ResultSystemCode = code
                    };
                    _tournamentNodeTransportList.Add(unit);
                    // Phases are ordered under their event by segment.SortOrder.
                    DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relUnitPhase = GetRelTournamentNodeTournamentNode(unit.TournamentNodeId,
                        phase.TournamentNodeId, segment.SortOrder);
                    _relationTournamentNodeTransportList.Add(relUnitPhase);
                    // The PHASE node id becomes the parent of the unit created inside PublishUnit.
                    PublishUnit(competitionEvent, segment, unit.TournamentNodeId);
                }
            }
        }

        /// <summary>
        /// Adds the session nodes of the non-team competition event under the discipline. The
        /// relations get orders 1, 2, 3 and so on in the order Session returns the sessions. It
        /// then appends whatever further session relations Session supplies, unchanged.
        /// </summary>
        private void AddAllSessions(CompetitionSetting competitionSetting, string disciplineId)
        {
            CompetitionEvent singleOrPairsCompetition = competitionSetting.GetNonTeamCompetition();
            IList<DradeZa.Feed.ServiceContract.TournamentNode> sessionTransports = Session.CreateSessionsFor(singleOrPairsCompetition);
            int order = 1;
            foreach (DradeZa.Feed.ServiceContract.TournamentNode sessionTransport in sessionTransports)
            {
                DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relDisciplineSession = new DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode
                {
                    TournamentNodeId = sessionTransport.TournamentNodeId,
                    ParentTournamentNodeId = disciplineId,
                    Type = DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY,
                    Order = order++
                };
                _tournamentNodeTransportList.Add(sessionTransport);
                _relationTournamentNodeTransportList.Add(relDisciplineSession);
            }
            // These relations come fully built from Session, so this method sets no order or
            // parent on them.
            foreach (DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode transport in Session.CreateSessionRelationsFor(singleOrPairsCompetition))
            {
                _relationTournamentNodeTransportList.Add(transport);
            }
        }

        /// <summary>
        /// Creates the single discipline node under the competition. Its name comes from the common
        /// codes, its Code is the DISCIPLINE constant, and its result system code is taken at
        /// discipline level from the non-team competition event.
        /// </summary>
        private DradeZa.Feed.ServiceContract.TournamentNode AddDisciplineTransport(CompetitionSetting competitionSetting, string competitionId)
        {
            string name = _commonCodes.GetDisciplineName();
            string eventCode = ResultSystemCode.GetFrom(competitionSetting.GetNonTeamCompetition(), Level.Discipline);
            var transport = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.DISCIPLINE,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.DISCIPLINE),
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                {
                    Name = name,
                    LongName = name,
                    ShortName = name
                },
                ResultSystemCode = eventCode,
                Code = DISCIPLINE
            };
            _tournamentNodeTransportList.Add(transport);
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relDisciplineToCompetition =
                GetRelTournamentNodeTournamentNode(transport.TournamentNodeId, competitionId);
            _relationTournamentNodeTransportList.Add(relDisciplineToCompetition);

            return transport;
        }

        /// <summary>
        /// Creates the gender node for a category under the discipline. The gender description is
        /// used for all three name fields, and the relation takes the default order of 1.
        /// </summary>
        private DradeZa.Feed.ServiceContract.TournamentNode AddGenderToTransport(Category category, DradeZa.Feed.ServiceContract.TournamentNode disciplineTransport)
        {
            string eventCode = ResultSystemCode.GetFrom(category, Level.Gender);
            string name = category.GetEventGender().GetDescription();
            var transport = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.GENDER,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(category, TournamentNodeTypeKind.GENDER),
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                {
                    Name = name,
                    LongName = name,
                    ShortName = name
                },
                ResultSystemCode = eventCode
            };
            _tournamentNodeTransportList.Add(transport);
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode rel_tournament_node_tournament_node =
                GetRelTournamentNodeTournamentNode(transport.TournamentNodeId, disciplineTransport.TournamentNodeId);
            _relationTournamentNodeTransportList.Add(rel_tournament_node_tournament_node);
            return transport;
        }

        /// <summary>
        /// Creates the competition node, which uses the same name and short name as the tournament
        /// node. Unlike the tournament node, it has no Code and no scheduled dates.
        /// </summary>
        private DradeZa.Feed.ServiceContract.TournamentNode GetCompetition(CompetitionSetting competitionSetting)
        {
            string name = competitionSetting.GetName();
            string shortName = competitionSetting.GetShortName();
            var competition = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.COMPETITION,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.COMPETITION),
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                {
                    Name = name,
                    LongName = name,
                    ShortName = shortName
                }
            };
            return competition;
        }

        /// <summary>
        /// Creates a bare PERIOD node with only a type, id and code. The callers in PublishUnit
        /// fill in Name, Extra and, for warm-ups, Status.
        /// </summary>
        private static DradeZa.Feed.ServiceContract.TournamentNode GetPeriod(string periodId, string code)
        {
            var transport = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.PERIOD,
                TournamentNodeId = periodId,
                Code = code
            };
            return transport;
        }

        /// <summary>
        /// Every tournament-node relation in this class is built here, except the
        /// discipline-session relations in AddAllSessions. The order is 1 when the caller does not
        /// pass one.
        /// </summary>
        private static DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode GetRelTournamentNodeTournamentNode(string id, string parentId, int order = 1)
        {
            var transport = new DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode
            {
                TournamentNodeId = id,
                ParentTournamentNodeId = parentId,
                Type = DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY,
                Order = order
            };
            return transport;
        }

        /// <summary>
        /// Links a node to a venue location id; PublishUnit passes "Venue." followed by the
        /// common-codes venue code.
        /// </summary>
        private static DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation GetRelTournamentNodeVenueLocation(string tournamentNodeId, string venueLocationId)
        {
            var transport = new DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation
            {
                TournamentNodeId = tournamentNodeId,
                VenueLocationId = venueLocationId
            };
            return transport;
        }

        /// <summary>
        /// The competition's season is mapped to the service-contract Season enum, and its
        /// description fills all three name fields.
        /// </summary>
        private DradeZa.Feed.ServiceContract.TournamentNode GetSeason(CompetitionSetting competitionSetting)
        {
            var season = Mapper.Map<ServiceContracts.Events.Season>(competitionSetting.Season).GetDescription();
            var seasonTransport = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.SEASON,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.SEASON),
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                {
                    Name = season,
                    LongName = season,
                    ShortName = season
                }
            };
            return seasonTransport;
        }

        /// <summary>
        /// Creates the root tournament node, with scheduled dates taken from the competition
        /// setting's start and end dates.
        /// </summary>
        private DradeZa.Feed.ServiceContract.TournamentNode GetTournament(CompetitionSetting competitionSetting)
        {
            var name = competitionSetting.GetName();
            var shortName = competitionSetting.GetShortName();
            var tournamentTransport = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.TOURNAMENT,
                TournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(competitionSetting, TournamentNodeTypeKind.TOURNAMENT),
                Code = TournamentNodeIdGenerator.GetTournamentId(competitionSetting.CompetitionType).Replace(";", string.Empty),
                ScheduledDate = new DradeZa.Feed.ServiceContract.BaseStartEndDate
                {
                    Start = new DradeZa.Feed.ServiceContract.BaseDateTime
                    {
                        DateTime = competitionSetting.StartDate.ToTsfDateTime()
                    },
                    Finish = new DradeZa.Feed.ServiceContract.BaseDateTime
                    {
                        DateTime = competitionSetting.EndDate.ToTsfDateTime()
                    }
                },
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                {
                    Name = name,
                    LongName = name,
                    ShortName = shortName
                }
            };
            return tournamentTransport;
        }

        /// <summary>
        /// For a team competition, the long name joins event, category and segment names, as in
        /// "Team Trophy - Men - Free Skating". Otherwise it joins only category and segment names.
        /// </summary>
        private static string GetUnitLongName(Segment segment)
        {
            CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
            return competitionEvent.IsTeamCompetition ?
                          competitionEvent.Name + " - " + segment.ParentCategory.Name + " - " + segment.Name :
                          segment.ParentCategory.Name + " - " + segment.Name;
        }

        /// <summary>
        /// For a team competition, the result is prefixed with the event name. When the category
        /// type is TEAM_ENTRY_PHASE or TEAM_FINAL_PHASE, the segment's ShortName is used instead of
        /// its Name, giving names like "Team Trophy - Men - SP". For a non-team competition, the
        /// result is always category name, " - ", segment name.
        /// </summary>
        private static string GetUnitName(Segment segment)
        {
            CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
            bool isTeamCompetition = competitionEvent.IsTeamCompetition;
            var segmentName = segment.ParentCategory.Type == Category.Types.TEAM_ENTRY_PHASE || segment.ParentCategory.Type == Category.Types.TEAM_FINAL_PHASE
                 ? segment.ParentCategory.Name + " - " + segment.ShortName
                 : segment.ParentCategory.Name + " - " + segment.Name;
            return isTeamCompetition ? competitionEvent.Name + " - " + segmentName : segment.ParentCategory.Name + " - " + segment.Name;
        }

        /// <summary>
        /// The team short name keeps the category so units of different categories stay
        /// distinguishable. The non-team short name is the segment name alone.
        /// </summary>
        private static string GetUnitShortName(Segment segment)
        {
            CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
            return competitionEvent.IsTeamCompetition ? segment.ParentCategory.Name + " - " + segment.Name : segment.Name;
        }

        /// <summary>
        /// Appends one UNIT node and its relations to the shared lists. The unit gets a relation to
        /// phaseId and one venue relation. Its period children are derived from the computed
        /// schedule: one node per skater group, one per warm-up entry, and one per ice-resurfacing
        /// entry. Both publish methods call it, and it reads _commonCodes, so it must run before
        /// that field is disposed.
        /// </summary>
        private void PublishUnit(CompetitionEvent competitionEvent, Segment segment, string phaseId)
        {
            var tournamentNodeId = TournamentNodeIdGenerator.GetTournamentNodeFrom(segment, TournamentNodeTypeKind.UNIT);
            var code = ResultSystemCode.GetFrom(segment, Level.Segment);
            var name = GetUnitName(segment);
            var longName = GetUnitLongName(segment);
            var shortName = GetUnitShortName(segment);
            // The calculator is disposed as soon as the schedule exists. Only the returned
            // SegmentSchedule is used afterwards.
            ISegmentScheduleCalc segmentScheduleCalc = SegmentScheduleCalcFactory.Create();
            SegmentSchedule segmentSchedule = segmentScheduleCalc.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(segmentScheduleCalc);
            // Medal segments are flagged M; every other segment is flagged NN.
            var completiton = segment.IsMedalSegment() ?
                                  DradeZa.Feed.ServiceContract.BaseCompleteResultMedalKind.M :
                                  DradeZa.Feed.ServiceContract.BaseCompleteResultMedalKind.NN;
            var unit = new DradeZa.Feed.ServiceContract.TournamentNode
            {
                Type = TournamentNodeTypeKind.UNIT,
                TournamentNodeId = tournamentNodeId,
                ScheduledDate = new DradeZa.Feed.ServiceContract.BaseStartEndDate
                {
                    Start = new DradeZa.Feed.ServiceContract.BaseDateTime { DateTime = segment.StartTime.GetValueOrDefault().ToTsfDateTime() },
                    Finish =
                        new DradeZa.Feed.ServiceContract.BaseDateTime
                        {
                            DateTime =
                                segmentSchedule.EndTime.GetValueOrDefault().ToTsfDateTime()
                        }
                },
                Status = Mapper.Map<DradeZa.Feed.ServiceContract.TournamentNodeStatusKind>(segment.SegmentStatus),
                Name = new DradeZa.Feed.ServiceContract.BaseFormattedName { Name = name, LongName = longName, ShortName = shortName },
                Code = segment.ShortName,
                ResultSystemCode = code,
                Medal = completiton
            };
            // A HALF_TIME extension carries segment.StartSecondHalf converted by ToTsfTimeSpan.
            unit.Details.Add(new DradeZa.Feed.ServiceContract.BaseExtension
            {
                Type = "HALF_TIME",
                Value = segment.StartSecondHalf.ToTsfTimeSpan()
            });
            var unitTransport = unit;
            // Team competitions order units by the event's team segment order; other competitions
            // use the segment's SortOrder.
            var order = competitionEvent.IsTeamCompetition ? competitionEvent.GetTeamSegmentOrder(segment) : segment.SortOrder;
            _tournamentNodeTransportList.Add(unitTransport);
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode relUnitPhase =
                GetRelTournamentNodeTournamentNode(unitTransport.TournamentNodeId, phaseId, order);
            _relationTournamentNodeTransportList.Add(relUnitPhase);

            var venueId = "Venue." + _commonCodes.GetVenueCode();
            DradeZa.Feed.ServiceContract.Rel_TournamentNode_VenueLocation venueLocation = GetRelTournamentNodeVenueLocation(tournamentNodeId, venueId);
            _relationVenueLocationTransportList.Add(venueLocation);
            // This counter starts at 1 for each unit, so ice-resurfacing codes restart for every
            // segment.
            int iceResurfacingOrder = 1;
            // Schedule entries are grouped by type, and each type builds its own kind of period
            // node. Entry types that no case handles add nothing.
            foreach (IGrouping<TimeEntry.Types, TimeEntry> groups in segmentSchedule.Times.GroupBy(entry => entry.Type))
            {
                switch (groups.Key)
                {
                    case TimeEntry.Types.Competitor:
                        {
                            // Skater entries are grouped by warm-up group number. Entries 1 to 6
                            // in group 1 and 7 to 12 in group 2 yield exactly two "Group" nodes,
                            // whatever the number of skaters.
                            foreach (IGrouping<int, TimeEntry> group in groups.GroupBy(entry => entry.WarmupGroup))
                            {
                                string code1 = SKATER_GROUP_CODE + group.Key.ToString();
                                DradeZa.Feed.ServiceContract.TournamentNode performanceGroupNode = GetPeriod(GetPeriodId(code1, tournamentNodeId), code1);
                                string title = "Group " + group.Key.ToString();
                                performanceGroupNode.Extra = group.Key.ToTsfSortOrder();
                                performanceGroupNode.Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                                {
                                    Name = title,
                                    LongName = title,
                                    ShortName = title
                                };
                                _tournamentNodeTransportList.Add(performanceGroupNode);
                                // A skater group is ordered under the unit by its group number.
                                DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode performanceGroupToUnitTransport = GetRelTournamentNodeTournamentNode(
                                    performanceGroupNode.TournamentNodeId, unitTransport.TournamentNodeId, group.Key);
                                _relationTournamentNodeTransportList.Add(performanceGroupToUnitTransport);
                            }
                            break;
                        }
                    case TimeEntry.Types.Warmup:
                        {
                            // The status test below looks at all skater entries in the schedule,
                            // not only those of this grouping.
                            var times = segmentSchedule.Times.Where(entry => entry.Type == TimeEntry.Types.Competitor).ToList();
                            // Unlike skater groups, warm-ups are not grouped by number. Each
                            // warm-up entry yields its own node, so two entries with the same
                            // WarmupGroup produce the same period id twice.
                            foreach (TimeEntry timeEntry in groups)
                            {
                                string code1 = WARMUP_GROUP_CODE + timeEntry.WarmupGroup.ToString();
                                DradeZa.Feed.ServiceContract.TournamentNode warmupGroupNode = GetPeriod(GetPeriodId(code1, tournamentNodeId), code1);
                                string title = "Warmup Group " + timeEntry.WarmupGroup.ToString();
                                warmupGroupNode.Extra = timeEntry.WarmupGroup.ToTsfSortOrder();
                                warmupGroupNode.Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                                {
                                    Name = title,
                                    LongName = title,
                                    ShortName = title
                                };
                                // A warm-up group counts as Finished as soon as any skater entry
                                // in the same warm-up group has a result that completed
                                // successfully. An entry with a null CompetitorResult counts as
                                // not completed, and a group with no skater entries stays
                                // SCHEDULED.
                                DradeZa.Feed.ServiceContract.TournamentNodeStatusKind status = times
                                    .Where(entry => entry.WarmupGroup == timeEntry.WarmupGroup)
                                    .Any(item => item.CompetitorResult?.CompletedSuccessfully() ?? false)
                                                  ? DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.FINISHED
                                                  : DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.SCHEDULED;

                                var nodeId = RunSegmentCache.GetSelectedStartListOrderId();
                                // The position is 1-based within the whole schedule, counting
                                // every entry type. With Times = [warm-up, skater, skater,
                                // warm-up], the second warm-up has position 4 and matches only
                                // when the selected start-list order id is 4.
                                var warmupOrderId = segmentSchedule.Times.IndexOf(timeEntry) + 1;
                                if (nodeId == warmupOrderId)
                                {
                                    // Only the warm-up at the selected position, and only while
                                    // the workflow's last state is Started, is reported as
                                    // UNOFFICIAL. This overrides the FINISHED or SCHEDULED value
                                    // computed above.
                                    if (RunSegmentCache.LastState == MelbeVex.Infrastructure.Workflow.States.WarmupGroupOnIce)
                                    {
                                        // The override applies only when RunSegmentCache.LastState
                                        // equals States.WarmupGroupOnIce.
                                        status = DradeZa.Feed.ServiceContract.TournamentNodeStatusKind.UNOFFICIAL;
                                    }
                                }
                                warmupGroupNode.Status = status;
                                _tournamentNodeTransportList.Add(warmupGroupNode);
                                DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode warmupGroupToUnitTransport =
                                    GetRelTournamentNodeTournamentNode(warmupGroupNode.TournamentNodeId,
                                                                       unitTransport.TournamentNodeId, timeEntry.WarmupGroup);
                                _relationTournamentNodeTransportList.Add(warmupGroupToUnitTransport);
                            }
                            break;
                        }
                    case TimeEntry.Types.IceResurfacing:
                        {
                            // Every ice-resurfacing entry gets its own node, numbered by the
                            // running counter.
                            var times = groups.ToList();
                            foreach (TimeEntry entry in times)
                            {
                                string code1 = ICE_RESURFACING_CODE + iceResurfacingOrder.ToString();
                                DradeZa.Feed.ServiceContract.TournamentNode iceResurfacingNode = GetPeriod(GetPeriodId(code1, tournamentNodeId), code1);
                                // The code and the title use the counter value from before this
                                // increment.
                                string title = "Ice Resurfacing " + iceResurfacingOrder++ .ToString();
                                iceResurfacingNode.Extra = iceResurfacingOrder.ToTsfSortOrder();
                                iceResurfacingNode.Name = new DradeZa.Feed.ServiceContract.BaseFormattedName
                                {
                                    Name = title,
                                    LongName = title,
                                    ShortName = title
                                };
                                _tournamentNodeTransportList.Add(iceResurfacingNode);
                                DradeZa.Feed.ServiceContract.Rel_TournamentNode_TournamentNode iceResurfacingTransport = GetRelTournamentNodeTournamentNode(
                                    iceResurfacingNode.TournamentNodeId, unitTransport.TournamentNodeId, iceResurfacingOrder);
                                _relationTournamentNodeTransportList.Add(iceResurfacingTransport);
                            }
                            break;
                        }
                }
            }
        }
    }
}
