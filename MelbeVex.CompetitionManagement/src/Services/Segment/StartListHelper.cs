/*
 * Builds, renumbers and stores start lists for one competition segment, loading segments and their
 * category entries through NHibernate sessions and mapping them to start-list DTOs with
 * AutoMapper. GetStartList handles a first segment differently from a later one: a first segment
 * lists every entry that has not withdrawn, while a later segment follows the ranking after the
 * previous segment, using team or individual rules. The list is then sorted. SetStartOrder writes
 * start numbers and statuses back as CompetitorResult rows in one committed transaction, creating,
 * updating or deleting results as needed. The pattern-dance and random methods combine these: they
 * read a start list, derive new numbers and pass them to SetStartOrder. Those nested calls run
 * only after the caller's own session block has closed.
 */
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Exception;
using NHibernate;
using ServiceContracts;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Category = MelbeVex.Infrastructure.DomainModel.Competition.Category;
using Exception = System.Exception;

namespace MelbeVex.CompetitionManagement.Services.Segment
{
    /// <summary>
    /// Its collaborators are settable properties, and none of them is checked for null before use.
    /// The only state between calls is in these properties, because every public method opens its
    /// own session.
    /// </summary>
    public class StartListHelper : IStartListHelper
    {
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }

        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public IMapper Mapper { get; set; }

        public IPrintNamesGenerator PrintNamesGenerator { get; set; }

        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        public ISessionManager SessionManager { get; set; }

        public ITeamRankingCalcFactory TeamRankingCalcFactory { get; set; }

        /// <summary>
        /// Returns an empty entry list when the segment id is unknown. Otherwise it builds the
        /// start list and then sorts it. The transaction is rolled back in both cases, because this
        /// path only reads.
        /// </summary>
        public GetStartListResponse GetStartList(GetStartListRequest request)
        {
            var response = new GetStartListResponse
            {
                Entries = new List<StartListCompetitorDto>()
            };

            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Get, unlike Load, returns null for an unknown id, which is what lets the early
                // return below work.
                var segment = session.Get<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                if (segment == null)
                {
                    transaction.Rollback();

                    return response;
                }

                response.Entries = CreateStartList(segment);
                // The builders return rows in entry or ranking order, so the display order is set
                // only here.
                response.Entries = GetSortedStartList(segment, response.Entries);

                transaction.Rollback();
            }

            return response;
        }

        /// <summary>
        /// When the previous segment is a pattern dance, renumbers the given start order by moving
        /// the second half of that segment's starters to the front. Example with 5 active starters
        /// numbered 1 to 5: divide is 2 and the count is odd, so q1 holds numbers below 3 (1, 2)
        /// and q2 holds 3, 4, 5. Old numbers 3, 4, 5, 1, 2 become 1 to 5. With 4 starters, q1 is 1,
        /// 2 and q2 is 3, 4, so the new order is 3, 4, 1, 2.
        /// </summary>
        public StartOrderResponse GetStartOrderPatternDance(SetStartOrderRequest request)
        {
            var response = new StartOrderResponse
            {
                StartOrder = request.StartOrder
            };

            // This is set only on the path that reaches the renumbering. The early returns skip
            // its use.
            int previousSegmentId;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                // Load returns a proxy and does not return null, so an unknown id fails with an
                // exception when the segment is first accessed.
                var segment = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                MelbeVex.Infrastructure.DomainModel.Competition.Segment nextSegment = GetNextSegment(segment);
                // This flag is set before the early returns, so the caller learns about the next
                // segment even when nothing is renumbered.
                if (nextSegment is not null && nextSegment.IsPatternDanceSegment())
                {
                    response.NextSegmentIsPatternDance = true;
                }

                MelbeVex.Infrastructure.DomainModel.Competition.Segment previousSegment = GetPreviousSegment(segment);
                // With no previous segment, or one that is not a pattern dance, the request's
                // start order is returned unchanged.
                if (previousSegment == null)
                {
                    transaction.Rollback();

                    return response;
                }
                if (!previousSegment.IsPatternDanceSegment())
                {
                    transaction.Rollback();

                    return response;
                }

                previousSegmentId = previousSegment.Id;
                transaction.Rollback();
            }

            // Numbers are cleared first. Entries that get no new number below stay at 0, which
            // SetStartNumber treats, for an active entry, as leaving the start order.
            foreach (var startListCompetitorDto in response.StartOrder)
            {
                startListCompetitorDto.StartNumber = 0;
            }

            var request1 = new GetStartListRequest
            {
                SegmentId = previousSegmentId
            };

            // GetStartList opens its own session. Only starters with a positive number are kept,
            // in their previous starting order.
            List<StartListCompetitorDto> startList = GetStartList(request1)
                .Entries
                .Where(dto => dto.StartNumber > 0)
                .OrderBy(dto => dto.StartNumber)
                .ToList();

            var numActive = startList.Count;
            var divide = numActive / 2;

            // The halves are split by comparing start-number values with half the count. Positions
            // in the list are not used.
            IEnumerable<StartListCompetitorDto> q1 = startList.Where(dto => numActive % 2 == 0 ? dto.StartNumber <= divide : dto.StartNumber < divide + 1);
            IEnumerable<StartListCompetitorDto> q2 = startList.Where(dto => numActive % 2 == 0 ? dto.StartNumber > divide : dto.StartNumber >= divide + 1);

            var start = 1;

            foreach (StartListCompetitorDto competitorDto in q2)
            {
                // Rows are matched by Id, which SetStartNumber compares with the entry's
                // competitor id. The status is taken over from the previous segment.
                SetStartListCompetitorDto? setEntry = response.StartOrder.FirstOrDefault(dto => dto.Id == competitorDto.Id);

                if (setEntry != null)
                {
                    setEntry.StartNumber = start;
                    setEntry.Status = competitorDto.Status;
                    // The counter advances only on a match, so the assigned numbers stay
                    // consecutive even when a previous starter is missing from the request.
                    start++;
                }
            }

            foreach (StartListCompetitorDto competitorDto in q1)
            {
                SetStartListCompetitorDto? setEntry = response.StartOrder.FirstOrDefault(dto => dto.Id == competitorDto.Id);

                if (setEntry != null)
                {
                    setEntry.StartNumber = start;
                    setEntry.Status = competitorDto.Status;
                    start++;
                }
            }

            return response;
        }

        /// <summary>
        /// Stores the requested start order and returns the values actually kept. Duplicate
        /// checking happens before any session is opened, so a rejected request touches no data.
        /// </summary>
        public StartOrderResponse SetStartOrder(SetStartOrderRequest request)
        {
            var response = new StartOrderResponse
            {
                StartOrder = new List<SetStartListCompetitorDto>()
            };

            // Entries with number 0 or below are left out, so any number of unnumbered entries is
            // allowed.
            var duplicatedStartNumbers = request.StartOrder
                .Where(dto => dto.StartNumber > 0)
                .ToList()
                .GroupBy(dto => dto.StartNumber)
                .Where(group => group.Count() > 1)
                .Select(item => new { Number = item.Key })
                .ToList();

            var numDupl = duplicatedStartNumbers.Count;
            if (numDupl > 0)
            {
                var message = "Duplicated start number" + (numDupl > 1 ? "s " : " ");
                // Example: duplicates 3 and 7 give "Duplicated start numbers 3,7" once the
                // trailing comma is trimmed. A single duplicate 3 gives "Duplicated start number
                // 3".
                message = duplicatedStartNumbers.Aggregate(message, (current, duplicate) => current + duplicate.Number.ToString(CultureInfo.InvariantCulture) + ",");
                message = message.TrimEnd(',');

                throw new StartListWithSameNumbers(message);
            }

            using ISession session = SessionManager.GetSession();
            using ITransaction transaction = session.BeginTransaction();
            var segment = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
            MelbeVex.Infrastructure.DomainModel.Competition.Segment nextSegment = GetNextSegment(segment);
            if (nextSegment is not null && nextSegment.IsPatternDanceSegment())
            {
                response.NextSegmentIsPatternDance = true;
            }

            // All entries of the segment's category are searched for each request row.
            ISet<Entry> entries = segment.ParentCategory.Entries;

            foreach (SetStartListCompetitorDto startOrderEntry in request.StartOrder)
            {
                // The three outcomes: null means the result already has scoring data and is left
                // untouched with a warning. True means a result was created or updated and must be
                // saved. False means the row has no stored result, either because it never had one
                // or because it was just deleted.
                var statusChanged = SetStartNumber(entries, startOrderEntry, segment, out CompetitorResult? result, out var statusChanged2, session);
                if (!statusChanged.HasValue)
                {
                    response.HasErrors = true;
                    // Result is set whenever SetStartNumber returns null, since it returns null
                    // only after finding an existing result.
                    Competitor? participatingCompetitor = result.Entry.Competitor.GetParticipatingCompetitor(segment, result.Competitor);
                    response.ErrorMessage +=
                        $"Warning: Skater {PrintNamesGenerator.GetNameLongFrom(participatingCompetitor)} has already result data!\n";
                }
                else if (statusChanged.Value)
                {
                    // Before the segment starts, a status change resets NoTimesCalculated to
                    // whether the result has an IRM. This overrides the value copied from the
                    // request.
                    if (!segment.HasStarted() && statusChanged2)
                    {
                        result.NoTimesCalculated = result.HasIrm();
                    }

                    // The echoed row is filled from the stored result rather than the request, so
                    // it shows what was persisted, including season and personal bests.
                    response.StartOrder.Add(new SetStartListCompetitorDto
                    {
                        NoTimesCalculated = result.NoTimesCalculated,
                        StartNumber = result.StartNumber,
                        Status = Mapper.Map<CompetitorStatus>(result.Status),
                        EnableNoTimesCalculated = true,
                        Id = startOrderEntry.Id,
                        CurrentSeasonBest = result.CurrentSeasonBest,
                        CurrentPersonalBest = result.CurrentPersonalBest,
                        ManuallyQualifiedForNextRound = Mapper.Map<ManuallyQualificationMarkDto>(result.ManuallyQualifiedForNextRound)
                    });

                    // SaveOrUpdate inserts results that CreateCompetitorResult has just built and
                    // updates existing ones.
                    session.SaveOrUpdate(result);
                }
                else
                {
                    // Rows without a stored result are echoed back with NoTimesCalculated disabled
                    // and the qualification mark set back to automatic.
                    startOrderEntry.EnableNoTimesCalculated = false;
                    startOrderEntry.ManuallyQualifiedForNextRound = ManuallyQualificationMarkDto.Auto;
                    response.StartOrder.Add(startOrderEntry);
                }
            }

            // All changes for every row, including deletions done in SetStartNumber, are committed
            // together here.
            transaction.Commit();

            return response;
        }

        /// <summary>
        /// Copies the pattern-dance order into the next segment. It checks that both the current
        /// and the next segment are pattern dances, then reads the next segment's start list,
        /// renumbers it with GetStartOrderPatternDance and saves it with SetStartOrder. Failed
        /// checks return an error response and do not throw.
        /// </summary>
        public Response SetStartOrderNextPatternDance(SetStartOrderNextPatternDanceRequest request)
        {
            int segmentId;
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                MelbeVex.Infrastructure.DomainModel.Competition.Segment? segment = session.Load<MelbeVex.Infrastructure.DomainModel.Competition.Segment>(request.SegmentId);
                if (!(segment.IsPatternDanceSegment()))
                {
                    return new Response() { ErrorMessage = "Current segment is no Pattern Dance segment", HasErrors = true };
                }

                MelbeVex.Infrastructure.DomainModel.Competition.Segment nextSegment = GetNextSegment(segment);
                if (nextSegment == null)
                {
                    return new Response() { ErrorMessage = "Next segment not found", HasErrors = true };
                }
                if (!nextSegment.IsPatternDanceSegment())
                {
                    return new Response() { ErrorMessage = "Next segment is no Pattern Dance segment", HasErrors = true };
                }

                // Only the id is kept, because the calls below load the segment again in their own
                // sessions.
                segmentId = nextSegment.Id;
                transaction.Rollback();
            }

            var getStartListRequest = new GetStartListRequest
            {
                SegmentId = segmentId
            };

            GetStartListResponse? getStartListResponse = GetStartList(getStartListRequest);

            var setStartListRequest = new SetStartOrderRequest
            {
                SegmentId = segmentId,
                StartOrder = getStartListResponse.Entries.Select<StartListCompetitorDto, SetStartListCompetitorDto>(dto => dto).ToList()
            };

            // The request names the next segment, so GetStartOrderPatternDance looks up the
            // segment before it and splits that segment's starters into halves.
            StartOrderResponse? startOrderResponse = GetStartOrderPatternDance(setStartListRequest);
            setStartListRequest = new SetStartOrderRequest
            {
                SegmentId = segmentId,
                StartOrder = startOrderResponse.StartOrder
            };
            // The SetStartOrder response is discarded. A duplicate-number exception from it still
            // propagates to the caller.
            SetStartOrder(setStartListRequest);

            return new Response();
        }

        /// <summary>
        /// Gives every row of the current start list a distinct random number from 1 to n and
        /// stores them through SetStartOrder. Rows that had no number before also receive one.
        /// Statuses are kept.
        /// </summary>
        public Response SetStartOrderRandom(SetStartOrderRequest request)
        {
            GetStartListResponse startListResponse = GetStartList(new GetStartListRequest { SegmentId = request.SegmentId });
            var list = new List<SetStartListCompetitorDto>();

            var hashSet = new HashSet<int>();

            var random = new Random();

            foreach (StartListCompetitorDto dto in startListResponse.Entries)
            {
                // Random.Next has an exclusive upper bound, so Count() + 1 yields numbers 1 to n.
                // Example: with 3 rows, each draw is 1, 2 or 3.
                var r = random.Next(1, startListResponse.Entries.Count() + 1);
                // A number already used is redrawn until a free one comes up. With n rows and n
                // numbers, a free number always remains for each row.
                while (hashSet.Contains(r))
                {
                    r = random.Next(1, startListResponse.Entries.Count() + 1);
                }

                list.Add(new SetStartListCompetitorDto
                {
                    Status = dto.Status,
                    Id = dto.Id,
                    StartNumber = r
                });

                hashSet.Add(r);
            }

            var request1 = new SetStartOrderRequest
            {
                SegmentId = request.SegmentId,
                StartOrder = list
            };

            SetStartOrder(request1);

            return new Response();
        }

        /// <summary>
        /// Builds the start list for a team event's later segment. Teams come from the team ranking
        /// at the segment returned by GetLastSegmentOfQualificationPhase. Only teams that reached
        /// the final are kept, or every team for a World Team Trophy competition. Each
        /// participating member becomes one row, scored from the previous segment.
        /// </summary>
        private IList<StartListCompetitorDto> CalculateFinalPhaseTeam(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            var listStartListCompetitorDto = new List<StartListCompetitorDto>();

            ITeamRankingCalc teamRankingCalc = TeamRankingCalcFactory.Create(GetLastSegmentOfQualificationPhase(segment));

            var isWtt = segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType == CompetitionType.IsuWorldTeamTrophy;
            MelbeVex.Infrastructure.DomainModel.Competition.Segment previousSegment = GetPreviousSegment(segment);
            // This is the previous segment's ranking, limited to active or qualified competitors,
            // and is searched once per member below.
            var segmentRanking = GetSegmentRanking(previousSegment).ToList();
            foreach (TeamRank teamRank in teamRankingCalc.Calculate().Where(rank => rank.FinalReached || isWtt))
            {
                Entry entryTeam = segment.ParentCategory.Entries.FirstOrDefault(entry1 => entry1.Competitor.Id == teamRank.Team.Id);
                // Teams without an entry in this category, and teams whose participating members
                // have all withdrawn, are skipped.
                if (entryTeam == null || CheckTeamMemberEntryWithdrawn(entryTeam, segment))
                {
                    continue;
                }

                foreach (Competitor competitor in entryTeam.Competitor.GetParticipatingCompetitors(segment))
                {
                    CompetitorResult? resultShort = entryTeam.GetCompetitorResult(segment, competitor);
                    // A row is kept when the member already has a result in this segment, or when
                    // the team entry has no IRM.
                    if (!entryTeam.HasIrm() || resultShort != null)
                    {
                        // An existing result is mapped directly. Otherwise the entry is mapped,
                        // with the segment and member passed as mapping context items.
                        StartListCompetitorDto dto = resultShort == null
                            ? Mapper.Map<StartListCompetitorDto>(entryTeam, options =>
                            {
                                options.Items["CurrentSegment"] = segment;
                                options.Items["Competitor"] = competitor;
                            })
                            : Mapper.Map<StartListCompetitorDto>(resultShort);
                        // NoTimesCalculated can be edited only when a stored result exists.
                        dto.EnableNoTimesCalculated = resultShort != null;
                        dto.CompetitorId = competitor.Id;

                        dto.DisplayName = PrintNamesGenerator.GetNameLongFrom(competitor);
                        dto.ShortenedDisplayName = PrintNamesGenerator.GetNameShortFrom(competitor);
                        dto.TeamDisplayName = PrintNamesGenerator.GetNameLongFrom(entryTeam.Competitor);
                        dto.ShortenedTeamDisplayName = PrintNamesGenerator.GetNameShortFrom(entryTeam.Competitor);
                        dto.NocSort = competitor.GetNocSortCode();
                        dto.SortOrder = entryTeam.SortOrder;

                        // The variable is reused to find the member's result in the previous
                        // segment, which is matched to a rank by CompetitorResult equality.
                        resultShort = entryTeam.GetCompetitorResult(previousSegment, competitor);
                        SegmentRank? segmentRank = segmentRanking.FirstOrDefault(rank => rank.CompetitorResult.Equals(resultShort));
                        // Members with no rank in the previous segment keep the mapper's values
                        // for TotalScore and SortOrderAfterPreviousSegment.
                        if (segmentRank != null)
                        {
                            dto.TotalScore = segmentRank.TotalScore;
                            dto.SortOrderAfterPreviousSegment = segmentRank.SortOrder;
                        }

                        listStartListCompetitorDto.Add(dto);
                    }
                }
            }

            return listStartListCompetitorDto;
        }

        /// <summary>
        /// Builds an individual start list for a later segment in two passes. The first pass takes
        /// the entries ranked after the previous segment that have a previous-segment result; each
        /// row comes from this segment's result if there is one, and otherwise from the previous
        /// result. The second pass appends this segment's results that the first pass did not use.
        /// </summary>
        private IList<StartListCompetitorDto> CalculateStartListForIndividuals(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            var listStartListCompetitorDto = new List<StartListCompetitorDto>();

            MelbeVex.Infrastructure.DomainModel.Competition.Segment previousSegment = GetPreviousSegment(segment);
            // Without a previous segment the list is empty. CreateStartList sends first segments
            // to GetStartListFirstSegment instead.
            if (previousSegment == null)
            {
                return listStartListCompetitorDto;
            }

            var participatingCompetitorCategoryRanking = GetOverallRanking(previousSegment, segment);
            // This is a copy, so removing matched results below leaves the segment's own
            // collection unchanged.
            var notParticipatingCompetitorCategoryRanking = new List<CompetitorResult>(segment.CompetitorResults);

            MelbeVex.Infrastructure.DomainModel.Competition.Category category = segment.ParentCategory;
            foreach (CategoryRank participatingCompetitorCategoryRank in participatingCompetitorCategoryRanking)
            {
                SegmentRank? participatingCompetitorPreviousSegmentRank = participatingCompetitorCategoryRank.GetSegmentRank(previousSegment);
                Entry participatingCompetitorEntry = participatingCompetitorCategoryRank.Entry;
                CompetitorResult? participatingCompetitorCompetitorResult =
                    participatingCompetitorEntry.Results.FirstOrDefault(result => Equals(result.ParentSegment, segment));

                if (participatingCompetitorPreviousSegmentRank?.CompetitorResult != null)
                {
                    StartListCompetitorDto startListCompetitorDto;
                    if (participatingCompetitorCompetitorResult != null)
                    {
                        startListCompetitorDto = Mapper.Map<StartListCompetitorDto>(participatingCompetitorCompetitorResult);
                        notParticipatingCompetitorCategoryRanking.Remove(participatingCompetitorCompetitorResult);
                    }
                    else
                    {
                        // A row built from the previous segment's result gets start number 0 and
                        // an automatic qualification mark, so neither carries over into this
                        // segment.
                        startListCompetitorDto = Mapper.Map<StartListCompetitorDto>(participatingCompetitorPreviousSegmentRank.CompetitorResult);
                        startListCompetitorDto.StartNumber = 0;
                        startListCompetitorDto.ManuallyQualifiedForNextRound = ManuallyQualificationMarkDto.Auto;
                        notParticipatingCompetitorCategoryRanking.Remove(participatingCompetitorPreviousSegmentRank.CompetitorResult);
                    }

                    startListCompetitorDto.DrawGroup = Mapper.Map<DrawGroupDto>(participatingCompetitorEntry.DrawGroup);
                    // NoTimesCalculated can be edited only when this segment already has a stored
                    // result for the entry.
                    startListCompetitorDto.EnableNoTimesCalculated = participatingCompetitorCompetitorResult != null;
                    startListCompetitorDto.RankAfterPreviousSegment = participatingCompetitorCategoryRank.Rank;
                    startListCompetitorDto.SortOrderAfterPreviousSegment = participatingCompetitorCategoryRank.SortOrder;
                    startListCompetitorDto.TotalScore = participatingCompetitorCategoryRank.Score;
                    startListCompetitorDto.SortOrder = participatingCompetitorEntry.SortOrder;

                    SetCompetitorInfo(startListCompetitorDto, participatingCompetitorCategoryRank.Competitor, category);
                    listStartListCompetitorDto.Add(startListCompetitorDto);
                }
            }

            // Results in this segment that belong to no ranked entry are still listed, so existing
            // start data is not hidden.
            foreach (CompetitorResult competitorResult in notParticipatingCompetitorCategoryRanking)
            {
                StartListCompetitorDto startListCompetitorDto = Mapper.Map<StartListCompetitorDto>(competitorResult);
                startListCompetitorDto.EnableNoTimesCalculated = true;
                startListCompetitorDto.SortOrder = competitorResult.Entry.SortOrder;

                SetCompetitorInfo(startListCompetitorDto, competitorResult.Entry.Competitor, category);

                listStartListCompetitorDto.Add(startListCompetitorDto);
            }

            return listStartListCompetitorDto;
        }

        /// <summary>
        /// Returns false for any competitor that is not a Team. For a team, All on an empty member
        /// set returns true, so a team with no participating members in the segment counts as
        /// withdrawn.
        /// </summary>
        private static bool CheckTeamMemberEntryWithdrawn(Entry entry, MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            if (entry.Competitor is not Team team)
            {
                return false;
            }

            return team.GetParticipatingTeamMembers(segment).All(member => member.Status == EntryStatus.EntryWithdrawn);
        }

        /// <summary>
        /// Creates an unsaved result with an empty ExecutedProgram, linked to it in both
        /// directions. SetStartOrder persists it through SaveOrUpdate.
        /// </summary>
        private static CompetitorResult CreateCompetitorResult(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment, Entry entry, Competitor? competitor = null)
        {
            var result = new CompetitorResult
            {
                Entry = entry,
                ParentSegment = segment,
                Competitor = competitor
            };

            var executedProgram = new ExecutedProgram
            {
                Result = result
            };

            result.ExecutedProgram = executedProgram;

            return result;
        }

        private IList<StartListCompetitorDto> CreateStartList(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            // First segments list all entries. Later segments follow the previous segment's
            // ranking.
            return !segment.IsFirstSegment() ? GetStartListAfterFirstSegment(segment) : GetStartListFirstSegment(segment);
        }

        private static MelbeVex.Infrastructure.DomainModel.Competition.Segment GetLastSegmentOfQualificationPhase(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            return segment.ParentCategory.ParentEvent.GetLastSegmentShort();
        }

        private static MelbeVex.Infrastructure.DomainModel.Competition.Segment? GetNextSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment? currentSegment)
        {
            return currentSegment.ParentCategory.GetNextSegment(currentSegment);
        }

        /// <summary>
        /// Returns the category ranking after the previous segment, ordered by that segment's
        /// InternalSortOrder. With NumberQualified 0 only active competitors are kept, except when
        /// a pattern dance follows a pattern dance, where every ranked entry is kept. Otherwise
        /// only internally qualified competitors are kept. Returns null when there is no previous
        /// segment.
        /// </summary>
        private IEnumerable<CategoryRank>? GetOverallRanking(MelbeVex.Infrastructure.DomainModel.Competition.Segment? previousSegment, MelbeVex.Infrastructure.DomainModel.Competition.Segment? currentSegment)
        {
            if (previousSegment == null)
            {
                return null;
            }

            IEnumerable<CategoryRank> categoryRank;
            ICategoryRankCalc calc = CategoryRankCalcFactory.Create(previousSegment);
            if (previousSegment.NumberQualified == 0)
            {
                categoryRank = previousSegment.IsPatternDanceSegment() && currentSegment!.IsPatternDanceSegment() 
                               ? calc.CalculateRanking().OrderBy(rank => rank.GetSegmentRank(previousSegment)?.InternalSortOrder) 
                               : calc.CalculateRanking().Where(rank => rank.GetSegmentRank(previousSegment)?.IsActiveCompetitor() ?? false)
                                                        .OrderBy(rank => rank.GetSegmentRank(previousSegment)?.InternalSortOrder);
            }
            else
            {
                categoryRank = calc.CalculateRanking()
                    .Where(rank => rank.GetSegmentRank(previousSegment)?.IsInternalQualifiedCompetitor() ?? false)
                    .OrderBy(rank => rank.GetSegmentRank(previousSegment)?.InternalSortOrder);
            }

            // CalculateRanking has already run by this point. The Where and OrderBy steps are
            // deferred and run when the caller enumerates the result.
            CategoryRankCalcFactory.Dispose(calc);
            return categoryRank;
        }

        private static MelbeVex.Infrastructure.DomainModel.Competition.Segment? GetPreviousSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment? currentSegment)
        {
            return currentSegment.ParentCategory.GetPreviousSegment(currentSegment);
        }

        /// <summary>
        /// Applies the same active-or-qualified filter and InternalSortOrder ordering as
        /// GetOverallRanking, but to the previous segment's own ranks. Returns null when there is
        /// no previous segment.
        /// </summary>
        private IEnumerable<SegmentRank>? GetSegmentRanking(MelbeVex.Infrastructure.DomainModel.Competition.Segment? previousSegment)
        {
            if (previousSegment == null)
            {
                return null;
            }

            IOrderedEnumerable<SegmentRank> segmentRank;
            ISegmentRankingCalc calc = SegmentRankingCalcFactory.Create();
            if (previousSegment.NumberQualified == 0)
            {
                segmentRank = calc.CalculateRank(previousSegment).Where(rank => rank.IsActiveCompetitor()).OrderBy(rank => rank.InternalSortOrder);
            }
            else
            {
                segmentRank = calc.CalculateRank(previousSegment).Where(rank => rank.IsInternalQualifiedCompetitor()).OrderBy(rank => rank.InternalSortOrder);
            }

            SegmentRankingCalcFactory.Dispose(calc);
            return segmentRank;
        }

        /// <summary>
        /// Every later segment is sorted by the order after the previous segment. For a first
        /// segment, an open draw sorts by SortOrder, then NocSort, then SortName; otherwise rows
        /// are sorted by draw group, then world rank, before those same keys.
        /// </summary>
        private static IList<StartListCompetitorDto> GetSortedStartList(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment, IEnumerable<StartListCompetitorDto> startList)
        {
            if (segment.ParentCategory.ParentEvent.IsOpenDraw)
            {
                return segment.IsFirstSegment() 
                       ? [.. startList.OrderBy(e => e.SortOrder).ThenBy(e => e.NocSort).ThenBy(e => e.SortName)] 
                       : [.. startList.OrderBy(e => e.SortOrderAfterPreviousSegment).ThenBy(e => e.SortOrder).ThenBy(e => e.NocSort).ThenBy(e => e.SortName)];
            }

            // World rank 0 means unranked and is sorted as int.MaxValue. Example: ranks 5, 0 and
            // 12 come out as 5, 12, 0.
            return segment.IsFirstSegment() 
                   ? [.. startList.OrderBy(e => e.DrawGroup).ThenBy(e => e.WorldRank > 0 ? e.WorldRank : int.MaxValue).ThenBy(e => e.SortOrder).ThenBy(e => e.NocSort).ThenBy(e => e.SortName)] 
                   : [.. startList.OrderBy(e => e.SortOrderAfterPreviousSegment).ThenBy(e => e.SortOrder).ThenBy(e => e.NocSort).ThenBy(e => e.SortName)];
        }

        private IList<StartListCompetitorDto> GetStartListAfterFirstSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            // Team events use the team final-phase rules. Every other event uses the individual
            // ranking rules.
            return segment.ParentCategory.ParentEvent.IsTeamCompetition ? CalculateFinalPhaseTeam(segment) : CalculateStartListForIndividuals(segment);
        }

        /// <summary>
        /// Lists each participating competitor of every entry that has not withdrawn, for the first
        /// segment. Entries with an IRM appear only for competitors who already have a result in
        /// this segment.
        /// </summary>
        private IList<StartListCompetitorDto> GetStartListFirstSegment(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            var listStartListCompetitorDto = new List<StartListCompetitorDto>();

            MelbeVex.Infrastructure.DomainModel.Competition.Category category = segment.ParentCategory;
            foreach (Entry entry in category.Entries)
            {
                if (entry.Status == EntryStatus.EntryWithdrawn || CheckTeamMemberEntryWithdrawn(entry, segment))
                {
                    continue;
                }

                CompetitionEvent competitionEvent = category.ParentEvent;

                foreach (Competitor competitor in entry.Competitor.GetParticipatingCompetitors(segment))
                {
                    CompetitorResult? competitionDto = entry.GetCompetitorResult(segment, competitor);
                    if (competitionDto != null || !entry.HasIrm())
                    {
                        StartListCompetitorDto dto = competitionDto != null
                            ? Mapper.Map<StartListCompetitorDto>(competitionDto)
                            : Mapper.Map<StartListCompetitorDto>(entry, options =>
                            {
                                options.Items["CurrentSegment"] = segment;
                                options.Items["Competitor"] = competitor;
                            });
                        dto.CompetitorId = competitor.Id;
                        dto.EnableNoTimesCalculated = competitionDto != null;

                        dto.DrawSubGroup = Mapper.Map<PartDto>(entry.DrawSubGroup);
                        dto.DrawSubGroupString = entry.DrawSubGroup.GetDescription(entry.Category.Type);
                        dto.DrawGroup = Mapper.Map<DrawGroupDto>(entry.DrawGroup);
                        // When the draw group is None, the entry's DrawGroupNumber is appended to
                        // the group description.
                        dto.DrawGroupString = entry.DrawGroup == DrawGroup.None
                            ? entry.DrawGroup.GetDescription(entry.Category.Type) + " " + entry.DrawGroupNumber
                            : entry.DrawGroup.GetDescription(entry.Category.Type);
                        // A competitor without statistics gets world rank 0, which
                        // GetSortedStartList puts after ranked competitors.
                        dto.WorldRank = competitor.Statistic?.GetWorldRank(category.Level) ?? 0;
                        dto.NocSort = competitor.GetNocSortCode();
                        dto.SortOrder = entry.SortOrder;

                        dto.DisplayName = PrintNamesGenerator.GetNameLongFrom(competitor);
                        dto.ShortenedDisplayName = PrintNamesGenerator.GetNameShortFrom(competitor);

                        // Season and personal bests are shown only when a stored result already
                        // holds them.
                        if (competitionDto != null)
                        {
                            dto.CurrentSeasonBest = competitionDto.CurrentSeasonBest;
                            dto.CurrentPersonalBest = competitionDto.CurrentPersonalBest;
                        }

                        if (competitionEvent.IsTeamCompetition)
                        {
                            dto.TeamDisplayName = PrintNamesGenerator.GetNameLongFrom(entry.Competitor);
                            dto.ShortenedTeamDisplayName = PrintNamesGenerator.GetNameShortFrom(entry.Competitor);
                        }

                        listStartListCompetitorDto.Add(dto);
                    }
                }
            }

            return listStartListCompetitorDto;
        }

        /// <summary>
        /// Fills world rank, defaulting to 0 when there are no statistics, and the long and short
        /// names for a later-segment row.
        /// </summary>
        private void SetCompetitorInfo(StartListCompetitorDto competitorDto, Competitor competitor, MelbeVex.Infrastructure.DomainModel.Competition.Category category)
        {
            competitorDto.WorldRank = competitor.Statistic?.GetWorldRank(category.Level) ?? 0;
            competitorDto.DisplayName = PrintNamesGenerator.GetNameLongFrom(competitor);
            competitorDto.ShortenedDisplayName = PrintNamesGenerator.GetNameShortFrom(competitor);
        }

        /// <summary>
        /// Applies one request row to its result. The entry is matched by competitor id against the
        /// row's Id, and the competitor is loaded by CompetitorId. Returns null when the result
        /// already has scoring data, false when no result remains, and true when the result was
        /// created or updated. statusChanged reports whether the mapped status differs from the
        /// stored one; for a new result it is compared with the new object's default.
        /// </summary>
        private bool? SetStartNumber(IEnumerable<Entry> entries, SetStartListCompetitorDto startOrderEntry, MelbeVex.Infrastructure.DomainModel.Competition.Segment segment,
            out CompetitorResult? result, out bool statusChanged, ISession session)
        {
            Entry? entry = entries.FirstOrDefault(entry1 => entry1.Competitor.Id == startOrderEntry.Id);
            Competitor? competitor = session.Get<Competitor>(startOrderEntry.CompetitorId);
            result = entry?.GetCompetitorResult(segment, competitor);
            statusChanged = false;

            // An active row with no positive number means the competitor does not start. A
            // non-active row is still stored even at number 0, so its status is kept.
            if (startOrderEntry.StartNumber <= 0 && startOrderEntry.Status == CompetitorStatus.Active)
            {
                if (result is null)
                {
                    return false;
                }
                // Any scoring flag, deduction, judgement or unit counts as result data, and the
                // result is then left in place.
                if (result.ExecutedProgram.ScoringDone || result.ExecutedProgram.Deductions.Count > 0 || result.ExecutedProgram.Judgements.Count > 0 || result.ExecutedProgram.Units.Count > 0)
                {
                    return null;
                }

                // The result is removed from the segment collection as well as deleted, so later
                // reads in the same session no longer see it.
                segment.CompetitorResults.Remove(result);
                session.Delete(result);

                return false;
            }

            if (result == null)
            {
                Competitor? participatingCompetitor = entry?.Competitor.GetParticipatingCompetitor(segment, competitor);
                result = CreateCompetitorResult(segment, entry, participatingCompetitor);
            }

            var resultStatus = Mapper.Map<PerformanceStatus>(startOrderEntry.Status);
            statusChanged = result.Status != resultStatus;

            // Bests are copied only while nobody in the segment has finished scoring and the
            // competitor has statistics. Short segments use the short-program values; every other
            // segment type uses the free values, and missing values become 0.
            if (segment.NoOneHasScoringDone() && entry?.Competitor.GetParticipatingCompetitor(segment, result.Competitor)?.Statistic != null)
            {
                result.CurrentSeasonBest = segment.SegmentType != MelbeVex.Infrastructure.DomainModel.Competition.Segment.Types.Short ? (entry.Competitor?.GetParticipatingCompetitor(segment, result.Competitor)?.Statistic?.SeasonBestFree ?? 0) : (entry.Competitor?.GetParticipatingCompetitor(segment, result.Competitor)?.Statistic?.SeasonBestShort ?? 0);
                result.CurrentPersonalBest = segment.SegmentType != MelbeVex.Infrastructure.DomainModel.Competition.Segment.Types.Short ? (entry.Competitor?.GetParticipatingCompetitor(segment, result.Competitor)?.Statistic?.PersonalBestFree ?? 0) : (entry.Competitor?.GetParticipatingCompetitor(segment, result.Competitor)?.Statistic?.PersonalBestShort ?? 0);
            }
            result.StartNumber = startOrderEntry.StartNumber;
            result.Status = resultStatus;
            result.NoTimesCalculated = startOrderEntry.NoTimesCalculated;
            result.ManuallyQualifiedForNextRound = Mapper.Map<ManuallyQualificationMark>(startOrderEntry.ManuallyQualifiedForNextRound);

            return true;
        }
    }
}
