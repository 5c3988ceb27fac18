using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.BasicComponents
{
    public class BestPerformance
    {
        public bool NewPersonalBest;
        public bool NewSeasonBest;

        public BestPerformance()
        {
            NewPersonalBest = false;
            NewSeasonBest = false;
        }

        public BestPerformance(bool personalBest, bool seasonBest)
        {
            NewPersonalBest = personalBest;
            NewSeasonBest = seasonBest;
        }
    }

    /// <summary>
    /// Compare skaters for start order
    /// </summary>
    public class CategoryRankingComparer : IComparer<CategoryRank>
    {
        /// <summary>
        /// Compare skaters for start order or ranking
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public int Compare(CategoryRank x, CategoryRank y)
        {
            // Nulls sort before every non-null rank, and two nulls are equal.
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            //Athlete with status Active first, then by DQ or WD

            int comparedByDisqualified = CompareByDisqualified(x, y);
            if (comparedByDisqualified != 0)
            {
                return comparedByDisqualified;
            }

            //for short segment / short program
            int comparedByStatusShort = CompareByStatusShort(x, y);
            if (comparedByStatusShort != 0)
            {
                return comparedByStatusShort;
            }

            //for final before free segment first athletes that haven't reached the free segment, then the athletes in free segments
            int comparedByStatusFreeBeforeFinalNotReached = CompareByStatusFreeBeforeFinalNotReached(x, y);
            if (comparedByStatusFreeBeforeFinalNotReached != 0)
            {
                return comparedByStatusFreeBeforeFinalNotReached;
            }

            //Skaters that have NOT started the LAST segment yet go behind those that have already started
            int comparedBySegments = CompareByNumberOfSegments(x, y);
            if (comparedBySegments != 0)
            {
                return comparedBySegments;
            }

            int comparedByStatusFree = CompareByStatusFree(x, y);
            if (comparedByStatusFree != 0)
            {
                return comparedByStatusFree;
            }

            //Finished skaters go first
            int comparedByIncomplete = CompareSkaterMustSkate(x, y);
            if (comparedByIncomplete != 0)
            {
                return comparedByIncomplete;
            }

            //Official ranks
            int comparedByRank = CompareByRank(x, y);
            // Rank decides only when x is finished; by this point both skaters share the same
            // finished state, so unfinished skaters fall through to start number.
            if (comparedByRank != 0 && x.IsFinished)
            {
                return comparedByRank;
            }

            //if skaters are equal first try to order by start number
            //take the start number of the last result if there are more than one
            int comparedByStartNumber = CompareByStartNumber(x.SegmentRanks.LastOrDefault()?.CompetitorResult, y.SegmentRanks.LastOrDefault()?.CompetitorResult);
            if (comparedByStartNumber != 0)
            {
                return comparedByStartNumber;
            }

            //if skaters are equal and start number is 0 (e.g. for qualification round) order by previous category (short / free)
            int comparedByPreviousResult = CompareByPreviousResult(x, y, x.Segment);
            if (comparedByPreviousResult != 0)
            {
                return comparedByPreviousResult;
            }

            int comparedByCompetitor = CompareByCompetitor(x.Entry, y.Entry);
            if (comparedByCompetitor != 0)
            {
                return comparedByCompetitor;
            }

            return 0;
        }

        private static int CompareByCompetitor(Entry x, Entry y)
        {
            // Sorts by NOC sort code first and uses the name only as the final tie-break.
            if (x.Competitor.GetNocSortCode() != y.Competitor.GetNocSortCode())
            {
                return string.Compare(x.Competitor.GetNocSortCode(), y.Competitor.GetNocSortCode(), StringComparison.CurrentCulture);
            }

            return string.Compare(x.Competitor.GetName(), y.Competitor.GetName(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Compare if skaters are disqualified / with drawn 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByDisqualified(CategoryRank x, CategoryRank y)
        {
            // Only the first non-active segment rank counts; a later status in another segment is
            // ignored.
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnX = x.SegmentRanks.FirstOrDefault(rank => rank.Status != PerformanceStatus.Active);
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnY = y.SegmentRanks.FirstOrDefault(rank => rank.Status != PerformanceStatus.Active);
            int sortNumberX = GetDisqualifiedSortNumber(firstSegmentRankDisqualifiedOrWithDrawnX?.Status);
            PerformanceStatus? firstSegmentRankDisqualifiedOrWithDrawnStatusY;

            if (firstSegmentRankDisqualifiedOrWithDrawnY == null)
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = null;
            }
            else
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = firstSegmentRankDisqualifiedOrWithDrawnY.Status;
            }

            int sortNumberY = GetDisqualifiedSortNumber(firstSegmentRankDisqualifiedOrWithDrawnStatusY);
            // Disqualified (3) and disqualified for unsportsmanlike conduct (4) go after active or
            // withdrawn skaters (0).
            return sortNumberX.CompareTo(sortNumberY);
        }

        /// <summary>
        /// Compare skaters (e.g. for judges to have numbered skaters)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByNumberOfSegments(CategoryRank x, CategoryRank y)
        {
            // If both have reached the segment, or both have not, the skater with more segment
            // ranks goes first, e.g. 2 ranks before 1.
            if (x.SegmentReached == y.SegmentReached)
            {
                int xCount = x.SegmentRanks.Count;
                // Plain subtraction is safe because both values are list counts and cannot
                // overflow.
                return y.SegmentRanks.Count - xCount; // inverted because skaters with more SegmentRanks go first
            }

            // A skater who has reached the segment always sorts before one who has not.
            if (x.SegmentReached)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Compare skaters according to their previous result
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="segment"></param>
        /// <returns></returns>
        private static int CompareByPreviousResult(CategoryRank x, CategoryRank y, Segment segment)
        {
            // The previous segment is looked up through x's category only, so both skaters are
            // assumed to be in the same category.
            Segment previousSegment = x.Category.GetPreviousSegment(segment);
            SegmentRank segmentRankForPreviousSegment = x.GetSegmentRank(previousSegment);
            SegmentRank segmentRankForPreviousSegmentY = y.GetSegmentRank(previousSegment);

            // Recursion stops once neither skater has a rank for the segment, which ends the walk
            // back through earlier segments.
            if (segmentRankForPreviousSegment == null && segmentRankForPreviousSegmentY == null)
            {
                return 0;
            }

 
            // Equal ranks, including both null, move the comparison one segment further back.
            if (segmentRankForPreviousSegment?.Rank == segmentRankForPreviousSegmentY?.Rank)
            {
                return CompareByPreviousResult(x, y, previousSegment);
            }

            // A missing rank counts as 0, so a skater without a previous result sorts before a
            // ranked one, e.g. null against 5 gives -5.
            return (segmentRankForPreviousSegment?.Rank ?? 0) - (segmentRankForPreviousSegmentY?.Rank ?? 0);
        }

        /// <summary>
        /// Compare skaters by rank
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByRank(CategoryRank x, CategoryRank y)
        {
            // Equal ranks, including both 0, count as equal here.
            if (x.Rank == y.Rank)
            {
                return 0;
            }

            // Rank 0 means no rank yet, so it goes after any real rank.
            if (x.Rank == 0)
            {
                return 1;
            }

            if (y.Rank == 0)
            {
                return -1;
            }

            return x.Rank.CompareTo(y.Rank);
        }

        /// <summary>
        /// Compare skaters by start number
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByStartNumber(CompetitorResult x, CompetitorResult y)
        {
            // Start numbers decide only when both skaters still need to skate; otherwise this step
            // returns 0 and later steps decide.
            if (x != null && y != null && x.NeedsToRun() && y.NeedsToRun())
            {
                return x.StartNumber.CompareTo(y.StartNumber);
            }

            return 0;
        }

        /// <summary>
        /// Compare skaters for free segment
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByStatusFree(CategoryRank x, CategoryRank y)
        {
            // Only free segments with a non-active status count here; short-segment statuses are
            // handled by CompareByStatusShort.
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnX = x.SegmentRanks.FirstOrDefault(rank => rank.Segment.IsFreeSegment() && rank.Status != PerformanceStatus.Active);
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnY = y.SegmentRanks.FirstOrDefault(rank => rank.Segment.IsFreeSegment() && rank.Status != PerformanceStatus.Active);
            // The category rank is passed on because an active or unset free status still depends
            // on SegmentReached and IsFinished.
            int sortNumberX = GetSortNumberFree(firstSegmentRankDisqualifiedOrWithDrawnX?.Status, x);
            PerformanceStatus? firstSegmentRankDisqualifiedOrWithDrawnStatusY;

            if (firstSegmentRankDisqualifiedOrWithDrawnY == null)
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = null;
            }
            else
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = firstSegmentRankDisqualifiedOrWithDrawnY.Status;
            }

            int sortNumberY = GetSortNumberFree(firstSegmentRankDisqualifiedOrWithDrawnStatusY, y);
            return sortNumberX.CompareTo(sortNumberY);
        }

        /// <summary>
        /// compare skaters for free segment before it is reached
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByStatusFreeBeforeFinalNotReached(CategoryRank x, CategoryRank y)
        {
            // Uses the same free-segment filter as CompareByStatusFree but a different sort number
            // table.
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnX = x.SegmentRanks.FirstOrDefault(rank =>
            {
                return rank.Segment.IsFreeSegment() && rank.Status != PerformanceStatus.Active;
            });
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnY = y.SegmentRanks.FirstOrDefault(rank =>
            {
                return rank.Segment.IsFreeSegment() && rank.Status != PerformanceStatus.Active;
            });
            int sortNumberX = GetSortNumberStatusFreeBeforeFinalNotReached(firstSegmentRankDisqualifiedOrWithDrawnX?.Status, x);
            PerformanceStatus? firstSegmentRankDisqualifiedOrWithDrawnStatusY;

            if (firstSegmentRankDisqualifiedOrWithDrawnY == null)
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = null;
            }
            else
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = firstSegmentRankDisqualifiedOrWithDrawnY.Status;
            }

            int sortNumberY = GetSortNumberStatusFreeBeforeFinalNotReached(firstSegmentRankDisqualifiedOrWithDrawnStatusY, y);
            return sortNumberX.CompareTo(sortNumberY);
        }

        /// <summary>
        /// compare skaters for short program
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByStatusShort(CategoryRank x, CategoryRank y)
        {
            // Only short-segment statuses count here; free-segment statuses are handled by the
            // free comparisons.
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnX = x.SegmentRanks.FirstOrDefault(rank => rank.Segment.IsShortSegment() && rank.Status != PerformanceStatus.Active);
            SegmentRank firstSegmentRankDisqualifiedOrWithDrawnY = y.SegmentRanks.FirstOrDefault(rank => rank.Segment.IsShortSegment() && rank.Status != PerformanceStatus.Active);
            int sortNumberX = GetSortNumberShort(firstSegmentRankDisqualifiedOrWithDrawnX?.Status);
            PerformanceStatus? firstSegmentRankDisqualifiedOrWithDrawnStatusY;

            if (firstSegmentRankDisqualifiedOrWithDrawnY == null)
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = null;
            }
            else
            {
                firstSegmentRankDisqualifiedOrWithDrawnStatusY = firstSegmentRankDisqualifiedOrWithDrawnY.Status;
            }

            int sortNumberY = GetSortNumberShort(firstSegmentRankDisqualifiedOrWithDrawnStatusY);
            return sortNumberX.CompareTo(sortNumberY);
        }

        /// <summary>
        /// skaters that still need to skate should never be filtered away, for example by the positions.
        /// The other skaters should be sorted by their rank
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareSkaterMustSkate(CategoryRank x, CategoryRank y)
        {
            // Finished skaters go first; two finished or two unfinished skaters count as equal.
            if (x.IsFinished == y.IsFinished)
            {
                return 0;
            }

            if (x.IsFinished)
            {
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Helper for sorting skaters
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private static int GetDisqualifiedSortNumber(PerformanceStatus? status)
        {
            // Withdrawn scores 0, the same as active or no status, so a withdrawal alone does not
            // move a skater at this step.
            switch (status)
            {
                case PerformanceStatus.Active:
                    return 0;
                case PerformanceStatus.WithDrawn:
                    return 0;
                case PerformanceStatus.Disqualified:
                    return 3;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    return 4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Helper for sorting skaters
        /// </summary>
        /// <param name="status"></param>
        /// <param name="categoryRank"></param>
        /// <returns></returns>
        private static int GetSortNumberFree(PerformanceStatus? status, CategoryRank categoryRank)
        {
            switch (status)
            {
                // An active free status sorts with the disqualified skaters (4) until the skater
                // has reached the free segment and finished.
                case PerformanceStatus.Active:
                    // NOC want to see athletes according to skated status
                    // this is  necessary because athletes are shown based
                    // on their start order on ranking
                    if (!categoryRank.SegmentReached || !categoryRank.IsFinished)
                    {
                        return 4;
                    }

                    return 1;
                case PerformanceStatus.WithDrawn:
                    return 3;
                case PerformanceStatus.Disqualified:
                    return 4;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    return 5;
                default:
                    // With no non-active free status, a finished skater who has reached the
                    // segment scores 0 and goes before those with an active status (1).
                    if (!categoryRank.SegmentReached || !categoryRank.IsFinished)
                    {
                        return 4;
                    }

                    return 0;
            }
        }

        /// <summary>
        /// Helper for sorting skaters
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        private static int GetSortNumberShort(PerformanceStatus? status)
        {
            // No non-active short status (null) scores 0, so those skaters go before active (1),
            // withdrawn (3), disqualified (4) and unsportsmanlike (5).
            switch (status)
            {
                case PerformanceStatus.Active:
                    return 1;
                case PerformanceStatus.WithDrawn:
                    return 3;
                case PerformanceStatus.Disqualified:
                    return 4;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    return 5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Helper for sorting skaters
        /// </summary>
        /// <param name="status"></param>
        /// <param name="categoryRank"></param>
        /// <returns></returns>
        private static int GetSortNumberStatusFreeBeforeFinalNotReached(PerformanceStatus? status, CategoryRank categoryRank)
        {
            // Once the free segment is reached every status scores 0, so this step only separates
            // skaters who have not reached it.
            switch (status)
            {
                case PerformanceStatus.Active:
                    if (categoryRank.SegmentReached)
                    {
                        return 0;
                    }
                    return 4;
                case PerformanceStatus.WithDrawn:
                    if (categoryRank.SegmentReached)
                    {
                        return 0;
                    }
                    return 3;
                // Disqualified statuses always score 0, leaving their order to the later steps.
                case PerformanceStatus.Disqualified:
                    return 0;
                case PerformanceStatus.DisqualifiedForUnsportsmanlike:
                    return 0;
                default:
                    if (categoryRank.SegmentReached)
                    {
                        return 0;
                    }
                    return 4;
            }
        }
    }

    /// <summary>
    /// Compare Officials to find the right order for official per function
    /// </summary>
    public class CompetitionOfficialsComparer : IComparer<OfficialInCompetition>
    {
        public int Compare(OfficialInCompetition x, OfficialInCompetition y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
            }
            // Function order decides first; the name is compared only when both functions share an
            // order value.
            if (x.Function.GetOrder() != y.Function.GetOrder())
            {
                return CompareFunctions(x.Function, y.Function);
            }
            return CompareByName(x.Person, y.Person);
        }

        /// <summary>
        /// Compares official by name, case sensitive
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareByName(DomainModel.Athletes.Person x, DomainModel.Athletes.Person y)
        {
            // The key is the last name, a space, then the first name, so last names are compared
            // before first names.
            string xSortKey = x.LastName + " " + x.FirstName;
            string ySortKey = y.LastName + " " + y.FirstName;
            return string.Compare(xSortKey, ySortKey, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Compare on order for function
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private static int CompareFunctions(OfficialFunction x, OfficialFunction y)
        {
            var xOrder = x.GetOrder();
            var yOrder = y.GetOrder();

            return xOrder.CompareTo(yOrder);
        }
    }

    /// <summary>
    /// Dance used in lookups
    /// </summary>
    public class Dance : ServiceContracts.Settings.Identifier
    {
        /// <summary>
        /// Additional codes
        /// </summary>
        public IList<string> Abbreviations { get; set; }

        /// <summary>
        /// Raw name
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// DanceType e.g. Free, Original
        /// </summary>
        public string Type { get; }

        public Dance(int id, string name, string type, IList<string> abbreviations)
        {
            this.Id = id;
            this.Name = name;
            this.Type = type;
            this.Abbreviations = abbreviations;
        }
    }

    /// <summary>
    /// Used in Imports to save the custom elements from international competitions
    /// </summary>
    public class ImportElement : Element
    {
        /// <summary>
        /// the name of the element
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// the type of the element e.g. Jump or solo dance
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// defines if the element should be used as a custom element
        /// </summary>
        public bool UseAsCustom { get; set; }
        
        /// <summary>
        /// returns the base value for the element
        /// </summary>
        /// <returns></returns>
        public override decimal GetBaseValue()
        {
            // Returns the stored BaseValue as it is, with no further calculation.
            return base.BaseValue;
        }

        public override bool IsCustom()
        {
            // Custom status comes only from the UseAsCustom flag set during import.
            return UseAsCustom;
        }

        /// <summary>
        /// List of allowed combinations per element
        /// </summary>
        public virtual ISet<DifficultyCombination> DifficultyCombinations { get; set; } =
            new HashSet<DifficultyCombination>();
    }

    public class ResultComparer : IComparer<CompetitorResult>
    {
        public int Compare(CompetitorResult x, CompetitorResult y)
        {//manually ordered results
            // A start number of 0 marks a manually ordered result and always sorts first; when
            // both are 0 the result is -1 either way.
            if (x != null && x.StartNumber == 0)
            {
                return -1;
            }
            if (y != null && y.StartNumber == 0)
            {
                return 1;
            }

            int? startNumberX = x?.StartNumber;
            int? startNumberY = y?.StartNumber;
            // Higher start numbers sort first, giving descending order.
            if (startNumberX > startNumberY && x != null && y != null)
            {
                return -1;
            }

            if (startNumberX < startNumberY && x != null && y != null)
            {
                return 1;
            }
            // A null result on either side, or equal start numbers, counts as equal.
            return 0;
        }
    }

    /// <summary>
    /// Compare segments, like short and free dance
    /// </summary>
    public class SegmentComparer : IComparer<Segment>
    {
        public int Compare(Segment x, Segment y)
        {
            if (x == null && y == null)
            {
                return 0;
            }

            if (x == null)
            {
                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            // SortOrder decides first; SegmentType is used only when the sort orders are equal.
            if (x.SortOrder != y.SortOrder)
            {
                return x.SortOrder.CompareTo(y.SortOrder);
            }

            return CompareSegmentType(x, y);
        }

        private static int CompareSegmentType(Segment x, Segment y)
        {
            return x.SegmentType.CompareTo(y.SegmentType);
        }
    }
}
