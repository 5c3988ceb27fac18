/*
 * Copies OSIS category standings for one segment into the domain model, then reranks the segment
 * and pushes the new sort orders back. Map makes two passes over the participant list. The first
 * pass matches each participant to an Entry and a CompetitorResult, writes legacy rank, sort order
 * and points, derives a performance status and flags disqualifications. A ranking calculator then
 * runs over the segment, and the second pass copies its sort orders, snapshots internal rank
 * fields unless a disqualification was flagged, and resets every result of disqualified entries.
 * The calculator comes from the factory at the start and is handed back to it at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Osis.Dtos;
using MelbeVex.Osis.Extensions;

namespace MelbeVex.Osis.Mapper.SubMapper
{
    public class CategoryResultsMapper : ICategoryResultsMapper
    {
        /// <summary>
        /// Status codes as they arrive in OSIS participant fields, compared case-sensitively
        /// against those fields.
        /// </summary>
        private const string OSIS_DISQUALIFIED = "DSQ";
        private const string OSIS_DISQUALIFIED_FOR_UNSPORTSMANLIKE = "DQB";
        private const string OSIS_INVALID_RESULT_MARK = "I";
        private const string OSIS_PERFORMANCE_ACTIVE = "O";
        private const string OSIS_PERFORMANCE_REMAINING = "L";
        private const string OSIS_WITHDRAWN = "WDR";

        /// <summary>
        /// Must be set before Map is called, because Map dereferences it on its first line.
        /// </summary>
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }

        public void Map(List<OsisParticipant> categoryResultList, Segment segment)
        {
            Category category = segment.ParentCategory;
            // Once set by any participant, the second pass stops copying Rank,
            // QualifiedForNextRound and SortOrder into the internal fields for every result in the
            // segment.
            bool isCategoryDSQ = false;
            ISegmentRankingCalc calc = SegmentRankingCalcFactory.Create();

            foreach (OsisParticipant osisParticipant in categoryResultList)
            {
                string identifier = osisParticipant.Id;
                // Team entries are matched through the OsisId of the member taking part in this
                // segment, individual entries through their own OsisId; participants with no match
                // are skipped entirely.
                Entry entry = segment.ParentCategory.ParentEvent.IsTeamCompetition ? GetEntryForTeamEvents(segment, identifier) : GetEntryForIndividualEvents(category, identifier);

                if (entry != null)
                {
                    // Created lazily so that the assignments below never dereference a missing
                    // holder.
                    if (entry.EntryRankLegacy == null)
                    {
                        entry.EntryRankLegacy = new EntryRankLegacy { Entry = entry };
                    }

                    // Convert.ToInt32 turns a null value into 0 instead of throwing.
                    entry.EntryRankLegacy.Rank = Convert.ToInt32(osisParticipant.Trank);
                    // Team events use the index of the current segment, individual events the
                    // overall index.
                    entry.EntryRankLegacy.SortOrder = segment.ParentCategory.ParentEvent.IsTeamCompetition ? GetSortOrderForTeamEvent(osisParticipant, segment) : GetSortOrderForIndividualEvent(osisParticipant);
                    entry.EntryRankLegacy.CategoryPoints = osisParticipant.Tpoint.ToOsisDecimal();

                    // Set rank and points to '0' when free segment and participant has not started yet, too. Treat it like a free status.
                    if (segment.IsFreeSegment() && string.Equals(osisParticipant.SegmentFreeStatus, OSIS_PERFORMANCE_REMAINING))
                    {
                        entry.EntryRankLegacy.Rank = 0;
                        entry.EntryRankLegacy.CategoryPoints = Decimal.Zero;
                    }

                    PerformanceStatus performanceStatus;

                    // Only short and free segments read an OSIS mark; deciding segments and any
                    // other type always count as Planned.
                    switch (segment.SegmentType)
                    {
                        case Segment.Types.Short:
                            performanceStatus = GetPerformanceStatus(osisParticipant.SegmentShortStatus, osisParticipant.Status);
                            break;
                        case Segment.Types.Free:
                            performanceStatus = GetPerformanceStatus(osisParticipant.SegmentFreeStatus, osisParticipant.Status);
                            break;
                        case Segment.Types.Deciding1:
                        case Segment.Types.Deciding2:
                            performanceStatus = PerformanceStatus.Planned;
                            break;
                        default:
                            performanceStatus = PerformanceStatus.Planned;
                            break;
                    }

                    // Set rank to '0' when participant is withdrawn
                    if (performanceStatus == PerformanceStatus.WithDrawn)
                    {
                        // Withdrawal zeroes only the rank, so the category points from Tpoint
                        // stay; any other non-planned status, such as a disqualification, zeroes
                        // both.
                        entry.EntryRankLegacy.Rank = 0;
                    }
                    // Set rank and points to '0' for every other status that isn't planned
                    else if (performanceStatus != PerformanceStatus.Planned)
                    {
                        entry.EntryRankLegacy.Rank = 0;
                        entry.EntryRankLegacy.CategoryPoints = Decimal.Zero;
                    }

                    // Uses the same matching rule as the entry lookup, but searches this segment's
                    // results.
                    CompetitorResult competitorResult = segment.ParentCategory.ParentEvent.IsTeamCompetition ? GetCompetitorResultForTeamEvents(segment, identifier) : GetCompetitorResultForIndividualEvents(segment, identifier);

                    if (competitorResult != null)
                    {
                        bool isEntryDSQ = false;

                        // Disqualification detection and entry status updates apply only to
                        // individual events; team entries keep their status here.
                        if (!segment.ParentCategory.ParentEvent.IsTeamCompetition)
                        {
                            if (segment.IsFreeSegment())
                            {
                                // When he is disqualified at free program and if for short program a mark isn't exists (it is set in OSIS data as 'I')
                                if (string.Equals(osisParticipant.SegmentShortStatus, OSIS_INVALID_RESULT_MARK) && string.Equals(osisParticipant.SegmentFreeStatus, OSIS_INVALID_RESULT_MARK) && (string.Equals(osisParticipant.Status, OSIS_DISQUALIFIED) || string.Equals(osisParticipant.Status, OSIS_DISQUALIFIED_FOR_UNSPORTSMANLIKE)))
                                {
                                    isEntryDSQ = true;
                                }
                            }
                            else
                            {
                                // In a short segment the check reads the free result already
                                // stored on the entry, not the OSIS free mark; if the entry has no
                                // free result, nothing is flagged.
                                CompetitorResult freeProgramResult = competitorResult.Entry.Results.FirstOrDefault(result => result.ParentSegment.IsFreeSegment());

                                if (freeProgramResult != null)
                                {
                                    if (freeProgramResult.Status == PerformanceStatus.Disqualified || freeProgramResult.Status == PerformanceStatus.DisqualifiedForUnsportsmanlike)
                                    {
                                        if (string.Equals(osisParticipant.SegmentShortStatus, OSIS_INVALID_RESULT_MARK))
                                        {
                                            // When he is disqualified at short program and if for free program a mark isn't exists (it is set in OSIS data as 'I')
                                            if (string.Equals(osisParticipant.Status, OSIS_DISQUALIFIED) || string.Equals(osisParticipant.Status, OSIS_DISQUALIFIED_FOR_UNSPORTSMANLIKE))
                                            {
                                                isEntryDSQ = true;
                                            }
                                        }
                                    }
                                }
                            }

                            if (isEntryDSQ)
                            {
                                isCategoryDSQ = true;
                            }
                            
                            // The entry status is overwritten only when the entry is flagged as
                            // disqualified or the OSIS status maps to Active; any other mapping
                            // leaves the existing status in place.
                            if (isEntryDSQ || osisParticipant.Status.GetEntryStatus() == EntryStatus.Active)
                            {
                                // Entry is Disqualified or if the result of all the fault reports has not been decided yet
                                entry.Status = osisParticipant.Status.GetEntryStatus();
                            }
                        }

                        // Created lazily, as for the entry above; the second pass relies on this
                        // holder existing.
                        if (competitorResult.CompetitorResultRankLegacy == null)
                        {
                            competitorResult.CompetitorResultRankLegacy = new CompetitorResultRankLegacy { CompetitorResult = competitorResult };
                        }

                        // Only when the competitor result is for a single then don't return it when he is withdrawn or has not started.
                        // Because a team result with the status withdrawn or has not started is still okay
                        if (!(segment.ParentCategory.ParentEvent.IsTeamCompetition) || (segment.ParentCategory.ParentEvent.IsTeamCompetition && entry.Status == EntryStatus.Active))
                        {
                            // For team events the status is written only while the entry is
                            // Active.
                            competitorResult.Status = performanceStatus;
                        }

                        // Because && binds tighter than ||, an unsportsmanlike disqualification
                        // sets the flag in any segment, while a plain disqualification sets it
                        // only in a short segment; the status checked may be the one just written
                        // or the one already stored.
                        if (competitorResult.ParentSegment.IsShortSegment() && competitorResult.Status == PerformanceStatus.Disqualified || competitorResult.Status == PerformanceStatus.DisqualifiedForUnsportsmanlike)
                        {
                            isCategoryDSQ = true;
                        }
                    }
                }
            }

            // Runs only after all statuses are written, because the calculator reads them from the
            // segment; ToList materializes the ranking before the calculator is disposed.
            List<SegmentRank> ranking = calc.CalculateRank(segment).ToList();

            // Set sorting order and rank
            foreach (OsisParticipant osisParticipant in categoryResultList)
            {
                string identifier = osisParticipant.Id;
                CompetitorResult competitorResult = segment.ParentCategory.ParentEvent.IsTeamCompetition ? GetCompetitorResultForTeamEvents(segment, identifier) : GetCompetitorResultForIndividualEvents(segment, identifier);

                if (competitorResult != null)
                {
                    if (!isCategoryDSQ)
                    {
                        // Snapshots the current rank and qualification into the internal fields,
                        // which are kept only when no disqualification was flagged.
                        competitorResult.CompetitorResultRankLegacy.InternalRank = competitorResult.CompetitorResultRankLegacy.Rank;
                        competitorResult.CompetitorResultRankLegacy.InternalQualifiedForNextRound = competitorResult.CompetitorResultRankLegacy.QualifiedForNextRound;
                    }

                    // Applies the whole ranking, not just this participant's result, so every
                    // ranked result receives its SortOrder on each iteration.
                    foreach (SegmentRank rank in ranking)
                    {
                        rank.CompetitorResult.CompetitorResultRankLegacy.SortOrder = rank.SortOrder;

                        if (!isCategoryDSQ)
                        {
                            rank.CompetitorResult.CompetitorResultRankLegacy.InternalSortOrder = rank.InternalSortOrder;
                        }
                    }

                    // A disqualified entry has every one of its results reset across all segments,
                    // not only this one; each of those results must already have a rank holder.
                    if (competitorResult.Entry.Status == EntryStatus.Disqualified || competitorResult.Entry.Status == EntryStatus.DisqualifiedForUnsportsmanlike)
                    {
                        foreach (CompetitorResult result in competitorResult.Entry.Results)
                        {
                            result.Status = PerformanceStatus.Planned;
                            result.CompetitorResultRankLegacy.Rank = 0;
                            result.CompetitorResultRankLegacy.QualifiedForNextRound = QualificationMark.None;
                            result.CompetitorResultRankLegacy.TotalScore = 0.0m;
                        }

                        competitorResult.Entry.EntryRankLegacy.Rank = 0;
                        competitorResult.Entry.EntryRankLegacy.CategoryPoints = 0.0m;
                    }
                }
            }

            // Returns the calculator to the factory that created it.
            SegmentRankingCalcFactory.Dispose(calc);
        }

        /// <summary>
        /// Returns the first result whose entry has this OsisId, or null.
        /// </summary>
        private static CompetitorResult GetCompetitorResultForIndividualEvents(Segment segment, string competitorOsisId)
        {
            return segment.CompetitorResults.FirstOrDefault(x => x.Entry.OsisId == competitorOsisId);
        }

        /// <summary>
        /// Entries that are not a Team, or that have no participating member for this segment,
        /// yield null and never match.
        /// </summary>
        private static CompetitorResult GetCompetitorResultForTeamEvents(Segment segment, string competitorOsisId)
        {
            return segment.CompetitorResults.FirstOrDefault(result => (result.Entry.Competitor as Team)?.GetParticipatingTeamMember(segment, null)?.OsisId == competitorOsisId);
        }

        /// <summary>
        /// Returns the first category entry with this OsisId, or null.
        /// </summary>
        private static Entry GetEntryForIndividualEvents(Category category, string competitorOsisId)
        {
            return category.Entries.FirstOrDefault(x => x.OsisId == competitorOsisId);
        }

        /// <summary>
        /// Searches the entries of the segment's parent category with the same team member rule as
        /// the result lookup.
        /// </summary>
        private static Entry GetEntryForTeamEvents(Segment segment, string competitorOsisId)
        {
            return segment.ParentCategory.Entries.FirstOrDefault(entry => (entry.Competitor as Team)?.GetParticipatingTeamMember(segment, null)?.OsisId == competitorOsisId);
        }

        private static PerformanceStatus GetPerformanceStatus(string osisPerformanceStatus, string osisParticipantStatus)
        {
            switch (osisPerformanceStatus)
            {
                case OSIS_PERFORMANCE_ACTIVE:
                case OSIS_PERFORMANCE_REMAINING:
                    // Either the performance is still active or wait for start
                    return PerformanceStatus.Planned;
                case OSIS_INVALID_RESULT_MARK:
                    // Although a marh has been issued, the competitor has been withdrawn
                    if (osisParticipantStatus.Equals(OSIS_WITHDRAWN))
                    {
                        return PerformanceStatus.WithDrawn;
                    }

                    break;
                default:
                    return PerformanceStatus.Planned;
            }

            // The OSIS status doesn't match with a strongly defined performance status. Find out dynamically
            if (osisParticipantStatus.Equals(OSIS_DISQUALIFIED))
            {
                return PerformanceStatus.Disqualified;
            }

            if (osisParticipantStatus.Equals(OSIS_DISQUALIFIED_FOR_UNSPORTSMANLIKE))
            {
                return PerformanceStatus.DisqualifiedForUnsportsmanlike;
            }

            return PerformanceStatus.Planned;
        }

        private static int GetSortOrderForIndividualEvent(OsisParticipant osisParticipant)
        {
            // Individual events sort by the overall Tindex, regardless of segment.
            return Convert.ToInt32(osisParticipant.Tindex);
        }

        private static int GetSortOrderForTeamEvent(OsisParticipant osisParticipant, Segment segment)
        {
            // Any segment for which IsShortSegment is false, including deciding segments, uses the
            // free index.
            return Convert.ToInt32(segment.IsShortSegment() ? osisParticipant.SegmentShortIndex : osisParticipant.SegmentFreeIndex);
        }
    }
}
