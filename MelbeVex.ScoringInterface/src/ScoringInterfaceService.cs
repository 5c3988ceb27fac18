/*
 * Lets the judges' scoring clients read segment data and store element lists, cutter times, GOEs,
 * components and deductions into the current competitor's executed program, using NHibernate
 * sessions. Every write first resolves the program from the competitor result id held in
 * RunSegmentCache. Per-element unit infos and confirmation flags also live in that cache. Changes
 * go out as ResultChanged events on the Prism aggregator and as SignalR hub calls, and aggregator
 * events for clock, segment, skater, expert and main/backup changes are relayed to the hub.
 * UpdateCutterTimes records removals or insertions in instance flags, and the next UpdateElements
 * call applies and clears them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using AutoMapper;
using MelbeVex.Infrastructure;
using ExecutedProgram = MelbeVex.Infrastructure.DomainModel.Performance.ExecutedProgram;
using JudgeType = DradeZa.FigureSkating.Scoring.ServiceContracts.JudgeType;
using SegmentType = DradeZa.FigureSkating.Scoring.ServiceContracts.SegmentType;
using VerificationRule = DradeZa.FigureSkating.Scoring.ServiceContracts.VerificationRule;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Calculation.Calculator.Helpers;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using NHibernate;
using Prism.Events;
using ServiceContracts.Publisher.LiveScores;
using ServiceContracts.RunPerformance;
using Segment = MelbeVex.Infrastructure.DomainModel.Competition.Segment;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using GradeOfExecution = MelbeVex.Infrastructure.DomainModel.Performance.GradeOfExecution;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.ScoringInterface.Extension;
using MelbeVex.ScoringInterface.Helpers;
using MelbeVex.ScoringInterface.Interfaces;

namespace MelbeVex.ScoringInterface
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class ScoringInterfaceService : ServiceContracts.ScoringInterface.IScoringInterfaceService
    {
        /// <summary>
        /// Number of rows every element list is padded to and the minimum size of _elementsStored.
        /// It is also a floor for the accepted GOE index range, so a program with 12 units still
        /// accepts GOE ids 0 to 19.
        /// </summary>
        private const int MaxElements = 20;

        /// <summary>
        /// Static, so it is shared by every instance and changed only by OnMainBackupChanged; it
        /// starts as true. When false, most public methods return null instead of their result and
        /// the handlers skip hub broadcasts. Database writes and cache updates made before those
        /// checks still happen.
        /// </summary>
        private static bool _isMainMode = true;

        private readonly IEventAggregator _eventAggregator;

        private readonly IHubContext<ScoringInterfaceHub, DradeZa.FigureSkating.Scoring.ServiceContracts.IScoringServer> _hubContext;

        private readonly IScoringUnitInfosFactory _scoringUnitInfosFactory;

        /// <summary>
        /// One flag per element row, rebuilt by InitElementsStored with at least MaxElements
        /// entries and updated by SetElementsStored during a verify. UpdateElements compares a
        /// stored unit with the incoming element only when the flag for that index is true. Before
        /// the first rebuild the list is empty, so GetElementsStored answers false for every index.
        /// </summary>
        private readonly List<bool> _elementsStored = new();

        /// <summary>
        /// Set by UpdateCutterTimes when more elements arrive than units are stored and a named
        /// position differs. The next UpdateElements call inserts a unit info at the first
        /// mismatching position and then clears this flag together with _elementRemoved.
        /// </summary>
        private bool _elementInserted;

        /// <summary>
        /// Set by UpdateCutterTimes when fewer elements arrive than units are stored. The next
        /// UpdateElements call drops the first unit whose name differs from the incoming list and
        /// then clears the flag.
        /// </summary>
        private bool _elementRemoved;

        /// <summary>
        /// This and the following collaborators are assigned through public setters, not the
        /// constructor, so they stay null until something sets them; nearly every method below
        /// dereferences them without a check.
        /// </summary>
        public IClockManager ClockManager { get; set; }

        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }

        public IDeductionFactory DeductionFactory { get; set; }

        public IElementGroupCreator ElementGroupCreator { get; set; }

        public ILoggingWrapper LoggingWrapper { get; set; }

        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }

        public IMapper Mapper { get; set; }

        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public INameFinder NameFinder { get; set; }

        public IPrintNamesGenerator PrintNamesGenerator { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public ISessionManager SessionManager { get; set; }

        public ITypeFinder TypeFinder { get; set; }

        public IUnitErrorInformation UnitErrorInformation { get; set; }

        public IValidationProgramFactory ValidationProgramFactory { get; set; }

        /// <summary>
        /// Stores the three constructor dependencies before subscribing, because the handlers use
        /// the hub context and the unit-infos factory as soon as an event arrives. ResultChanged is
        /// handled on a background thread and ClockChanged on the publisher's thread, and the other
        /// subscriptions use Prism's default, the publisher's thread. Prism holds these
        /// subscriptions by weak reference by default, so they last only while the service instance
        /// is alive.
        /// </summary>
        public ScoringInterfaceService(IScoringUnitInfosFactory scoringUnitInfosFactory,
            IEventAggregator eventAggregator,
            IHubContext<ScoringInterfaceHub, DradeZa.FigureSkating.Scoring.ServiceContracts.IScoringServer> hubContext)
        {
            _scoringUnitInfosFactory = scoringUnitInfosFactory;
            _eventAggregator = eventAggregator;
            _hubContext = hubContext;

            // Messages to subscribe
            _eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
            // Segment and skater selection only trigger hub broadcasts here; the resend and skater
            // handlers also reset the cached unit infos from the database.
            _eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(HandleSelectSegmentEvent);
            _eventAggregator.GetEvent<JudgeExpertMessageEvent>().Subscribe(HandleJudgeExpertMessage);
            _eventAggregator.GetEvent<JudgeExpertGlobalMessageEvent>().Subscribe(HandleJudgeExpertGlobalMessage);
            _eventAggregator.GetEvent<SelectSkaterEvent>().Subscribe(HandleSelectSkaterEvent);
            _eventAggregator.GetEvent<Infrastructure.Event.Scoring.ScoringResendSegmentEvent>().Subscribe(HandleScoringResendSegmentEvent);
            _eventAggregator.GetEvent<Infrastructure.Event.Clock.HalfTimeEvent>().Subscribe(HandleHalfTime);
            _eventAggregator.GetEvent<Infrastructure.Event.Clock.ClockChanged>().Subscribe(HandleRunningClock, ThreadOption.PublisherThread);
            // The handler is static, so a main/backup switch reported through any instance changes
            // the mode for all of them.
            _eventAggregator.GetEvent<Infrastructure.Event.Connections.MainBackupChanged>().Subscribe(OnMainBackupChanged);
        }

        /// <summary>
        /// Re-announces the current competitor by reading the start number of the competitor result
        /// cached as current and passing it to HandleSelectSkaterEvent with IsInitDevice false.
        /// That call resets the unit infos and broadcasts CurrentSkaterChanged but leaves the
        /// element authorization untouched. The prepared error response comes back when no result
        /// exists or its start number is zero or negative, and an empty response comes back
        /// otherwise.
        /// </summary>
        public ServiceContracts.Response UpdateSkater(ServiceContracts.Request request)
        {
            // Built up front so that both failure exits return the same error.
            var result = new ServiceContracts.Response
            {
                ErrorMessage = "No starting number found for UpdateSkater",
                HasErrors = true
            };

            int startingNumber;
            // The transaction is used only for reading and is rolled back on every path, so
            // nothing in this session is persisted.
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var currentCompetitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
                    var competitorResult = session.Get<CompetitorResult>(currentCompetitorResultId);
                    if (competitorResult == null)
                    {
                        transaction.Rollback();
                        return result;
                    }

                    startingNumber = competitorResult.StartNumber;

                    transaction.Rollback();
                }
            }

            // A start number of 0 or below is treated like a missing competitor.
            if (startingNumber > 0)
            {
                var skaterEventDto = new SkaterEventDto
                {
                    SkaterId = startingNumber,
                    IsInitDevice = false
                };
                // Runs after the session is disposed; HandleSelectSkaterEvent opens its own
                // session through ResetAllUnitInfos.
                HandleSelectSkaterEvent(skaterEventDto);
            }
            else
            {
                return result;
            }

            return new ServiceContracts.Response();
        }

        /// <summary>
        /// Lists element type abbreviations, each with a one-character type code made by casting
        /// the tuple's second item to char. Synchronized skating has its own list, and every other
        /// category group, unknown ones included, gets the skating list. On backup the result is
        /// null; if building the list throws, the error is logged and an empty list is returned, so
        /// a caller can tell backup (null) from failure (empty).
        /// </summary>
        public Task<List<ElementTypeDto>> GetCustomElementTypes(CategoryGroup categoryGroup, int segmentId)
        {
            // Custom element types are banned on backup
            if (!_isMainMode)
            {
                return Task.FromResult<List<ElementTypeDto>>(null);
            }

            try
            {
                if (categoryGroup == CategoryGroup.SynchronizedSkating)
                {
                    return Task.FromResult(ElementTypeExtension
                        .GetAllSynchronizedElementTypes()
                        .Select(item => new ElementTypeDto
                        {
                            Abbreviation = item.Item1,
                            TypeCode = ((char)item.Item2).ToString()
                        }).ToList());
                }

                return Task.FromResult(ElementTypeExtension.GetAllSkatingElementTypes()
                    .Select(item => new ElementTypeDto
                    {
                        Abbreviation = item.Item1,
                        TypeCode = ((char)item.Item2).ToString()
                    }).ToList());
            }
            catch (Exception ex)
            {
                // The exception is swallowed after logging, and control falls through to the empty
                // list below.
                LoggingWrapper.Error(ex, "Could not GetElementTypes");
            }

            return Task.FromResult(new List<ElementTypeDto>());
        }

        /// <summary>
        /// Builds the element groups for a segment by dispatching on the category group to the
        /// matching ElementGroupCreator method. It returns null on backup, and an empty list when
        /// the segment id is not found or the group has no case. The session is read without a
        /// transaction.
        /// </summary>
        public Task<List<ElementGroupDto>> GetElementGroupInformation(CategoryGroup categoryGroup, int segmentId)
        {
            // Custom element group are banned on backup
            if (!_isMainMode)
            {
                return Task.FromResult<List<ElementGroupDto>>(null);
            }

            // This part only works on main
            using (var session = SessionManager.GetSession())
            {
                var segment = session.Get<Segment>(segmentId);
                if (segment == null)
                {
                    // An unknown segment id yields an empty list rather than null, so a null reply
                    // always means backup mode.
                    return Task.FromResult(new List<ElementGroupDto>());
                }

                // Calls into ElementGroupCreator from this service are serialized by locking on
                // the creator instance itself; any other code that locks the same object shares
                // this lock.
                lock (ElementGroupCreator)
                {
                    switch (categoryGroup)
                    {
                        case CategoryGroup.Singles:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsSingles(segment).ToList());
                        case CategoryGroup.Pairs:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsPairs(segment).ToList());
                        case CategoryGroup.IceDance:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsIceDance(segment).ToList());
                        case CategoryGroup.SoloIceDance:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsSoloIceDance(segment).ToList());
                        case CategoryGroup.PatternDance:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsPatternDance(segment).ToList());
                        case CategoryGroup.SynchronizedSkating:
                            return Task.FromResult(ElementGroupCreator
                                .GetElementGroupsSynchronizedSkating(segment).ToList());
                        default:
                            return Task.FromResult(new List<ElementGroupDto>());
                    }
                }
            }
        }

        /// <summary>
        /// Assembles what a client needs to open a segment: the start list with each competitor's
        /// per-judge element GOEs, component scores and deductions, the judge panel with its
        /// confirmation state, the segment configuration and the current competitor id. Everything
        /// is read inside a transaction that is rolled back at the end. Returns null on backup.
        /// </summary>
        public Task<EventDto> GetEventInformation(int segmentId)
        {
            // Get event information is banned on backup
            if (!_isMainMode)
            {
                return Task.FromResult<EventDto>(null);
            }

            var eventDto = new EventDto();

            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    var segment = session.Get<Segment>(segmentId);
                    eventDto.Id = segment.Id;
                    // The display name joins category and segment names with one space, e.g.
                    // category "Men" and segment "Free Skating" give "Men Free Skating".
                    eventDto.Name = segment.ParentCategory.Name + " " + segment.Name;
                    eventDto.StartList = new List<CompetitorDto>();

                    // The segment's deduction rules are fetched once and reused for every
                    // competitor and for the segment configuration further down.
                    IDeduction deductionsForSegment = GetDeductionsForSegment(segment);
                    foreach (var competitorResult in segment.CompetitorResults)
                    {
                        var program = competitorResult.ExecutedProgram;

                        // The stored-element flags are rebuilt only for the competitor currently
                        // on the ice, as a side effect of this read; other competitors leave
                        // _elementsStored untouched.
                        if (competitorResult.Id == RunSegmentCache.GetCurrentCompetitorResultId())
                        {
                            InitElementsStored(program.Units);
                        }

                        var elementScores = new List<ElementScoreDto>();
                        // Each entry holds one GOE per judge, already ordered by judge id, so the
                        // position inside Goes becomes the judge id. The element id is the unit
                        // index as a plain string, e.g. the third unit becomes "2", and a missing
                        // GOE is sent as 0.
                        var goes = program.GetGradeOfExecutionsOrderedByJudgeIdForUnits();
                        for (var unitIndex = 0; unitIndex < goes.Count; unitIndex++)
                        {
                            var unit = goes[unitIndex];
                            elementScores.AddRange(unit.Goes.Select((goe, judgeId) => new ElementScoreDto
                            {
                                Id = unitIndex.ToString(),
                                CompetitorId = competitorResult.Id,
                                JudgeId = judgeId,
                                Score = goe.HasValue ? (int)goe.Value : 0
                            }));
                        }

                        List<ComponentScoreDto> scoreDtos = new();
                        // Components follow the same pattern: the position of each value inside
                        // SkatingValues becomes JudgeId and the component enum value becomes Id.
                        // An unset value is sent as 0.
                        IDictionary<SkatingComponent, SkatingComponentValues> skatingComponents = program.GetSkatingComponentOrderedByJudgeId();
                        foreach (KeyValuePair<SkatingComponent, SkatingComponentValues> skatingComponent in skatingComponents)
                        {
                            scoreDtos.AddRange(skatingComponent.Value.SkatingValues.Select(
                                (skatingValue, judgeId) => new ComponentScoreDto
                                {
                                    Id = (int)skatingComponent.Key,
                                    CompetitorId = competitorResult.Id,
                                    JudgeId = judgeId,
                                    Score = skatingValue.Value == null ? 0 : (double)skatingValue.Value
                                }));
                        }

                        // Passes every rule of the segment, majority and non-majority, so the
                        // start list carries both kinds of deduction rows.
                        var deductionScoreDtos = GetDeductions(competitorResult, deductionsForSegment.Deductions).ToList();

                        // The participating competitor is handled as possibly null, which is why
                        // the NOC code below uses a null-conditional call.
                        var startingNumber = competitorResult.Entry.Competitor.GetParticipatingCompetitor(
                            segment,
                            competitorResult.Competitor);

                        eventDto.StartList.Add(new CompetitorDto
                        {
                            Name = PrintNamesGenerator.GetNameLongFrom(startingNumber),
                            StartOrder = competitorResult.StartNumber,
                            Id = competitorResult.Id,
                            NocCode = startingNumber?.GetNocCode(),
                            ComponentScores = scoreDtos,
                            DeductionScores = deductionScoreDtos,
                            ElementScores = elementScores
                        });
                    }

                    eventDto.Judges = new List<JudgeDto>();
                    // The official's JudgeId becomes Order and is also the key used for the
                    // confirmation lookup in RunSegmentCache. Only the expert-judge function maps
                    // to ExpertJudge; every other function, referees included, is sent as Judge.
                    foreach (OfficialInSegment officialInSegment in segment.GetJudges(true))
                    {
                        eventDto.Judges.Add(new JudgeDto
                        {
                            Name = PrintNamesGenerator.GetNameLongFrom(officialInSegment.Person),
                            Id = officialInSegment.Id,
                            PersonId = officialInSegment.Person.Id,
                            Order = officialInSegment.JudgeId,
                            ScoreApproved = RunSegmentCache.HasJudgeConfirmed(officialInSegment.JudgeId),
                            Type = officialInSegment.Function == SegmentOfficialFunction.ExpertJudge
                                ? JudgeType.ExpertJudge
                                : JudgeType.Judge
                        });
                    }

                    eventDto.SegmentConfiguration = GetSegmentConfiguration(segment, deductionsForSegment);
                    // Read again from the cache instead of reusing a value from the loop, so it is
                    // set even when the current competitor is not in this segment's start list.
                    eventDto.CurrentCompetitorId = RunSegmentCache.GetCurrentCompetitorResultId();
                    transaction.Rollback();
                }
            }

            return Task.FromResult(eventDto);
        }

        /// <summary>
        /// Reports the mode flag; unlike the other requests, it also answers on backup.
        /// </summary>
        public Task<FsmStatusDto> GetFsmStatus()
        {
            return Task.FromResult(new FsmStatusDto
            {
                IsMainMode = _isMainMode
            });
        }

        /// <summary>
        /// Marks the judge as needing help in the cache on a thread-pool thread, then publishes the
        /// score and technical-input change events.
        /// </summary>
        public Task Help(int judgeId, IScoringServer clients)
        {
            return Task.Run(() =>
            {
                RunSegmentCache.SetJudgeRequiresHelp(judgeId);
                PublishChanges();
            });
        }

        /// <summary>
        /// Routes a confirmation by judge type. Judges, expert judges and referees set their own
        /// flag in the cache, the technical controller confirms or withdraws the whole element
        /// list, and a technical specialist leaves ScoresConfirmed at its default. Change events
        /// are published in every case, even on backup, but the DTO is returned only in main mode.
        /// </summary>
        public Task<ScoresConfirmedDto> ScoresConfirmed(JudgeDto judge, bool confirmed, IScoringServer clients)
        {
            return Task.Run(() =>
            {
                var scoreConfirmation = new ScoresConfirmedDto();
                switch (judge.Type)
                {
                    case JudgeType.Judge:
                    case JudgeType.ExpertJudge:
                    case JudgeType.Referee:
                        scoreConfirmation.ScoresConfirmed = ConfirmScores(judge, confirmed);
                        break;
                    case JudgeType.TechnicalController:
                        // ConfirmElements also publishes a technical-input event, so the
                        // controller path publishes it twice together with PublishChanges below.
                        scoreConfirmation.ScoresConfirmed = ConfirmElements(confirmed);
                        break;
                    case JudgeType.TechnicalSpecialist:
                        break;
                    default:
                        scoreConfirmation.ScoresConfirmed = false;
                        break;
                }

                PublishChanges();
                return _isMainMode ? scoreConfirmation : null;
            });
        }

        /// <summary>
        /// Stores one judge's program component scores for the current competitor and returns that
        /// judge's full component set after the update. Writes are skipped when the list is empty
        /// or the program's scoring is done, but the current set is still returned. Every call,
        /// even one that wrote nothing, resets this judge's confirmation.
        /// </summary>
        public Task<List<ComponentScoreDto>> UpdateComponents(
            List<ComponentScoreDto> components,
            JudgeDto judge,
            IScoringServer clients)
        {
            var result = new List<ComponentScoreDto>();
            try
            {
                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        // checkScoringDone is false, so a finished program does not throw here;
                        // ScoringDone is checked below instead. A null judgement means there is no
                        // current competitor or the judge is locked, and in main mode that gives
                        // an empty list.
                        var judgement = GetJudgement(session, judge.Id, false);
                        if (judgement == null)
                        {
                            transaction.Rollback();
                            return Task.FromResult<List<ComponentScoreDto>>(
                                _isMainMode ? new List<ComponentScoreDto>() : null);
                        }

                        var program = judgement.ParentResult;

                        var scores = judgement.SkatingComponents;
                        if (components.Count > 0 && !program.ExecutedProgram.ScoringDone)
                        {
                            foreach (var component in components)
                            {
                                var valid = true;
                                // Scores outside 0 to 10 count as a clear request: the component
                                // is removed if present and not added otherwise. For example, a
                                // score of 11 for a component currently at 7.5 deletes it. The DTO
                                // itself is also zeroed, so the caller's list item changes.
                                if (component.Score > 10 || component.Score < 0)
                                {
                                    component.Score = 0;
                                    valid = false;
                                }

                                // The DTO id is cast straight to SkatingComponent, so client ids
                                // must use the same numeric values as the enum.
                                var skatingComponent = (SkatingComponent)component.Id;
                                if (scores.ContainsKey(skatingComponent))
                                {
                                    if (!valid)
                                    {
                                        scores.Remove(skatingComponent);
                                    }
                                    else
                                    {
                                        scores[skatingComponent] = (decimal)component.Score;
                                    }
                                }
                                else if (valid)
                                {
                                    scores.Add(skatingComponent, (decimal)component.Score);
                                }
                            }
                            // Commits only when something was sent and scoring is still open;
                            // otherwise the using block ends the transaction without a commit.
                            session.SaveOrUpdate(judgement);

                            transaction.Commit();
                        }

                        // Built from the judgement's dictionary after the changes, so the reply
                        // contains every component this judge has scored, not only the ones just
                        // sent.
                        result.AddRange(scores.Select(skatingComponent => new ComponentScoreDto
                        {
                            CompetitorId = program.Id,
                            JudgeId = judgement.JudgeId,
                            Id = (int)skatingComponent.Key,
                            Score = (double)skatingComponent.Value
                        }));
                    }
                }

                // Runs after the session is closed; it clears this judge's confirmation, notifies
                // the clients and then publishes the change events.
                HandleResetScoresConfirmed(judge.Id, clients);
                PublishChanges();
                
                return Task.FromResult<List<ComponentScoreDto>>(_isMainMode
                    ? result
                    : null);
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "UpdateElementGoe");
                return Task.FromResult<List<ComponentScoreDto>>(null);
            }
        }

        /// <summary>
        /// Stores the start and end times sent for each element on the units and mirrors them into
        /// the temporary unit infos. It first compares the element count with the stored units.
        /// Fewer elements sets _elementRemoved, and more elements with a differing named position
        /// sets _elementInserted; in both cases it returns without saving, so UpdateElements can
        /// apply the structural change first. Runs on a thread-pool thread.
        /// </summary>
        public Task<EmptyDto> UpdateCutterTimes(List<ElementDto> elements,
            IScoringServer clients)
        {
            return Task.Run(() =>
            {
                var result = new EmptyDto();
                var elementsDtoList = new List<ElementDto>(elements);

                try
                {
                    using (var session = SessionManager.GetSession())
                    {
                        using (var transaction = session.BeginTransaction())
                        {
                            var executedProgram = GetProgramFromDatabase(session, false);
                            if (executedProgram == null)
                            {
                                transaction.Rollback();
                                return _isMainMode ? result : null;
                            }

                            var buffer = executedProgram.Units;
                            var program = executedProgram.Result;
                            // For example, 5 elements against 6 stored units marks a removal and
                            // returns at once. The transaction is disposed without a commit, and
                            // the flag stays set until the next UpdateElements call.
                            if (elementsDtoList.Count < buffer.Count)
                            {
                                _elementRemoved = true;
                                return _isMainMode ? result : null;
                            }

                            // When the list grew, positions are compared one by one and equal
                            // names are skipped. Reaching a stored unit with an empty name while
                            // the element has one counts as filling in at the end, so the loop
                            // stops and the times are written. Any other mismatch flags an
                            // insertion and returns; e.g. stored "3T","2A" against sent
                            // "3T","3Lz","2A" mismatches at index 1.
                            if (elementsDtoList.Count > buffer.Count)
                            {
                                for (var i = 0; i < buffer.Count; i++)
                                {
                                    var unit = buffer[i];
                                    var dto = elementsDtoList[i];
                                    if (string.Equals(unit.ElementName, dto.Name))
                                    {
                                        continue;
                                    }

                                    if (string.IsNullOrEmpty(unit.ElementName) &&
                                        !string.IsNullOrEmpty(dto.Name))
                                    {
                                        break;
                                    }

                                    _elementInserted = true;
                                    return _isMainMode ? result : null;
                                }
                            }

                            // Elements are ordered by Order, and trailing rows with neither start
                            // nor end time are then dropped from the end, so padded empty rows
                            // create no units. With 20 rows of which only the first 4 carry times,
                            // 4 remain. Untimed rows placed before the last timed row are kept.
                            var sortedElements = elementsDtoList
                                .OrderBy(dto => dto.Order)
                                .ToList();
                            for (var i = sortedElements.Count - 1; i >= 0; i--)
                            {
                                var elementDto = sortedElements[i];
                                if (elementDto.Start.HasValue || elementDto.End.HasValue)
                                {
                                    break;
                                }
                                sortedElements.RemoveAt(i);
                            }

                            // Every unit's recording times and the matching temporary infos are
                            // cleared first, so a unit whose row was dropped above ends with no
                            // times.
                            var scoringUnitInfos = _scoringUnitInfosFactory.Create();
                            for (var unitInfoIndex = 0; unitInfoIndex < executedProgram.Units.Count; unitInfoIndex++)
                            {
                                Unit unitInfo = executedProgram.Units[unitInfoIndex];
                                unitInfo.StartRecording = null;
                                unitInfo.StopRecording = null;

                                scoringUnitInfos.SetTempElementRecording(unitInfoIndex, null, null);
                            }

                            for (var index = 0; index < sortedElements.Count; index++)
                            {
                                var dto = sortedElements[index];
                                // Relies on FillWithDefaultValuesUntilIndex to return a unit for
                                // this index, so a timed row beyond the stored list still has a
                                // unit to write to.
                                var unit = buffer.FillWithDefaultValuesUntilIndex(index);
                                // Seconds arrive as decimals and are converted through double,
                                // e.g. 12.5 becomes a TimeSpan of 12.5 seconds; a missing value
                                // stays null.
                                unit.StartRecording = dto.Start.HasValue ? TimeSpan.FromSeconds(decimal.ToDouble(dto.Start.Value)) : (TimeSpan?)null;
                                unit.StopRecording = dto.End.HasValue ? TimeSpan.FromSeconds(decimal.ToDouble(dto.End.Value)) : (TimeSpan?)null;
                                scoringUnitInfos.SetTempElementRecording(index, unit.StartRecording,
                                    unit.StopRecording);
                            }

                            // The unit-infos object comes from the factory and goes back to it
                            // through Dispose after use; every method here that creates one
                            // follows this pairing.
                            _scoringUnitInfosFactory.Dispose(scoringUnitInfos);

                            session.SaveOrUpdate(program);
                            transaction.Commit();
                        }
                    }

                    // Runs only after a successful commit; an exception skips it and is logged
                    // below.
                    PublishProgram();
                }
                catch (Exception ex)
                {
                    LoggingWrapper.Error(ex, "UpdateCutterTimes");
                }

                // Errors are logged and swallowed, so in main mode the client receives the empty
                // result even when storing failed.
                return _isMainMode ? result : null;
            });
        }

        /// <summary>
        /// Splits one deduction update into two passes over the same list. Entries with JudgeId 0
        /// or below go to the deductions stored on the program, and entries with JudgeId 0 or above
        /// go to the judge's majority deductions, so JudgeId 0 entries reach both. Each pass
        /// returns null on an exception; the call returns null only when both failed, and otherwise
        /// joins whatever succeeded and publishes a technical-input event.
        /// </summary>
        public Task<List<DeductionScoreDto>> UpdateDeductions(List<DeductionScoreDto> deductions,
            JudgeDto judge, IScoringServer clients)
        {
            var result = new List<DeductionScoreDto>();
            var expertAndRefereeResult = UpdateExpertAndRefereeDeductions(deductions, judge, clients);
            var majorityResult = UpdateMajorityDeductions(deductions, judge, clients);
            if (expertAndRefereeResult == null && majorityResult == null)
            {
                return Task.FromResult<List<DeductionScoreDto>>(null);
            }

            if (expertAndRefereeResult != null)
            {
                result.AddRange(expertAndRefereeResult);
            }

            if (majorityResult != null)
            {
                result.AddRange(majorityResult);
            }

            PublishProgram();
            return Task.FromResult<List<DeductionScoreDto>>(_isMainMode
                ? result
                : null);
        }

        /// <summary>
        /// Stores one judge's GOE per element for the current competitor and returns that judge's
        /// graded elements. Like the component update, it resets the judge's confirmation on every
        /// call, including calls where scoring is done or nothing was sent.
        /// </summary>
        public Task<List<ElementScoreDto>> UpdateElementGoe(List<ElementScoreDto> elementScores,
            JudgeDto judge, IScoringServer clients)
        {
            var result = new List<ElementScoreDto>();
            try
            {
                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var judgement = GetJudgement(session, judge.Id, false);
                        if (judgement == null)
                        {
                            transaction.Rollback();
                            return Task.FromResult<List<ElementScoreDto>>(_isMainMode
                                ? new List<ElementScoreDto>()
                                : null);
                        }

                        var competitorResult = judgement.ParentResult;
                        var goes = judgement.GradeOfExecution;
                        if (elementScores.Count > 0 && !competitorResult.ExecutedProgram.ScoringDone)
                        {
                            // Ids are accepted below the larger of MaxElements and the unit count,
                            // e.g. below 20 for a 12-element program and below 25 for 25 units.
                            // Ids that do not parse or fall outside the range are skipped
                            // silently.
                            var maxElementIndex = Math.Max(MaxElements, competitorResult.ExecutedProgram.Units.Count);
                            foreach (var elementScore in elementScores)
                            {
                                if (int.TryParse(elementScore.Id, out var index)
                                    && index >= 0
                                    && index < maxElementIndex)
                                {
                                    // The GOE list is padded with nulls up to the index, so
                                    // element 7 can be graded while earlier elements are still
                                    // ungraded.
                                    goes.FillWithNullUntilIndex(index);
                                    // GetGradeOfExecution returns null outside -5 to 5, so an
                                    // out-of-range score clears the stored grade instead of being
                                    // rejected.
                                    goes[index] = GetGradeOfExecution(elementScore.Score);
                                }
                            }

                            session.SaveOrUpdate(judgement);

                            transaction.Commit();
                        }

                        // Null GOEs map to int.MinValue as a marker that the next line filters
                        // out, so the reply lists only graded elements. Ids use ToScoringSortOrder
                        // rather than the plain index string.
                        var convertedScores = goes.Select((goe, index) => new ElementScoreDto
                        {
                            CompetitorId = competitorResult.Id,
                            JudgeId = judgement.JudgeId,
                            Id = index.ToScoringSortOrder(),
                            Score = goe.HasValue ? (int)goe : int.MinValue
                        });

                        result.AddRange(convertedScores.Where(dto => dto.Score != int.MinValue));
                    }
                }

                HandleResetScoresConfirmed(judge.Id, clients);
                PublishChanges();
                return Task.FromResult(_isMainMode ? result : null);
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "UpdateElementGoe");
                return Task.FromResult<List<ElementScoreDto>>(null);
            }
        }

        /// <summary>
        /// Brings the technical panel's element list and the stored units into line and returns the
        /// list padded to MaxElements rows. It applies any removal or insertion flagged by
        /// UpdateCutterTimes and marks changed names, falls and '!' markers on the temporary infos.
        /// Unless scoring is done, it then rewrites the units from the elements sorted by Order,
        /// followed by validation, element deductions and the bonus. init builds the reply but
        /// rolls back. A second session resets all confirmations when the stored list no longer
        /// hashes like the received one.
        /// </summary>
        public Task<List<ElementDto>> UpdateElements(List<ElementDto> elements, IScoringServer clients,
            bool init = false, bool verify = false)
        {
            LoggingWrapper.Info("UpdateElements called.");
            var elementsDtoList = new List<ElementDto>(elements);
            var updatedElements = new List<ElementDto>();
            // Captured before any database work and passed to SetTempElement for every element, so
            // all elements in one call share the same running time.
            var elapsedTime = ClockManager.GetCurrentRunningDuration();

            try
            {
                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var executedProgram = GetProgramFromDatabase(session, false);
                        if (executedProgram == null)
                        {
                            transaction.Rollback();
                            // A missing current program gives MaxElements empty rows in main mode
                            // rather than an empty list.
                            return Task.FromResult(_isMainMode
                                ? FillElementListWithDefault(new List<ElementDto>())
                                : null);
                        }

                        var program = executedProgram.Result;
                        var units = executedProgram.Units;
                        var segment = program.ParentSegment;
                        var category = segment.ParentCategory;

                        // dtoList and unitList are working copies used only for the change
                        // comparison below; elementsDtoList stays the full incoming list for the
                        // writes that follow.
                        var dtoList = new List<ElementDto>(elements);
                        var unitList = new List<Unit>(units);
                        var elementRemoved = false;
                        var elementInserted = false;
                        var scoringUnitInfos = _scoringUnitInfosFactory.Create();
                        // Removal path: the first position whose incoming name differs from the
                        // stored unit is dropped from the working unit list and from the cache,
                        // and the cache then reorders its infos. Stored "A","B","C" against
                        // received "A","C" removes "B" at index 1. The loop runs over the incoming
                        // count, which is smaller than the unit count whenever this flag was set.
                        if (_elementRemoved)
                        {
                            // Remove element from database
                            for (var i = 0; i < elementsDtoList.Count; i++)
                            {
                                if (string.Equals(elementsDtoList[i].Name, units[i].ElementName))
                                {
                                    continue;
                                }

                                unitList.RemoveAt(i);
                                RunSegmentCache.RemoveUnitInfo(i);
                                break;
                            }

                            RunSegmentCache.ReOrderUnitInfos();
                            elementRemoved = true;
                        }
                        else if (_elementInserted)
                        {
                            // New element to insert
                            var unitInfos = RunSegmentCache.GetUnitInfos();
                            // The cached infos are walked alongside the incoming list. At the
                            // first position whose name differs, or that lies past the cached
                            // infos, a new info holding only the sent recording times is inserted,
                            // and later infos shift up by one.
                            for (var i = 0; i < elementsDtoList.Count; i++)
                            {
                                var elementDto = elementsDtoList[i];
                                var unitInfo = unitInfos.Count > i ? unitInfos[i] : null;
                                if (string.Equals(elementDto.Name, unitInfo?.ElementName))
                                {
                                    continue;
                                }

                                var unitInfoDto = new UnitInfoDto
                                {
                                    StartRecording = elementDto.Start.HasValue
                                        ? TimeSpan.FromSeconds(
                                            decimal.ToDouble(elementDto.Start.Value))
                                        : (TimeSpan?)null,
                                    StopRecording = elementDto.End.HasValue
                                        ? TimeSpan.FromSeconds(
                                            decimal.ToDouble(elementDto.End.Value))
                                        : (TimeSpan?)null
                                };

                                unitInfos.Insert(i, unitInfoDto);
                                break;
                            }

                            // Update cache
                            for (var i = 0; i < unitInfos.Count; i++)
                            {
                                var unitInfoDto = unitInfos[i];
                                // The whole list is written back by index so that the cache
                                // follows the shifted order.
                                RunSegmentCache.SetUnitInfo(i, unitInfoDto);
                            }

                            // Store elements in database
                            dtoList = elementsDtoList
                                .Where(dto => !string.IsNullOrEmpty(dto.Name))
                                .ToList();
                            // Unnamed rows are dropped from both sides so that padded empty rows
                            // do not offset positions in the comparison below.
                            unitList = units
                                .Where(unit => !string.IsNullOrEmpty(unit.ElementName))
                                .ToList();

                            elementInserted = true;
                        }

                        // Only positions with a named stored unit, an incoming element and a true
                        // stored flag are compared. A different name, ignoring level and invalid
                        // signs, sets HasChanged on the temporary info; a fall state or '!' marker
                        // present on one side only sets HasChangedJudgeIceDance.
                        for (var index = 0; index < unitList.Count; index++)
                        {
                            var unit = unitList[index];
                            var element = dtoList.Count > index ? dtoList[index] : null;
                            if (string.IsNullOrEmpty(unit.ElementName)
                                || element == null
                                || !GetElementsStored(index))
                            {
                                continue;
                            }

                            // Compare existing elements
                            var unitName = NameFinder.GetNameWithoutLevel(unit.ElementName)
                                ?.RemoveInvalidSigns();
                            var elementName = NameFinder.GetNameWithoutLevel(element.Name)
                                ?.RemoveInvalidSigns();

                            if (!string.Equals(unitName, elementName))
                            {
                                scoringUnitInfos.SetTempElementHasChanged(index, true);
                            }

                            // Only a fall count of exactly 1 counts as a fall here: stored 1
                            // against incoming 0 marks a change, while 2 against 0 does not,
                            // because both sides count as not 1.
                            var unitFallIn = unit.FallIn == 1;
                            var dtoFallIn = (element.FallIn ?? 0) == 1;
                            if (unitFallIn != dtoFallIn)
                            {
                                scoringUnitInfos.SetTempElementHasChangedJudgeIceDance(index, true);
                            }

                            var unitIsNoValue = unit.Info.Contains('!');
                            var dtoIsNoValue = element.Info.Contains('!');
                            if (unitIsNoValue != dtoIsNoValue)
                            {
                                scoringUnitInfos.SetTempElementHasChangedJudgeIceDance(index, true);
                            }
                        }

                        // Both structural flags are cleared before the writes below, so they are
                        // already cleared if a later step throws.
                        _elementInserted = false;
                        _elementRemoved = false;

                        var storeFallIn = false;
                        var storeExtendedLift = false;
                        // Every write below is skipped once scoring is done; the reply is still
                        // built afterwards.
                        if (!executedProgram.ScoringDone)
                        {
                            // Cached infos beyond the incoming list length are removed and their
                            // review status is reset to None; a padded 20-row list against 20
                            // infos removes none.
                            var unitInfoDtos = RunSegmentCache.GetUnitInfos();
                            for (var i = elementsDtoList.Count; i < unitInfoDtos.Count; i++)
                            {
                                RunSegmentCache.RemoveUnitInfo(i);
                                scoringUnitInfos.SetTempElementReviewStatus(i, ReviewStatus.None);
                            }

                            // Clear all elements from database
                            for (var index = units.Count - 1; index >= 0; index--)
                            {
                                // Units are deleted only for verify or after a removal or
                                // insertion; otherwise the loop skips every unit and the existing
                                // units are updated in place. Walking backwards keeps the
                                // remaining indexes valid while removing.
                                if (!(verify || elementRemoved || elementInserted))
                                {
                                    continue;
                                }

                                session.Delete(units[index]);
                                units.RemoveAt(index);
                            }

                            // Persist elements to database
                            session.Flush();
                            // Sorting by Order puts the rows in panel order, and every loop below
                            // addresses units by this sorted position.
                            var sortedElements = elementsDtoList.OrderBy(dto => dto.Order).ToList();
                            for (var index = 0; index < sortedElements.Count; index++)
                            {
                                // Negative fall counts are raised to 0, rows with no fall on
                                // either side are skipped, and an equal count is left alone.
                                // Otherwise the unit's count is replaced, the fall is written into
                                // Info1, the unit info is rebuilt from Info1 and storeFallIn is
                                // set; e.g. incoming 2 against stored 1 changes the unit to 2.
                                var fallIn = sortedElements[index].FallIn ?? 0;
                                if (fallIn < 0)
                                {
                                    fallIn = 0;
                                }

                                var unit = units.FillWithDefaultValuesUntilIndex(index);
                                if (fallIn <= 0 && unit.FallIn <= 0)
                                {
                                    continue;
                                }

                                if (unit.FallIn == fallIn)
                                {
                                    continue;
                                }

                                unit.FallIn = fallIn;
                                unit.Info1 = UnitErrorInformation.SetFallToInfo(unit.Info1, unit.FallIn);
                                UnitErrorInformation.SetUnitInfoFromInfo1(unit, segment.ParentCategory);
                                session.SaveOrUpdate(program);
                                storeFallIn = true;
                            }

                            for (var index = 0; index < sortedElements.Count; index++)
                            {
                                // storeExtendedLift becomes true when the '>' marker appears on
                                // exactly one side, the incoming Info or the stored unit's Info.
                                // Nothing is written in this loop; the flag only makes the reply
                                // be rebuilt from the units.
                                var extendedLiftValue = sortedElements[index].Info?.Contains('>') ?? false;
                                var unit = units.FillWithDefaultValuesUntilIndex(index);
                                if (!(unit.Info.Contains('>') && extendedLiftValue) &&
                                    (unit.Info.Contains('>') || extendedLiftValue))
                                {
                                    storeExtendedLift = true;
                                }
                            }

                            // Set elements in segment config
                            session.Flush();
                            // Each sorted element is written into its temporary info through
                            // SetTempElement with the shared running time. The values that call
                            // returns, not the element's own, are then copied onto the unit, so
                            // IsSecondHalf and ExecutionTime come from the info.
                            for (var segmentIndex = 0; segmentIndex < sortedElements.Count; segmentIndex++)
                            {
                                var elementDto = sortedElements[segmentIndex];
                                var unitInfoDto = scoringUnitInfos.SetTempElement(
                                    segment, segmentIndex, elementDto.Name, elapsedTime);

                                // Persist values in database
                                var unit = units.FillWithDefaultValuesUntilIndex(segmentIndex);
                                unit.ElementName = unitInfoDto.ElementName;
                                unit.IsSecondHalf = unitInfoDto.IsSecondHalf;
                                unit.ExecutionTime = unitInfoDto.ExecutionTime;
                                unit.HasChanged = unitInfoDto.HasChanged;
                                unit.HasChangedJudgeIceDance = unitInfoDto.HasChangedJudgeIceDance;
                                unit.StartRecording = unitInfoDto.StartRecording;
                                unit.StopRecording = unitInfoDto.StopRecording;

                                // Info1 and Info are overwritten from the element, replacing the
                                // fall written into Info1 by the earlier loop; the fall is written
                                // back into Info1 from unit.FallIn a few steps later.
                                unit.Info1 = elementDto.Info1;
                                unit.Info = elementDto.Info;

                                // Review state
                                if (elementDto.ReviewState.HasValue)
                                {
                                    var reviewStatus = Mapper.Map<ReviewStatus>(elementDto.ReviewState.Value);
                                    scoringUnitInfos.SetTempElementReviewStatus(segmentIndex, reviewStatus);
                                }

                                // Recalculate parameters
                                if (verify)
                                {
                                    var isNoValue = TypeFinder.IsNoValueElement(unit.ElementName, segment);
                                    scoringUnitInfos.SetTempElementIsNoValue(segmentIndex, isNoValue);
                                    SetElementsStored(segmentIndex, true);
                                }
                                else if (string.IsNullOrEmpty(unit.ElementName))
                                {
                                    scoringUnitInfos.SetTempElementIsNoValue(segmentIndex, false);
                                }

                                unit.Info1 = UnitErrorInformation.SetFallToInfo(unit.Info1, unit.FallIn);
                                // An unnamed row whose Info1 holds 'F', 'e', '!' or 'S' gets the
                                // name "_" while SetUnitInfoFromInfo1 and the temporary info
                                // updates run. The final line of the loop removes every underscore
                                // from the name, so such a row ends with an empty name again.
                                if (string.IsNullOrEmpty(unit.ElementName) &&
                                    !string.IsNullOrEmpty(unit.Info1))
                                {
                                    if (unit.Info1.Contains('F') || unit.Info1.Contains('e') ||
                                        unit.Info1.Contains('!') || unit.Info1.Contains('S'))
                                    {
                                        unit.ElementName = "_";
                                    }
                                }

                                UnitErrorInformation.SetUnitInfoFromInfo1(unit, segment.ParentCategory);
                                scoringUnitInfos.SetTempElementFallIn(segmentIndex, unit.FallIn);

                                // Info is passed through SetTempInfo, and the value that call
                                // returns replaces unit.Info, so the stored Info is the one the
                                // temporary info holds.
                                unitInfoDto = scoringUnitInfos.SetTempInfo(segmentIndex, unit.Info);
                                unit.Info = unitInfoDto.Info;
                                scoringUnitInfos.SetTempInfo1(segmentIndex, unit.Info1);
                                unit.ElementName = unit.ElementName.Replace("_", string.Empty);
                            }
                        }

                        // After verify or a structural change the units are saved and flushed.
                        // Validation and the variety bonus run only for verify or a removal, while
                        // element deductions are recalculated after an insertion as well.
                        if (verify || elementRemoved || elementInserted)
                        {
                            session.SaveOrUpdate(program);
                            session.Flush();
                            if (verify || elementRemoved)
                            {
                                // Validates the elements and calculates the bonus
                                ValidateProgram(executedProgram);
                            }

                            // Changes the deductions only for ice dance and synchronized skating
                            // categories.
                            CalculateElementDeduction(executedProgram);
                            session.SaveOrUpdate(program);
                            session.Flush();
                        }

                        // Sends the program's variety bonus to the calling clients on every call,
                        // even when nothing was validated.
                        UpdateBonus(executedProgram, clients);

                        
                        // Create return element DTO and recalculate deductions
                        if (verify || storeFallIn || storeExtendedLift ||
                            elementInserted || elementRemoved || init)
                        {
                            // Unset recording times are sent as -1 and an unset execution time as
                            // 0, and an empty Info1 becomes "F" when Info contains 'F'. Info2 to
                            // Info4 come from the full name and the names without level for
                            // referee and judge, the last with '>' and 'S' stripped from Info.
                            // IsNoValue is recomputed from the segment for verify or when no fall,
                            // lift or structural change was found, and otherwise copied from the
                            // incoming element at the same index.
                            updatedElements.AddRange(units.Select((unit, index) =>
                            {
                                return new ElementDto
                                {
                                    Id = index.ToString(),
                                    Name = unit.ElementName,
                                    NameNoLevel = NameFinder.GetNameWithoutLevelReferee(
                                        category.Type, unit.ElementName),
                                    NameNoLevelJudge = NameFinder.GetNameWithoutLevelJudge(
                                        category.Type, unit.ElementName),
                                    IsSecondHalf = unit.IsSecondHalf,
                                    Order = index,
                                    Start = unit.StartRecording == null
                                        ? -1
                                        : (decimal)unit.StartRecording.Value.TotalSeconds,
                                    End = unit.StopRecording == null
                                        ? -1
                                        : (decimal)unit.StopRecording.Value.TotalSeconds,
                                    ExecutionTime = unit.ExecutionTime == null
                                        ? 0
                                        : (decimal)unit.ExecutionTime.Value.TotalSeconds,
                                    Info = unit.Info,
                                    Info1 = string.IsNullOrEmpty(unit.Info1)
                                        ? !string.IsNullOrEmpty(unit.Info) &&
                                          unit.Info.Contains('F')
                                            ? 'F'.ToString()
                                            : string.Empty
                                        : unit.Info1,
                                    Info2 = UnitErrorInformation.GetUnitInfo2(
                                        unit.ElementName, unit.Info, segment.ParentCategory),
                                    Info3 = UnitErrorInformation.GetUnitInfo2(
                                        NameFinder.GetNameWithoutLevelReferee(category.Type,
                                            unit.ElementName), unit.Info, segment.ParentCategory),
                                    Info4 = UnitErrorInformation.GetUnitInfo2(
                                        NameFinder.GetNameWithoutLevelJudge(category.Type,
                                            unit.ElementName), unit.Info?.Replace(">", string.Empty).Replace("S", string.Empty), segment.ParentCategory),
                                    FallIn = unit.FallIn,
                                    HasChanged = unit.HasChanged,
                                    HasChangedJudgeIceDance = unit.HasChangedJudgeIceDance,
                                    IsNoValue = storeFallIn || storeExtendedLift || elementInserted ||
                                                       elementRemoved
                                        ? verify ? TypeFinder.IsNoValueElement(unit.ElementName, segment) : GetNoValue(elements, index)
                                        : TypeFinder.IsNoValueElement(unit.ElementName, segment),
                                    ReviewState = Mapper.Map<ElementReviewState>(
                                        RunSegmentCache.GetElementReviewStatus(index))
                                };
                            }));

                            // With init the reply is built but every write in this session,
                            // flushed ones included, is rolled back, so an initial load leaves the
                            // stored program unchanged; otherwise the transaction commits. Either
                            // way the temporary infos are reset from the program afterwards.
                            if (init)
                            {
                                transaction.Rollback();
                            }
                            else
                            {
                                transaction.Commit();
                            }

                            scoringUnitInfos.ResetAllUnitInfos(executedProgram);
                        }
                        else
                        {
                            // Copies the cached infos as they stand; IsNoValue comes from the
                            // incoming element at the same index, except for unnamed rows, which
                            // are always false.
                            var unitInfoDtos = RunSegmentCache.GetUnitInfos();
                            updatedElements.AddRange(unitInfoDtos.Select((dto, index) =>
                            {
                                return new ElementDto
                                {
                                    Id = index.ToString(),
                                    Name = dto.ElementName,
                                    NameNoLevel = NameFinder.GetNameWithoutLevelReferee(
                                        category.Type, dto.ElementName),
                                    NameNoLevelJudge = NameFinder.GetNameWithoutLevelJudge(
                                        category.Type, dto.ElementName),
                                    IsSecondHalf = dto.IsSecondHalf,
                                    Order = index,
                                    Start = dto.StartRecording == null
                                        ? -1
                                        : (decimal)dto.StartRecording.Value.TotalSeconds,
                                    End = dto.StopRecording == null
                                        ? -1
                                        : (decimal)dto.StopRecording.Value.TotalSeconds,
                                    ExecutionTime = dto.ExecutionTime == null
                                        ? 0
                                        : (decimal)dto.ExecutionTime.Value.TotalSeconds,
                                    Info = dto.Info,
                                    Info1 = dto.Info1,
                                    Info2 = UnitErrorInformation.GetUnitInfo2(
                                        dto.ElementName, dto.Info, segment.ParentCategory),
                                    Info3 = UnitErrorInformation.GetUnitInfo2(
                                        NameFinder.GetNameWithoutLevelReferee(category.Type,
                                            dto.ElementName), dto.Info, segment.ParentCategory),
                                    Info4 = UnitErrorInformation.GetUnitInfo2(
                                        NameFinder.GetNameWithoutLevelJudge(category.Type,
                                            dto.ElementName), dto.Info?.Replace(">", string.Empty).Replace("S", string.Empty), segment.ParentCategory),
                                    FallIn = dto.FallIn,
                                    HasChanged = dto.HasChanged,
                                    HasChangedJudgeIceDance = dto.HasChangedJudgeIceDance,
                                    IsNoValue = string.IsNullOrEmpty(dto.ElementName)
                                        ? false
                                        : GetNoValue(elements, index),
                                    ReviewState = Mapper.Map<ElementReviewState>(
                                        RunSegmentCache.GetElementReviewStatus(index))
                                };
                            }));
                            transaction.Rollback();
                        }

                        _scoringUnitInfosFactory.Dispose(scoringUnitInfos);
                    }
                }

                // Reject all scores if elements changed
                using (var session = SessionManager.GetSession())
                {
                    // A second session reloads the program after the first one is closed, so the
                    // comparison sees the committed units, or the unchanged ones after an init.
                    using (var transaction = session.BeginTransaction())
                    {
                        var executedProgram = GetProgramFromDatabase(session, false);
                        if (executedProgram == null)
                        {
                            transaction.Rollback();
                            // Here the incoming list comes back unpadded, unlike the other
                            // main-mode replies.
                            return Task.FromResult(_isMainMode ? elementsDtoList : null);
                        }

                        var segment = executedProgram.Result.ParentSegment;

                        // Both sides are hashed from name, Info1 and Info with '>' removed, so
                        // only that marker is ignored, and padded rows with empty fields add
                        // nothing to the string. A difference outside verify withdraws the element
                        // authorization and every judge's confirmation. The hashes come from
                        // string.GetHashCode, so they are compared only within this call.
                        var validElementsHash = GetHash(executedProgram.Units);
                        var receivedElementsHash = GetHash(elements);
                        if (!verify && validElementsHash != receivedElementsHash)
                        {
                            HandleResetElementsAuthorized(clients);
                            foreach (var judgeInSegment in segment.GetJudges(true))
                            {
                                HandleResetScoresConfirmed(judgeInSegment.JudgeId, clients);
                            }
                        }

                        transaction.Rollback();
                    }
                }

                PublishProgram();
                // The reply is padded to MaxElements rows: a program with 8 units yields 8 real
                // rows and 12 blank ones.
                return Task.FromResult(_isMainMode ? FillElementListWithDefault(updatedElements) : null);
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "UpdateElements");
                return Task.FromResult<List<ElementDto>>(null);
            }
        }

        /// <summary>
        /// Treats the panel state as an element-list confirmation, like the technical controller
        /// path of ScoresConfirmed, and completes synchronously.
        /// </summary>
        public Task UpdatePanelStatus(PanelStateDto panelState, IScoringServer clients)
        {
            ConfirmElements(panelState.ElementsAuthorized);
            return Task.CompletedTask;
        }

        #region Private helper methods

        /// <summary>
        /// Sums the per-unit deductions into the element deduction, for ice dance and synchronized
        /// skating only. Units deducting 1 and 0.5 store 1.5, and a sum of zero or below removes
        /// the entry through SetDeduction.
        /// </summary>
        private static void CalculateElementDeduction(ExecutedProgram executedProgram)
        {
            var segmentCategory = executedProgram.Result.ParentSegment.ParentCategory;
            if (segmentCategory.Type != Category.Types.IceDance
                && segmentCategory.Type != Category.Types.SynchronizedSkating)
            {
                return;
            }

            var elementDeduction = executedProgram.Units.Sum(unit => unit.Deduction);
            SetDeduction(executedProgram, DeductionType.ElementDeductions, elementDeduction);
        }

        /// <summary>
        /// Writes the element-list confirmation to the cache, announces it as technical input and
        /// always reports success.
        /// </summary>
        private bool ConfirmElements(bool confirmed)
        {
            RunSegmentCache.SetElementListConfirmation(confirmed);
            PublishProgram();
            return true;
        }

        /// <summary>
        /// Stores the confirmation under the judge DTO's Id and always reports success; no event is
        /// published here, since ScoresConfirmed does that.
        /// </summary>
        private bool ConfirmScores(JudgeDto judge, bool confirmed)
        {
            RunSegmentCache.SetConfirmation(judge.Id, confirmed);
            return true;
        }

        /// <summary>
        /// Pads the list with blank rows up to MaxElements; a list already at or above MaxElements
        /// is returned as an unchanged copy. New rows take their position as order, so a 3-element
        /// list gets rows with order 3 to 19, ids from ToScoringSortOrder, and -1 start and end
        /// like unset recordings elsewhere.
        /// </summary>
        private static List<ElementDto> FillElementListWithDefault(IEnumerable<ElementDto> segmentElements)
        {
            const int start = -1;
            const int end = -1;

            // Add empty rows until MAX_ELEMENTS reached
            var dtoList = new List<ElementDto>(segmentElements);
            for (var index = dtoList.Count + 1; index <= MaxElements; index++)
            {
                var order = index - 1;
                dtoList.Add(new ElementDto
                {
                    Id = order.ToScoringSortOrder(),
                    Order = order,
                    Name = string.Empty,
                    NameNoLevel = string.Empty,
                    NameNoLevelJudge = string.Empty,
                    Info = string.Empty,
                    Info1 = string.Empty,
                    Info2 = string.Empty,
                    Info3 = string.Empty,
                    Info4 = string.Empty,
                    FallIn = 0,
                    IsNoValue = false,
                    ExecutionTime = 0,
                    IsSecondHalf = false,
                    HasChanged = false,
                    HasChangedJudgeIceDance = false,
                    ReviewState = ElementReviewState.None,
                    Start = start,
                    End = end
                });
            }

            return dtoList;
        }

        /// <summary>
        /// Turns the program's deductions into one or more rows per segment rule; a null rule list
        /// gives an empty result.
        /// </summary>
        private IEnumerable<DeductionScoreDto> GetDeductions(CompetitorResult competitorResult,
            IList<SegmentDeductionRule> deductionsForSegment)
        {
            var result = new List<DeductionScoreDto>();
            var program = competitorResult.ExecutedProgram;
            var deductions = program.Deductions;
            if (deductionsForSegment == null)
            {
                return result;
            }

            foreach (var segmentDeductionRule in deductionsForSegment)
            {
                // Skip majority deductions
                if (!segmentDeductionRule.IsMajorityDeduction)
                {
                    // Non-majority rule: the stored value, or 0 when absent, is run through the
                    // minority calculator. Falls also carry the count, fall-in and fall-out
                    // figures; other types send 0 for them.
                    var deductionValue = (decimal)0;
                    if (deductions.TryGetValue(segmentDeductionRule.DeductionType, out var deductionDecimal))
                    {
                        deductionValue = deductionDecimal;
                    }

                    // A calculator is created for each rule and handed back to its factory after
                    // use; the deduction and segment-rule objects below follow the same pairing.
                    var minorityDeductionCalc = MinorityDeductionCalcFactory.Create(program);
                    var calculatedDeduction = minorityDeductionCalc.CalculateDeduction(deductionValue, segmentDeductionRule.DeductionType);
                    var calculatedCount = minorityDeductionCalc.CalculateCount(calculatedDeduction, segmentDeductionRule.DeductionType);

                    var fallsInDeduction = 0;
                    var fallsOutDeduction = 0;

                    // To determine falls in and falls out the deduction must be of the type fall
                    var isFallDeduction = segmentDeductionRule.DeductionType == DeductionType.Falls;
                    if (isFallDeduction)
                    {
                        fallsInDeduction = minorityDeductionCalc.CalculateFallsInDeduction();
                        fallsOutDeduction = minorityDeductionCalc.CalculateFallsOutDeduction(calculatedDeduction, segmentDeductionRule.DeductionType);
                    }

                    MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);

                    var deduction = DeductionFactory.FindDeductionsFor(competitorResult.ParentSegment);
                    var deductionFactor = deduction.GetDeductionFactor(segmentDeductionRule.DeductionType);
                    DeductionFactory.Dispose(deduction);
                    // Cannot devide by zero. Exception will be thrown.
                    var calculatedDeductionValue = isFallDeduction
                        ? calculatedDeduction
                        : deductionFactor > 0
                            ? calculatedDeduction / deductionFactor
                            : calculatedDeduction;

                    // Referee rules get JudgeId 0 and all other responsibles -1; UpdateDeductions
                    // uses these ids to route client edits back to the program rather than to a
                    // judge.
                    result.Add(new DeductionScoreDto
                    {
                        Id = (int)segmentDeductionRule.DeductionType,
                        Score = decimal.ToDouble(calculatedDeductionValue) * -1,
                        Count = isFallDeduction ? calculatedCount : 0,
                        FallOut = isFallDeduction ? fallsOutDeduction : 0,
                        FallIn = isFallDeduction ? fallsInDeduction : 0,
                        CompetitorId = competitorResult.Id,
                        DeductionDtoId = (int)segmentDeductionRule.DeductionType,
                        JudgeId = segmentDeductionRule.Responsible == Responsible.Referee
                            ? 0
                            : -1
                    });
                }
                else
                {
                    // Majority deductions
                    var segmentRule = SegmentRuleFactory.FindRuleFrom(competitorResult.ParentSegment);
                    // The number of judge slots comes from GetMaxNumberOfJudges given the rule's
                    // judge count.
                    var numberOfJudges = program.GetMaxNumberOfJudges(segmentRule.NumberOfJudges);
                    SegmentRuleFactory.Dispose(segmentRule);
                    var deductionDtoList = new List<DeductionScoreDto>();

                    // Add dummy for observers
                    for (var judgeIndex = 0; judgeIndex < numberOfJudges; judgeIndex++)
                    {
                        // A row is built for every slot, but only slots with a judgement are
                        // added. A judge who did not call this deduction gets Score 0 and no
                        // count, and a judge who did gets count 1 and the negated majority value.
                        var deduction = new DeductionScoreDto
                        {
                            Id = segmentDeductionRule.Type,
                            DeductionDtoId = segmentDeductionRule.Type,
                            CompetitorId = competitorResult.Id,
                            JudgeId = -1,
                            Score = 0
                        };

                        var judgement = program.Judgements.FirstOrDefault(j => j.JudgeId.Equals(judgeIndex));
                        if (judgement != null)
                        {
                            deduction.JudgeId = judgement.JudgeId;
                            if (judgement.Deductions.Contains(segmentDeductionRule.MajorityDeductionType))
                            {
                                deduction.Count = 1;
                                deduction.Score = decimal.ToDouble(segmentDeductionRule.MajorityValue) * -1;
                            }

                            deductionDtoList.Add(deduction);
                        }
                    }

                    result.AddRange(deductionDtoList);

                    var majorityCalc = MajorityDeductionCalcFactory.Create(program);
                    // Aggregated majority results follow the per-judge rows, ordered with
                    // deductions that were given first, and always carry JudgeId -1.
                    var majorityDeductions =
                        majorityCalc.GetDeductions(false)
                            .OrderByDescending(x => x.DeductionWasGiven);
                    MajorityDeductionCalcFactory.Dispose(majorityCalc);

                    result.AddRange(majorityDeductions
                        .Select(majorityDeductionValue => new DeductionScoreDto
                        {
                            Id = (int)majorityDeductionValue.Type,
                            Score = decimal.ToDouble(majorityDeductionValue.Value) * -1,
                            Count = majorityDeductionValue.NumberOfCalls,
                            CompetitorId = competitorResult.Id,
                            DeductionDtoId = (int)majorityDeductionValue.Type,
                            JudgeId = -1
                        }));
                }
            }

            return result;
        }

        private IDeduction GetDeductionsForSegment(Segment segment)
        {
            var deductionsForSegment = DeductionFactory.FindDeductionsFor(segment);
            DeductionFactory.Dispose(deductionsForSegment);
            return deductionsForSegment;
        }

        /// <summary>
        /// Indexes past the flag list count as not stored, so an uninitialised list turns change
        /// marking off.
        /// </summary>
        private bool GetElementsStored(int index)
        {
            return index < _elementsStored.Count && _elementsStored[index];
        }

        /// <summary>
        /// Casts a client GOE straight to the enum: 3 becomes enum value 3, and anything outside -5
        /// to 5, such as 6, becomes null so the grade is cleared.
        /// </summary>
        private static GradeOfExecution? GetGradeOfExecution(int gradeOfExecution)
        {
            if (gradeOfExecution < -5 || gradeOfExecution > 5)
            {
                return null;
            }

            return (GradeOfExecution)gradeOfExecution;
        }

        /// <summary>
        /// Joins name, Info1 and Info of every unit with '&gt;' removed and hashes the result; null
        /// parts add nothing.
        /// </summary>
        private static int GetHash(IEnumerable<Unit> units)
        {
            var stringBuilder = new StringBuilder();
            foreach (var unit in units)
            {
                stringBuilder.Append(unit.ElementName);
                stringBuilder.Append(unit.Info1?.Replace(">".ToString(CultureInfo.InvariantCulture), string.Empty));
                stringBuilder.Append(unit.Info?.Replace(">".ToString(CultureInfo.InvariantCulture), string.Empty));
            }

            return stringBuilder.ToString().GetHashCode();
        }

        /// <summary>
        /// Builds the same string from DTOs as the unit overload does from units; the two must stay
        /// in step, or an unchanged list would hash differently and every UpdateElements call would
        /// reset all confirmations.
        /// </summary>
        private static int GetHash(IEnumerable<ElementDto> units)
        {
            var stringBuilder = new StringBuilder();
            foreach (var unit in units)
            {
                stringBuilder.Append(unit.Name);
                stringBuilder.Append(unit.Info1?.Replace(">".ToString(CultureInfo.InvariantCulture), string.Empty));
                stringBuilder.Append(unit.Info?.Replace(">".ToString(CultureInfo.InvariantCulture), string.Empty));
            }

            return stringBuilder.ToString().GetHashCode();
        }

        /// <summary>
        /// Hashes the deduction entries in enumeration order using the default string form of key
        /// and value; UpdateExpertAndRefereeDeductions compares this before and after its write to
        /// detect a change.
        /// </summary>
        private static int GetHash(IDictionary<DeductionType, decimal> deductions)
        {
            var stringBuilder = new StringBuilder();
            foreach (var deduction in deductions)
            {
                stringBuilder.Append(deduction.Key);
                stringBuilder.Append(deduction.Value);
            }

            return stringBuilder.ToString().GetHashCode();
        }

        private IHubContext<ScoringInterfaceHub, DradeZa.FigureSkating.Scoring.ServiceContracts.IScoringServer> GetHubContext()
        {
            return _hubContext;
        }

        /// <summary>
        /// Finds the current competitor's judgement for the judge index and creates one through
        /// AddJudgement when none exists. It returns null when there is no current program or the
        /// judge is locked. With checkScoringDone true, a finished program throws
        /// CompetitorResultAlreadyLocked. SingleOrDefault throws if two judgements share the judge
        /// index.
        /// </summary>
        private Judgement GetJudgement(ISession session, int judgeIndex, bool checkScoringDone = true)
        {
            var competitorResult = session.Get<CompetitorResult>(
                RunSegmentCache.GetCurrentCompetitorResultId())?.ExecutedProgram;
            if (competitorResult == null)
            {
                return null;
            }

            if (checkScoringDone && competitorResult.ScoringDone)
            {
                throw new Infrastructure.Exception.CompetitorResultAlreadyLocked();
            }

            var judgement = competitorResult.Judgements.SingleOrDefault(j => j.JudgeId == judgeIndex);
            if (judgement != null)
            {
                return IsOfficialLocked(judgement);
            }

            // A new judgement is created and given its judge index even if the lock check then
            // makes the method return null.
            judgement = competitorResult.AddJudgement();

            judgement.JudgeId = judgeIndex;
            return IsOfficialLocked(judgement);
        }

        /// <summary>
        /// Reads the client's own no-value flag; a missing flag, a null value or an index outside
        /// the list gives false.
        /// </summary>
        private static bool? GetNoValue(IReadOnlyList<ElementDto> elements, int index)
        {
            if (index >= 0 && index < elements.Count)
            {
                return elements[index].IsNoValue.HasValue &&
                       elements[index].IsNoValue.Value;
            }

            return false;
        }

        /// <summary>
        /// Splits the rule's value string on spaces, parses each piece with the invariant culture,
        /// and divides by the factor unless it is zero. Unparsable pieces are skipped; "1 2 x" with
        /// factor 0.5 gives 2 and 4.
        /// </summary>
        private static List<decimal> GetPossibleDeductionValues(string value, decimal factor)
        {
            var possibleDeductions = new List<decimal>();
            var possibleValues = value.Split(' ');
            foreach (var possibleValue in possibleValues)
            {
                if (!decimal.TryParse(possibleValue, NumberStyles.Any,
                    CultureInfo.InvariantCulture, out var possibleDeductionValue))
                {
                    continue;
                }

                if (factor == 0)
                {
                    possibleDeductions.Add(possibleDeductionValue);
                }
                else
                {
                    possibleDeductions.Add(possibleDeductionValue / factor);
                }
            }

            return possibleDeductions;
        }

        /// <summary>
        /// Resolves the current competitor's executed program. With checkScoringDone true, a
        /// finished program returns null instead of throwing, unlike GetJudgement.
        /// </summary>
        private ExecutedProgram GetProgramFromDatabase(ISession session, bool checkScoringDone = true)
        {
            var program = session.Get<CompetitorResult>(
                RunSegmentCache.GetCurrentCompetitorResultId())?.ExecutedProgram;
            if (program == null)
            {
                return null;
            }

            if (!checkScoringDone)
            {
                return program;
            }

            if (program.ScoringDone)
            {
                return null;
            }

            return program;
        }

        /// <summary>
        /// Builds the fixed part of the segment setup: deduction definitions with their selectable
        /// values, the scored components, a blank element list of MaxElements rows, and the dance
        /// abbreviations for ice dance and synchronized skating categories.
        /// </summary>
        private SegmentConfiguration GetSegmentConfiguration(Segment segment,
            IDeduction deductionsForSegment)
        {
            var deductions = deductionsForSegment?.Deductions ?? new List<SegmentDeductionRule>();
            var segmentDeductions = deductions.Select(segmentDeductionRule =>
                new DeductionDto
                {
                    Id = segmentDeductionRule.Type,
                    Name = segmentDeductionRule.Name,
                    GivenBy = Mapper.Map<GivenBy>(segmentDeductionRule.Responsible),
                    IsMajorityDeduction = segmentDeductionRule.IsMajorityDeduction,
                    Values = GetPossibleDeductionValues(segmentDeductionRule.Value, segmentDeductionRule.Factor),
                    Description = segmentDeductionRule.Description
                }).ToList();

            var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
            // Components whose factor is zero are left out, so clients are not offered a component
            // this segment does not score.
            var segmentComponents = segmentRule.GetSkatingComponentRules().Where(skatingComponent => skatingComponent.Value.Factor > 0).Select(
                skatingComponent => new ComponentDto
                {
                    Id = (int)skatingComponent.Key,
                    Name = segmentRule.GetSkatingComponentNameFor(skatingComponent.Key),
                    Description = skatingComponent.Value.Description
                }).ToList();
            SegmentRuleFactory.Dispose(segmentRule);

            var category = segment.ParentCategory;
            var competition = category.ParentEvent;
            var danceShortNames = new List<string>();

            // Created before the switch and returned to its factory after it, so any branch may
            // use it.
            var validationProgram = ValidationProgramFactory.Create(segment);
            if (category.Type == Category.Types.IceDance
                || category.Type == Category.Types.SynchronizedSkating)
            {
                switch (segment.SegmentType)
                {
                    // Short segments list the season's junior or senior pattern dances according
                    // to the category level; other levels keep the empty list.
                    case Segment.Types.Short:

                        // Add dances
                        switch (category.Level)
                        {
                            case Category.Levels.Junior:
                                danceShortNames = ElementGroupCreator.GetJuniorPatternDanceFor(
                                    competition.CompetitionSetting.Season).ToList();
                                break;
                            case Category.Levels.Senior:
                                danceShortNames =
                                    ElementGroupCreator.GetSeniorPatternDanceFor(
                                        competition.CompetitionSetting.Season).ToList();
                                break;
                        }

                        break;
                    case Segment.Types.PatternDanceWithKeyPoint:
                    case Segment.Types.PatternDanceWithoutKeyPoint:

                        // Add RD and PD
                        danceShortNames = validationProgram.GetPatternDance(segment.DanceId)
                            ?.Abbreviations
                            .ToList();
                        danceShortNames?.RemoveAll(s => s.IsChoreographic());
                        break;
                }
            }

            ValidationProgramFactory.Dispose(validationProgram);

            var configuration = new SegmentConfiguration
            {
                SegmentType = Mapper.Map<SegmentType>(segment.SegmentType),
                CategoryType = Mapper.Map<CategoryType>(category.Type),
                CategoryLevel = Mapper.Map<CategoryLevel>(category.Level),
                VerificationRule = Mapper.Map<VerificationRule>(segment.VerificationRule),
                SegmentComponents = segmentComponents,
                SegmentDeductions = segmentDeductions,
                SegmentElements = FillElementListWithDefault(new List<ElementDto>()),
                CompetitionShortName = competition.ShortName,
                CompetitionName = competition.Name,
                CategoryName = category.Name,
                SegmentName = segment.Name,
                DanceShortNames = danceShortNames
            };
            return configuration;
        }

        /// <summary>
        /// Broadcasts to all hub clients whether the second half has been reached, in main mode
        /// only.
        /// </summary>
        private void HandleHalfTime(bool isHalfTimeReached)
        {
            // Half time event is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            GetHubContext()
                .Clients.All
                .SecondHalfChanged(isHalfTimeReached);
        }

        /// <summary>
        /// Relays an expert command to every client. In the HideScreenAll calls the first argument
        /// is true in the Technical cases and false in the Judges cases, and Score cases send both;
        /// the second argument is true for Show and false for Hide. The three judge-targeted types
        /// are accepted without action, and anything else is logged as unknown.
        /// </summary>
        private void HandleJudgeExpertGlobalMessage(JudgeExpertGlobalMessageInfo messageInfo)
        {
            // Judge expert global message event is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            var context = GetHubContext();
            switch (messageInfo.MessageType)
            {
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HurryUp:
                    context.Clients.All.HurryUpAll();
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenScore:
                    context.Clients.All.HideScreenAll(false, false);
                    context.Clients.All.HideScreenAll(true, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenJudges:
                    context.Clients.All.HideScreenAll(false, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenTechnical:
                    context.Clients.All.HideScreenAll(true, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenScore:
                    context.Clients.All.HideScreenAll(false, true);
                    context.Clients.All.HideScreenAll(true, true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenJudges:
                    context.Clients.All.HideScreenAll(false, true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenTechnical:
                    context.Clients.All.HideScreenAll(true, true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.Lock:
                    context.Clients.All.LockScreenAll(true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.Unlock:
                    context.Clients.All.LockScreenAll(false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.RequestElementsAcceptation:
                    context.Clients.All.ElementsAuthorized();
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.CheckElements:
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.CheckComponents:
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ResetHelpRequest:
                    break;
                default:
                    LoggingWrapper.Warn("Unknown global message");
                    break;
            }
        }

        /// <summary>
        /// Sends the same commands with a judge index, still to every client. Here Lock and Unlock
        /// go out only as free-text notices, and the global-only types fall into the default branch
        /// and are logged.
        /// </summary>
        private void HandleJudgeExpertMessage(JudgeExpertMessageInfo judgeInfo)
        {
            // Judge expert event is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            var context = GetHubContext();
            switch (judgeInfo.MessageType)
            {
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HurryUp:
                    context.Clients.All.HurryUp(judgeInfo.JudgeIndex);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.CheckElements:
                    context.Clients.All.FreeTextMessage(judgeInfo.JudgeIndex, "Please check the element list");
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.CheckComponents:
                    context.Clients.All.FreeTextMessage(judgeInfo.JudgeIndex, "Please check the components");
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ResetHelpRequest:
                    context.Clients.All.HelpResolved(judgeInfo.JudgeIndex);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.Lock:
                    context.Clients.All.FreeTextMessage(judgeInfo.JudgeIndex, "Judges panel is locked");
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.Unlock:
                    context.Clients.All.FreeTextMessage(judgeInfo.JudgeIndex, "Judges panel is unlocked");
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenScore:
                    context.Clients.All.HideScreen(false, judgeInfo.JudgeIndex, false);
                    context.Clients.All.HideScreen(true, judgeInfo.JudgeIndex, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenJudges:
                    context.Clients.All.HideScreen(false, judgeInfo.JudgeIndex, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenTechnical:
                    context.Clients.All.HideScreen(true, judgeInfo.JudgeIndex, false);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenScore:
                    context.Clients.All.HideScreen(false, judgeInfo.JudgeIndex, true);
                    context.Clients.All.HideScreen(true, judgeInfo.JudgeIndex, true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenJudges:
                    context.Clients.All.HideScreen(false, judgeInfo.JudgeIndex, true);
                    break;
                case ServiceContracts.ExpertLegacy.JudgeExpertMessageType.ShowScreenTechnical:
                    context.Clients.All.HideScreen(true, judgeInfo.JudgeIndex, true);
                    break;
                default:
                    LoggingWrapper.Warn("Unknown judge message");
                    break;
            }
        }

        /// <summary>
        /// Clears the element-list confirmation in the cache on main and backup alike, and notifies
        /// the given clients only in main mode.
        /// </summary>
        private void HandleResetElementsAuthorized(IScoringServer clients)
        {
            RunSegmentCache.SetElementListConfirmation(false);

            // Reset judge changes are banned on backup
            if (!_isMainMode)
            {
                return;
            }

            clients.ResetElementsAuthorized();
        }

        /// <summary>
        /// Clears the judge's confirmation in the cache on main and backup alike, and notifies the
        /// given clients only in main mode.
        /// </summary>
        private void HandleResetScoresConfirmed(int judgeId, IScoringServer clients)
        {
            RunSegmentCache.SetConfirmation(judgeId, false);
            // Reset judge changes are banned on backup
            if (!_isMainMode)
            {
                return;
            }

            clients.ResetScoresConfirmed(judgeId);
        }

        /// <summary>
        /// Maps a result change to a performance state and broadcasts it. Unlock is sent first for
        /// a start-list change, a stop, a complete score and ResccinDone, while an abort changes
        /// only the state. Any other type returns at once, including the score and technical-input
        /// events this class publishes itself, so its own publishing never loops back here. Runs on
        /// a background thread.
        /// </summary>
        private void HandleResultChanged(ResultInformation resultInformation)
        {
            PerformanceState state;
            switch (resultInformation.Result)
            {
                default:
                    return;
                case ResultType.StartListChanged:
                    state = PerformanceState.Started;
                    Unlock(); // for the new competitor
                    break;
                case ResultType.StopPerformance:
                    state = PerformanceState.Finished;
                    Unlock(); // for next competitor
                    break;
                case ResultType.CompleteScore:
                    state = PerformanceState.Scored;
                    Unlock();
                    break;
                case ResultType.AbortPerformance:
                    state = PerformanceState.NotStarted;
                    break;
                case ResultType.ResccinDone:
                    state = PerformanceState.NotStarted;
                    Unlock(); // for new protocol
                    break;
                case ResultType.SegmentChanged:

                    // Event for segment changed is of type EntryListChanged without competitor result id.
                    // The real result type is determined in the FSM.
                    if (resultInformation.CompetitorResultId > 0)
                    {
                        return;
                    }

                    SetNextRemainingSkater(resultInformation.SegmentId);
                    Unlock();
                    return;
            }

            // Result changed event is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            GetHubContext()
                .Clients.All
                .CurrentStateChanged(state);
        }

        /// <summary>
        /// Called on the publisher's thread for every clock tick. While the performance or
        /// technical controller clock runs, its time goes to all clients; any other clock event
        /// clears it, so a skater reaction tick also blanks the running time.
        /// </summary>
        private void HandleRunningClock(Infrastructure.Event.Clock.ClockInformation clockInformation)
        {
            // Running time event is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            var context = GetHubContext();
            if ((clockInformation.ClockType == ClockType.RunPerformance ||
                 clockInformation.ClockType == ClockType.TechnicalController)
                && clockInformation.IsRunning)
            {
                // Sends running time to all devices
                context.Clients.All.RunningTime(clockInformation.RunningTime);
            }
            else
            {
                // Resets running time on all devices
                context.Clients.All.RunningTime(string.Empty);
            }

            if (clockInformation.ClockType != ClockType.SkaterReaction)
            {
                return;
            }

            // Only the skater reaction clock between 60 and 65 seconds inclusive goes on, e.g. at
            // 62 seconds; HideScreenJudges is sent on every tick inside that window.
            if (clockInformation.Ticks > System.TimeSpan.FromSeconds(65).Ticks
                || clockInformation.Ticks < System.TimeSpan.FromSeconds(60).Ticks)
            {
                return;
            }

            HandleJudgeExpertGlobalMessage(new JudgeExpertGlobalMessageInfo
            {
                MessageType = ServiceContracts.ExpertLegacy.JudgeExpertMessageType.HideScreenJudges
            });
        }

        /// <summary>
        /// Resets the cached unit infos from the stored program and withdraws the element
        /// authorization before the mode check, so the cache is reset on backup too; only the
        /// SegmentChanged broadcast, sent with true, is limited to main mode.
        /// </summary>
        private void HandleScoringResendSegmentEvent(int segmentId)
        {
            // Delete all unit info
            ResetAllUnitInfos();

            var context = GetHubContext();
            HandleResetElementsAuthorized(context.Clients.All);

            // Segment changed is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            context.Clients.All.SegmentChanged(segmentId, true);
        }

        /// <summary>
        /// Broadcasts the newly selected segment id with false, where the resend handler passes
        /// true.
        /// </summary>
        private void HandleSelectSegmentEvent(Segment segment)
        {
            // Segment changed is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            var context = GetHubContext();
            context.Clients.All.SegmentChanged(segment.Id, false);
        }

        /// <summary>
        /// Resets the unit infos for the current program, withdraws the element authorization only
        /// when IsInitDevice is set, and then broadcasts the start number carried in SkaterId.
        /// UpdateSkater calls it with false and SetNextRemainingSkater with true.
        /// </summary>
        private void HandleSelectSkaterEvent(SkaterEventDto skaterEventDto)
        {
            // Delete all unit info
            ResetAllUnitInfos();

            var context = GetHubContext();
            if (skaterEventDto.IsInitDevice)
            {
                HandleResetElementsAuthorized(context.Clients.All);
            }

            // Skater changed is banned on backup
            if (!_isMainMode)
            {
                return;
            }

            context.Clients.All.CurrentSkaterChanged(skaterEventDto.SkaterId, skaterEventDto.IsInitDevice);
        }

        /// <summary>
        /// Resets the flags to MaxElements false entries, then marks one true per existing unit and
        /// grows the list past MaxElements if needed. 3 units give true for indexes 0 to 2 and
        /// false for 3 to 19, and 22 units give 22 true entries.
        /// </summary>
        private void InitElementsStored(ICollection<Unit> units)
        {
            _elementsStored.Clear();
            for (var index = 0; index < MaxElements; index++)
            {
                _elementsStored.Add(false);
            }

            for (var index = 0; index < units.Count; index++)
            {
                if (index < _elementsStored.Count)
                {
                    _elementsStored[index] = true;
                }
                else
                {
                    _elementsStored.Add(true);
                }
            }
        }

        /// <summary>
        /// Hands back the judgement unless its judge is locked, so callers treat a locked judge
        /// like a missing one.
        /// </summary>
        private static Judgement IsOfficialLocked(Judgement judgement)
        {
            return judgement.IsJudgeLocked() ? null : judgement;
        }

        /// <summary>
        /// Static, so the switch applies to every instance at once.
        /// </summary>
        private static void OnMainBackupChanged(bool isMainMode)
        {
            _isMainMode = isMainMode;
        }

        /// <summary>
        /// Publishes two ResultChanged events for the current competitor and segment, a score
        /// change followed by technical input. HandleResultChanged ignores both types, so they
        /// reach only other subscribers.
        /// </summary>
        private void PublishChanges()
        {
            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            var segmentId = RunSegmentCache.GetSegmentId();

            var scoreChanged = new ResultInformation
            {
                Result = ResultType.ScoreChanged,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId
            };
            _eventAggregator.GetEvent<ResultChanged>().Publish(scoreChanged);

            var programChanged = new ResultInformation
            {
                Result = ResultType.TechnicalPanelInput,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId
            };
            _eventAggregator.GetEvent<ResultChanged>().Publish(programChanged);
        }

        /// <summary>
        /// Publishes only the technical-input event; element-list, cutter-time, deduction and
        /// confirmation changes use it.
        /// </summary>
        private void PublishProgram()
        {
            var program = new ResultInformation
            {
                Result = ResultType.TechnicalPanelInput,
                CompetitorResultId = RunSegmentCache.GetCurrentCompetitorResultId(),
                SegmentId = RunSegmentCache.GetSegmentId()
            };
            _eventAggregator.GetEvent<ResultChanged>().Publish(program);
        }

        /// <summary>
        /// Loads the current program inside a transaction that is always rolled back, rebuilds the
        /// stored-element flags from its units and resets the temporary unit infos from it. With no
        /// current program nothing is reset, _elementsStored included.
        /// </summary>
        private void ResetAllUnitInfos()
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();
            var executedProgram = GetProgramFromDatabase(session, false);
            if (executedProgram == null)
            {
                transaction.Rollback();
                return;
            }

            InitElementsStored(executedProgram.Units);

            var scoringUnitInfos = _scoringUnitInfosFactory.Create();
            scoringUnitInfos.ResetAllUnitInfos(executedProgram);
            _scoringUnitInfosFactory.Dispose(scoringUnitInfos);

            transaction.Rollback();
        }

        /// <summary>
        /// Writes the value and then removes the entry when it is zero or negative, so the
        /// dictionary holds only positive deductions: 0 removes it and 1.5 stores it.
        /// </summary>
        private static void SetDeduction(ExecutedProgram executedProgram, DeductionType deductionType, decimal deductionValue)
        {
            var deductions = executedProgram.Deductions;
            deductions[deductionType] = deductionValue;
            if (deductionValue <= 0)
            {
                deductions.Remove(deductionType);
            }
        }

        /// <summary>
        /// Ignores indexes past the flag list instead of growing it.
        /// </summary>
        private void SetElementsStored(int index, bool stored)
        {
            if (index < _elementsStored.Count)
            {
                _elementsStored[index] = stored;
            }
        }

        /// <summary>
        /// Finds the segment's next competitor result and announces it with IsInitDevice true,
        /// which also withdraws the element authorization. Nothing happens when the segment or the
        /// next competitor is missing. HandleSelectSkaterEvent opens its own session while this one
        /// is still open.
        /// </summary>
        private void SetNextRemainingSkater(int segmentId)
        {
            using var session = SessionManager.GetSession();
            using var transaction = session.BeginTransaction();

            var segment = session.Get<Segment>(segmentId);
            if (segment != null)
            {
                var competitor = CompetitorResultFinderFactory.Create(segment)
                    .GetCompetitorResult(SegmentCompetitorResult.Next);

                if (competitor != null)
                {
                    HandleSelectSkaterEvent(new SkaterEventDto
                    {
                        SkaterId = competitor.StartNumber,
                        IsInitDevice = true
                    });
                }
            }

            transaction.Rollback();
        }

        /// <summary>
        /// Goes through the global message path, so the unlock reaches clients only in main mode.
        /// </summary>
        private void Unlock()
        {
            HandleJudgeExpertGlobalMessage(new JudgeExpertGlobalMessageInfo
            {
                MessageType = ServiceContracts.ExpertLegacy.JudgeExpertMessageType.Unlock
            });
        }

        /// <summary>
        /// Sends the program's current variety bonus to the given clients, whether or not it was
        /// recalculated in this call.
        /// </summary>
        private void UpdateBonus(ExecutedProgram executedProgram, IScoringServer clients)
        {
            var bonusDto = new BonusDto
            {
                VarietyBonus = executedProgram.VarietyBonus
            };

            clients.BonusChanged(bonusDto);
        }

        /// <summary>
        /// Handles the deductions stored on the program. It returns the non-majority deduction
        /// rows, an empty list when there is no current program, or null on an exception. A second
        /// session compares the deduction hash taken before the write with the stored one to decide
        /// whether to withdraw the element authorization.
        /// </summary>
        private IList<DeductionScoreDto> UpdateExpertAndRefereeDeductions(List<DeductionScoreDto> deductions,
            JudgeDto judge, IScoringServer clients)
        {
            var result = new List<DeductionScoreDto>();
            var audioOrVideo = false;
            try
            {
                int segmentDeductionsHash;
                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var executedProgram = GetProgramFromDatabase(session, false);
                        if (executedProgram == null)
                        {
                            transaction.Rollback();
                            return new List<DeductionScoreDto>();
                        }

                        // Takes entries with JudgeId 0 or below, matching the 0 and -1 ids
                        // GetDeductions sends for these rules.
                        var expertAndRefereeDeductions = new List<DeductionScoreDto>(deductions.FindAll(dto => dto.JudgeId <= 0));
                        var reject = false; // determined later if result isn't signed, reset result
                        var competitorResult = executedProgram.Result;

                        segmentDeductionsHash = GetHash(executedProgram.Deductions);

                        if (expertAndRefereeDeductions.Count > 0 && !competitorResult.ExecutedProgram.ScoringDone)
                        {
                            foreach (var deduction in expertAndRefereeDeductions)
                            {
                                var deductionTypeAsEnum = Mapper.Map<DeductionType>(deduction.DeductionDtoId);
                                // Ids that map to no DeductionType are skipped; they are logged
                                // only when they are not majority types either, since those are
                                // handled by UpdateMajorityDeductions.
                                if (!Enum.IsDefined(typeof(DeductionType), deductionTypeAsEnum))
                                {
                                    var majorityDeductionTypeAsEnum =
                                        Mapper.Map<MajorityDeductionType>(deduction.DeductionDtoId);
                                    if (!Enum.IsDefined(typeof(MajorityDeductionType), majorityDeductionTypeAsEnum))
                                    {
                                        LoggingWrapper.Warn("Deduction index " + deduction.Id + "not implemented");
                                    }
                                    continue;
                                }

                                // Both flags take their value from the latest known deduction
                                // processed in this loop.
                                reject = deduction.JudgeId == 0;
                                audioOrVideo = deduction.JudgeId < 0;

                                // Scores arrive negated, as GetDeductions sends them, so the
                                // absolute value is stored: -2 stores 2, and 0 removes the entry
                                // through SetDeduction.
                                var decimalScore = Math.Abs((decimal)deduction.Score);
                                if (deductionTypeAsEnum != DeductionType.Falls)
                                {
                                    SetDeduction(executedProgram, deductionTypeAsEnum, decimalScore);
                                    continue;
                                }

                                // To determine falls in and falls out the deduction must be of the type fall
                                var minorityDeductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
                                var fallsInDeduction = minorityDeductionCalc.CalculateFallsInDeduction();
                                // Add FallOut directly.
                                var fallsOutValue = deduction.FallOut;
                                // Unless DisableFallIn is true, the calculated fall-in count is
                                // added to the FallOut sent by the client: FallOut 2 with a
                                // fall-in of 1 stores 3.
                                var newFallsOutValue = minorityDeductionCalc.DisableFallIn()
                                    ? fallsOutValue
                                    : fallsOutValue + fallsInDeduction;
                                    MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);

                                SetDeduction(executedProgram, DeductionType.Falls, newFallsOutValue);
                            }

                            session.SaveOrUpdate(competitorResult);
                            transaction.Commit();
                            // Only a referee entry sent by judge 0 resets the referee's
                            // confirmation.
                            if (reject && judge.Id == 0)
                            {
                                HandleResetScoresConfirmed(0, clients);
                            }
                        }

                        var deductionForSegment = GetDeductionsForSegment(competitorResult.ParentSegment);
                        result.AddRange(GetDeductions(competitorResult,
                            deductionForSegment.Deductions.Where(rule => !rule.IsMajorityDeduction).ToList()));
                    }
                }

                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var executedProgram = GetProgramFromDatabase(session, false);
                        if (executedProgram == null)
                        {
                            transaction.Rollback();
                            return new List<DeductionScoreDto>();
                        }

                        var currentDeductionsHash = GetHash(executedProgram.Deductions);
                        // The element authorization is withdrawn only when the flag is set from a
                        // negative id and the stored deductions actually changed.
                        if (audioOrVideo && segmentDeductionsHash != currentDeductionsHash)
                        {
                            HandleResetElementsAuthorized(clients);
                        }

                        transaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "UpdateExpertAndRefereeDeductions");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Applies majority deductions to the calling judge's own judgement, whatever JudgeId each
        /// entry carries. It returns the majority deduction rows, an empty list when the judgement
        /// is missing or locked, or null on an exception.
        /// </summary>
        private List<DeductionScoreDto> UpdateMajorityDeductions(List<DeductionScoreDto> deductions,
            JudgeDto judge, IScoringServer clients)
        {
            var result = new List<DeductionScoreDto>();
            try
            {
                using (var session = SessionManager.GetSession())
                {
                    using (var transaction = session.BeginTransaction())
                    {
                        var judgement = GetJudgement(session, judge.Id, false);
                        if (judgement == null)
                        {
                            transaction.Rollback();
                            return new List<DeductionScoreDto>();
                        }

                        var competitorResult = judgement.ParentResult;

                        var majorityDeductions =
                            new List<DeductionScoreDto>(deductions.FindAll(dto => dto.JudgeId >= 0));
                        if (majorityDeductions.Count > 0 && !competitorResult.ExecutedProgram.ScoringDone)
                        {
                            foreach (var deduction in majorityDeductions)
                            {
                                var majorityDeductionTypeAsEnum =
                                    Mapper.Map<MajorityDeductionType>(deduction.DeductionDtoId);
                                // Unknown types are zeroed and logged but still run through the
                                // branch below, so they can only be removed, never added.
                                if (!Enum.IsDefined(typeof(MajorityDeductionType), majorityDeductionTypeAsEnum))
                                {
                                    deduction.Score = 0;
                                    deduction.Count = 0;
                                    LoggingWrapper.Warn("Majority deduction index " + deduction.Id +
                                                              "not implemented for judge" + judge.Id);
                                }

                                // A non-zero score adds the type to the judgement and a zero score
                                // removes it: -1.0 adds it and 0 removes it, while adding a type
                                // already present or removing an absent one changes nothing.
                                if (judgement.Deductions.Contains(majorityDeductionTypeAsEnum))
                                {
                                    if (Math.Abs(deduction.Score) <= 0)
                                    {
                                        judgement.Deductions.Remove(majorityDeductionTypeAsEnum);
                                    }
                                }
                                else
                                {
                                    if (Math.Abs(deduction.Score) > 0)
                                    {
                                        judgement.Deductions.Add(majorityDeductionTypeAsEnum);
                                    }
                                }
                            }

                            session.SaveOrUpdate(judgement);

                            transaction.Commit();

                            // Resets this judge's confirmation only after a write, unlike the GOE
                            // and component updates, which reset on every call.
                            HandleResetScoresConfirmed(judgement.JudgeId, clients);
                        }

                        var deductionForSegment = GetDeductionsForSegment(competitorResult.ParentSegment);
                        result.AddRange(GetDeductions(competitorResult,
                            deductionForSegment.Deductions.Where(rule => rule.IsMajorityDeduction).ToList()));
                    }
                }
            }
            catch (Exception ex)
            {
                LoggingWrapper.Error(ex, "UpdateMajorityDeductions");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Runs the segment's validator over the units and stores the variety bonus it computes
        /// from the validated units; UpdateElements calls it only for verify or a removal.
        /// </summary>
        private void ValidateProgram(ExecutedProgram executedProgram)
        {
            var validator = ValidationProgramFactory.Create(executedProgram.Result.ParentSegment);
            var validatedUnits = validator.Validate(executedProgram.Units);
            executedProgram.VarietyBonus = validator.GetVarietyBonus(validatedUnits);
            ValidationProgramFactory.Dispose(validator);
        }
        #endregion
    }
}
