using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Properties;

#pragma warning disable 659
namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    /// <summary>
    ///     Represents a segment.
    ///     Segments are for example:
    ///     - short program
    ///     - free skate
    ///     - pattern dance
    /// </summary>
    public class Segment : DomainObject<int>
    {
        /// <summary>
        /// The Description texts are the upper-case status codes that stand for each value.
        /// </summary>
        public enum ScheduleStatus
        {
            [Description("CANCELLED")] Cancelled, // Canceled by the Technical Controller; may or may not start on a later date
            [Description("DELAYED")] Delayed, // After Starting by the Technical Controller
            [Description("FINISHED")] Finished, // Competition is marked completed by Technical Controller
            [Description("GETTING_READY")] GettingReady, // 5 minutes before Start Time
            [Description("INTERRUPTED")] Interrupted, // Interrupted by the Technical Controller
            [Description("POSTPONED")] Postponed, // Postponed by the Technical Controller before Start Time
            [Description("RESCHEDULED")] Rescheduled, // Rescheduled by the Technical Controller
            [Description("RUNNING")] Running, // In Progress; started running
            [Description("SCHEDULED")] Scheduled, // Scheduled but not yet running
            [Description("SCHEDULED_BREAK")] ScheduledBreak,
            [Description("UNSCHEDULED")] Unscheduled,
            MixedSkater,
            MixedSkaterChanged,
            Official,
            Neutralized,
            Suspended,
            Generated,
            Final,
            Presenting = 18,
            Performance = 19,
            Scored = 20,
            DetailedProtocol = 21,
            DrawSet = 22,
            NotSet = 23,
            Protocol = 24,
            RunningOrder = 25,
            StartList = 26,
            Waiting = 27,
            Shortened = 28,
            Unofficial = 29,
            Informal = 30,
            Inofficial = 31,
            TechnicalDelay = 32,
            ActiveWarmupGroup = 33,
            Inspection = 34,
            Ready = 36,
            Original = 37,
            Review = 38,
            MultipleIceResurfacing = 39,
            PrepareWarmupGroup = 40,
            InspectionWarmupGroup = 41,
        }

        public enum Types
        {
            Short,
            Free,
            PatternDanceWithKeyPoint,
            PatternDanceWithoutKeyPoint,
            Single,
            Exhibition,
            Deciding1,
            Deciding2,
            OriginalDance,
            FreestyleSkating,
            Long,
            Pattern = 14,
            Flight1 = 16,
            Flight2 = 17,
            KB = 20,
            KP = 21,
            RhythmicalSkating = 22,
            RhythmDance = 23,
            FreeShortLongMix = 24,
            ShortFrLongFr = 25,
        }

        /// <summary>
        ///     When the segment actually starts.
        /// </summary>
        public virtual DateTime? ActualStartTime { get; set; }

        /// <summary>
        ///     Custom validation name, e.g. external segment might use another ValidationName then the one we re expecting.
        /// </summary>
        public virtual string CustomValidationName { get; set; }

        /// <summary>
        ///     Scoring layout of the segment as JSON, imported from the federation API or a file.
        /// </summary>
        public virtual string CustomLayoutJson { get; set; }

        public virtual int DanceId { get; set; }

        /// <summary>
        ///     Id for the segment. Needed for example for ODF import upload.
        /// </summary>
        public virtual string ExternalSegmentId { get; set; }

        /// <summary>
        ///     The name of the segment.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        ///     The number of judges who judge in this segment.
        /// </summary>
        public virtual int NumberOfJudges { get; set; }

        /// <summary>
        ///     The number of skaters/couples to proceed to the next segment. Needed for example in preliminary levels.
        /// </summary>
        public virtual int NumberQualified { get; set; }

        public virtual string OsisId { get; set; }

        /// <summary>
        ///     The parent category of the segment.
        /// </summary>
        public virtual Category ParentCategory { get; set; }

        /// <summary>
        ///     The qualification criteria.
        /// </summary>
        public virtual QualificationCriteria QualificationCriteria { get; set; }

        /// <summary>
        ///     The result status for the segment.
        /// </summary>
        public virtual ResultStatus ResultStatus { get; set; }
        
        /// <summary>
        ///     The identifier of the rink where the segment takes place.
        /// </summary>
        public virtual int? RinkId { get; set; }

        public virtual SegmentParameter SegmentParameter { get; set; }

        public virtual SegmentSchedule SegmentSchedule { get; set; }

        public virtual ScheduleStatus SegmentStatus { get; set; }

        public virtual Segment.Types SegmentType { get; set; }

        /// <summary>
        ///     The session number of the segment.
        /// </summary>
        public virtual int SessionNumber { get; set; }

        public virtual string ShortName { get; set; }

        /// <summary>
        ///     Start second half in couples discipline.
        /// </summary>
        public virtual TimeSpan StartSecondHalf { get; set; }

        /// <summary>
        ///     The scheduled start time of the segment.
        /// </summary>
        public virtual DateTime? StartTime { get; set; }

        /// <summary>
        /// The results are kept in the order defined by ResultComparer. Elements that this comparer
        /// rates as equal are treated as duplicates and are not added.
        /// </summary>
        public virtual ISet<CompetitorResult> CompetitorResults { get; set; } = new SortedSet<CompetitorResult>(new ResultComparer());

        public virtual ISet<OdfMessageSegment> OdfMessages { get; set; } = new HashSet<OdfMessageSegment>();

        public virtual ISet<OfficialInSegment> Officials { get; set; } = new HashSet<OfficialInSegment>();

        public virtual ISet<PdfMessageSegment> PdfMessages { get; set; } = new HashSet<PdfMessageSegment>();

        /// <summary>
        ///     The sort order of the segment within the category. The smaller the earlier the segment will be scheduled.
        /// </summary>
        public virtual int SortOrder { get; set; } = 1;

        /// <summary>
        /// Name of the rulebook validation program. E.g. "Singles_short2022" is for short program in Singles discipline for season 2022.
        /// </summary>
        public virtual string ValidationName { get; set; }

        /// <summary>
        /// The verification rule.
        /// </summary>
        public virtual VerificationRule VerificationRule { get; set; }

        /// <summary>
        /// The default is the highest-valued ValidationYear, so adding a new enum member moves the
        /// default to it.
        /// </summary>
        public virtual ValidationYear ValidationYear { get; set; } = Enum.GetValues<ValidationYear>().Last();

        /// <summary>
        /// Registering with the category happens after the fields are set, so the category sees a
        /// segment whose type and status are already in place.
        /// </summary>
        public Segment(Category category)
        {
            ParentCategory = category;
            SegmentStatus = ScheduleStatus.Scheduled;
            ParentCategory.AddSegment(this);
        }

        public Segment(Category category, Segment.Types segmentType)
        {
            ParentCategory = category;
            SegmentType= segmentType;
            SegmentStatus = ScheduleStatus.Scheduled;
            ParentCategory.AddSegment(this);
        }

        /// <summary>
        /// Like the other constructors, this one sets SegmentStatus to Scheduled.
        /// </summary>
        public Segment(Category category, Segment.Types segmentType, int sortOrder)
        {
            ParentCategory = category;
            SegmentType = segmentType;
            SortOrder = sortOrder;
            SegmentStatus = ScheduleStatus.Scheduled;
            ParentCategory.AddSegment(this);
        }

        /// <summary>
        ///     Default constructor for NHibernate.
        /// </summary>
        public Segment() =>
            // Default constructor needed for NHibernate.
            SegmentStatus = ScheduleStatus.Scheduled;

        public override bool Equals(object obj)
        {
            // Two segments are equal only when Id, SortOrder, SegmentType and ParentCategory all
            // match, so two unsaved segments that share an Id of default but differ in sort order
            // stay distinct. If either ParentCategory is null, this throws or compares against
            // null.
            return this.Id == (obj as Segment)?.Id && (SortOrder == (obj as Segment)?.SortOrder && SegmentType == (obj as Segment)?.SegmentType && ParentCategory.Equals((obj as Segment)?.ParentCategory));
        }

        /// <summary>
        /// Gets the name of the segment from the resources, falling back to the segment type.
        /// </summary>
        public virtual string GetDefaultName()
        {
            var result = CascadingResourceString($"{ParentCategory.Type}", $"{SegmentType}", "Name");
            if (string.IsNullOrEmpty(result))
            {
                result = $"{SegmentType}";
            }

            return result;
        }

        /// <summary>
        /// Gets the short name of the segment from the resources, falling back to the segment type.
        /// </summary>
        public virtual string GetDefaultShortName()
        {
            var result = CascadingResourceString($"{ParentCategory.Type}", $"{SegmentType}", "ShortName");
            if (string.IsNullOrEmpty(result))
            {
                result = $"{SegmentType}";
            }

            return result;
        }

        public virtual ElementGroup GetElementGroup()
        {
            var categoryType = ParentCategory.Type;
            switch (categoryType)
            {
                // Pattern dance segments of IceDance and SoloIceDance map directly to their own
                // groups. Their other segment types fall through to the default branch, which
                // picks by Free versus Short.
                case Category.Types.IceDance when SegmentType == Segment.Types.PatternDanceWithKeyPoint:
                    return ElementGroup.PatternDanceWithKeyPoint;
                case Category.Types.IceDance when SegmentType == Segment.Types.PatternDanceWithoutKeyPoint:
                    return ElementGroup.PatternDanceWithoutKeyPoint;
                case Category.Types.SoloIceDance when SegmentType == Segment.Types.PatternDanceWithKeyPoint:
                    return ElementGroup.SoloPatternDanceWithKeyPoint;
                case Category.Types.SoloIceDance when SegmentType == Segment.Types.PatternDanceWithoutKeyPoint:
                    return ElementGroup.SoloPatternDanceWithoutKeyPoint;
                case Category.Types.UsSingles:
                    return GetUsSingleElementGroup();
                case Category.Types.UsCouples:
                    return GetUsCouplesElementGroup();
                case Category.Types.UsTeams:
                    return GetUsTeamsElementGroup();
                // For any category not handled above, every non-Free segment type, including
                // pattern dances, uses the short element group.
                default:
                    if (SegmentType == Segment.Types.Free)
                    {
                        return AutoMapperExtensions.GetElementGroupFree(categoryType);
                    }

                    return AutoMapperExtensions.GetElementGroupShort(categoryType);
            }
        }

        /// <summary>
        /// Returns the first competitor result that needs to be skated or performed. This may or may not be the competitor result that is needed right now.
        /// </summary>
        public virtual CompetitorResult GetFirstRemainingCompetitorResult() => 
            CompetitorResults.OrderBy(result => result.StartNumber).FirstOrDefault(result => result.NeedsToRun());

        /// <summary>
        /// This sums the same fields that Equals compares, so equal segments hash alike. It skips
        /// the category when it is null so hashing never throws, whereas Equals would throw in that
        /// case.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = Id.GetHashCode();
            hash += SortOrder.GetHashCode();
            hash += SegmentType.GetHashCode();
            if (ParentCategory != null)
            {
                hash += ParentCategory.GetHashCode();
            }

            return hash;
        }

        public virtual OfficialInSegment GetJudge(int judgeId) =>
            Officials.FirstOrDefault(pair => IsJudgeOrReferee(pair) && pair.JudgeId == judgeId);

        public virtual IList<OfficialInSegment> GetJudges(bool includeReferee = true)
        {
            // With includeReferee false, only officials whose function is Judge are returned.
            return includeReferee ? Officials.Where(IsJudgeOrReferee).ToList() : Officials.Where(IsJudge).ToList();
        }

        public virtual MusicGroup GetMusicGroup()
        {
            Category.Types categoryType = ParentCategory.Type;

            switch (categoryType)
            {
                case Category.Types.IceDance:
                    return MusicGroup.IceDance;
                case Category.Types.SoloIceDance:
                    return MusicGroup.SoloIceDance;
                case Category.Types.UsSingles:
                    return GetUsSingleMusicGroup();
                case Category.Types.UsCouples:
                    return GetUsCouplesMusicGroup();
                case Category.Types.UsTeams:
                    return GetUsTeamsMusicGroup();
                default:
                    return AutoMapperExtensions.GetMusicGroupFromCategoryType(categoryType);
            }
        }

        public virtual int GetNumberOfJudges(bool includeReferee = true) => GetJudges(includeReferee).Count;

        /// <summary>
        /// Only officials with the Referee function are counted here, so this is independent of the
        /// judge count.
        /// </summary>
        public virtual int GetNumberOfReferees() => Officials.Count(x => x.Function == SegmentOfficialFunction.Referee);

        public virtual IList<SkatingComponent> GetSortedSkatingComponents()
        {
            var season = ParentCategory?.ParentEvent?.CompetitionSetting?.Season;
            var allSkatingComponents = new HashSet<SkatingComponent>(Enum.GetValues(typeof(SkatingComponent)).Cast<SkatingComponent>());

            // A null season compares as false here, so a segment without a season setting drops
            // components 2 and 4 just as 2022-2023 and later seasons do.
            if (season < Season.Season2223)
            {
                return allSkatingComponents.ToList();
            }

            /* From 2022-2023 season the choreo and interp score get combined to skating skills */
            allSkatingComponents.Remove(SkatingComponent.SkatingComponent2);
            allSkatingComponents.Remove(SkatingComponent.SkatingComponent4);
            return allSkatingComponents.ToList();
        }

        /// <summary>
        /// Tells if the segment has been started, i.e. it is getting ready, running, in a scheduled break or interrupted.
        /// </summary>
        /// <returns>True if the segment has already been started, false otherwise.</returns>
        public virtual bool HasStarted() =>
            SegmentStatus == ScheduleStatus.GettingReady || SegmentStatus == ScheduleStatus.Running ||
            SegmentStatus == ScheduleStatus.ScheduledBreak || SegmentStatus == ScheduleStatus.Interrupted;

        /// <summary>
        /// The segment is waiting for the draw to be done.
        /// </summary>
        public virtual bool IsBeforeDraw() => 
            CompetitorResults.All(result => result.StartNumber == 0) || !CompetitorResults.Any();

        /// <summary>
        /// A segment is considered to be finished when its status is finished or when all competitors have been skated or performed.
        /// </summary>
        public virtual bool IsFinished() => 
            SegmentStatus == ScheduleStatus.Finished || CompetitorResults?
                                             .Where(result => result.Status == default || result.HasIrm())
                                             .Where(result => result.ExecutedProgram != null)
                                             .ToList() is { } results && 
                                         results.Any() &&
                                         CompetitorResults.Count(result => result.NeedsToRun()) == 0;

        /// <summary>
        /// This compares with Equals, so it needs ParentCategory set. It returns false when the
        /// category has no segments.
        /// </summary>
        public virtual bool IsFirstSegment() =>
            ParentCategory.Segments.OrderBy(x => x.SortOrder).FirstOrDefault()?.Equals(this) ?? false;
        
        public virtual bool IsPatternDanceSegment() =>
            SegmentType == Segment.Types.PatternDanceWithKeyPoint || SegmentType == Segment.Types.PatternDanceWithoutKeyPoint;

        public virtual bool IsFreeSegment() => SegmentType == Segment.Types.Free;

        /// <summary>
        /// Tells if the judge is assigned to the segment.
        /// </summary>
        public virtual bool IsJudgeAssigned(int judgeId) =>
            Officials.Any(official => IsJudgeOrReferee(official) && official.JudgeId == judgeId);

        /// <summary>
        /// A provisional result status also counts as official here.
        /// </summary>
        public virtual bool IsOfficial() => ResultStatus == ResultStatus.Official || ResultStatus == ResultStatus.Provisional;

        /// <summary>
        /// Pattern dance segments are treated as short segments.
        /// </summary>
        public virtual bool IsShortSegment() => SegmentType == Segment.Types.Short || IsPatternDanceSegment();

        /// <summary>
        ///     Contestants have only received start numbers. No scoring done.
        /// </summary>
        public virtual bool NoOneHasScoringDone() => CompetitorResults.Count(x => x.CompletedSuccessfully()) == 0;

        /// <summary>
        /// Tells if the judge is locked for the given start number in this segment.
        /// </summary>
        public virtual bool IsJudgeLocked(int judgeId, int startNumber) =>
            Officials.Any(official => official.IsJudgeLocked(startNumber, true) && official.JudgeId == judgeId);

        public virtual bool IsLastSegment() => 
            ParentCategory.Segments.OrderBy(x => x.SortOrder).LastOrDefault()?.Equals(this) ?? false;
        
        /// <summary>
        /// Tells if the segment is the medal segment. Mainly for award ceremonies. For events with team competition the last segment of the competition is used.
        /// </summary>
        public virtual bool IsMedalSegment()
        {
            var parentEvent = ParentCategory?.ParentEvent;
            if (parentEvent == null)
            {
                return false;
            }

            // In a team competition the medal segment is the last one of the whole event.
            // Otherwise it is the last one of this category. Only Ids are compared, so two unsaved
            // segments with the same default Id would match.
            var lastSegment = parentEvent.IsTeamCompetition ? parentEvent.GetLastSegmentOfCompetition() : ParentCategory.GetLastSegment();
            return lastSegment?.Id == Id;
        }
        
        /// <summary>
        /// Every result must have a positive start number or be invalid, and at least one must have
        /// a positive number. This keeps an empty segment, or one made only of invalid results,
        /// from counting as ready.
        /// </summary>
        public virtual bool IsStartingOrderReady() => 
            CompetitorResults.All(result => result.StartNumber > 0 || result.IsInvalid()) && 
            CompetitorResults.Any(result => result.StartNumber > 0);

        /// <summary>
        ///     Looks up a resource string by joining the parameters with "_", dropping the leading parameter until a value is found.
        /// </summary>
        private static string CascadingResourceString(params string[] parameter)
        {
            string result;
            
            var parameters = parameter.ToList();
            do
            {
                // This joins the remaining parts with "_". For example "IceDance", "Free", "Name"
                // gives "IceDance_Free_Name". If that key has no value, the next pass tries
                // "Free_Name" and then "Name".
                var combinedParameter = parameters.Aggregate(string.Empty, (current, acc) => current + (string.IsNullOrEmpty(current) ? string.Empty : "_") + acc);

                result = Resources.ResourceManager.GetString(combinedParameter);
                
                // The leading part is dropped after each lookup, so the loop runs at most once per
                // parameter. It stops at the first non-empty resource string, or returns the last
                // lookup, which may be null, once the parts are used up.
                parameters = parameters.Skip(1).ToList();
            } while (string.IsNullOrEmpty(result) && parameters.Count > 0);

            return result;
        }

        /// <summary>
        ///     Returns the ElementGroup for Couples competition.
        /// </summary>
        private ElementGroup GetUsCouplesElementGroup()
        {
            // For US couples, Default and SinglesAndPairs give Pairs. IceDance picks a group by
            // segment type. Every other calculator type has no element group.
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.Default:
                case Category.CalculatorTypes.SinglesAndPairs:
                    return ElementGroup.Pairs;
                case Category.CalculatorTypes.IceDance:
                    switch (SegmentType)
                    {
                        case Segment.Types.Short:
                            return AutoMapperExtensions.GetElementGroupShort(Category.Types.IceDance);
                        case Segment.Types.Free:
                            return AutoMapperExtensions.GetElementGroupFree(Category.Types.IceDance);
                        case Segment.Types.PatternDanceWithKeyPoint:
                            return ElementGroup.PatternDanceWithKeyPoint;
                        case Segment.Types.PatternDanceWithoutKeyPoint:
                            return ElementGroup.PatternDanceWithoutKeyPoint;
                        default:
                            return AutoMapperExtensions.GetElementGroupShort(Category.Types.IceDance);
                    }
                case Category.CalculatorTypes.SynchronizedSkating:
                case Category.CalculatorTypes.SoloIceDance:
                default:
                    return ElementGroup.None;
            }
        }

        /// <summary>
        ///     Returns the MusicGroup for Couples competition.
        /// </summary>
        private MusicGroup GetUsCouplesMusicGroup()
        {
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.Default:
                case Category.CalculatorTypes.SinglesAndPairs:
                    return MusicGroup.Pairs;
                case Category.CalculatorTypes.IceDance:
                    switch (SegmentType)
                    {
                        case Segment.Types.Short:
                        case Segment.Types.Free:
                            return AutoMapperExtensions.GetMusicGroupFromCategoryType(Category.Types.IceDance);
                        case Segment.Types.PatternDanceWithKeyPoint:
                        case Segment.Types.PatternDanceWithoutKeyPoint:
                            return MusicGroup.IceDance;
                        default:
                            return AutoMapperExtensions.GetMusicGroupFromCategoryType(Category.Types.IceDance);
                    }
                case Category.CalculatorTypes.SynchronizedSkating:
                case Category.CalculatorTypes.SoloIceDance:
                default:
                    return MusicGroup.None;
            }
        }

        /// <summary>
        ///     Returns the ElementGroup for Singles competition.
        /// </summary>
        private ElementGroup GetUsSingleElementGroup()
        {
            // For US singles, Default and SinglesAndPairs give Singles. SoloIceDance picks a group
            // by segment type. Every other calculator type gives None.
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.Default:
                case Category.CalculatorTypes.SinglesAndPairs:
                    return ElementGroup.Singles;
                case Category.CalculatorTypes.SoloIceDance:
                    switch (SegmentType)
                    {
                        case Segment.Types.Short:
                            return AutoMapperExtensions.GetElementGroupShort(Category.Types.SoloIceDance);
                        case Segment.Types.Free:
                            return AutoMapperExtensions.GetElementGroupFree(Category.Types.SoloIceDance);
                        case Segment.Types.PatternDanceWithKeyPoint:
                            return ElementGroup.SoloPatternDanceWithKeyPoint;
                        case Segment.Types.PatternDanceWithoutKeyPoint:
                            return ElementGroup.SoloPatternDanceWithoutKeyPoint;
                        default:
                            return AutoMapperExtensions.GetElementGroupShort(Category.Types.SoloIceDance);
                    }
                case Category.CalculatorTypes.IceDance:
                case Category.CalculatorTypes.SynchronizedSkating:
                default:
                    return ElementGroup.None;
            }
        }

        /// <summary>
        ///     Returns the MusicGroup for Singles competition.
        /// </summary>
        private MusicGroup GetUsSingleMusicGroup()
        {
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.Default:
                case Category.CalculatorTypes.SinglesAndPairs:
                    return MusicGroup.Singles;
                case Category.CalculatorTypes.SoloIceDance:
                    switch (SegmentType)
                    {
                        case Segment.Types.Short:
                        case Segment.Types.Free:
                            return AutoMapperExtensions.GetMusicGroupFromCategoryType(Category.Types.SoloIceDance);
                        case Segment.Types.PatternDanceWithKeyPoint:
                        case Segment.Types.PatternDanceWithoutKeyPoint:
                            return MusicGroup.SoloIceDance;
                        default:
                            return AutoMapperExtensions.GetMusicGroupFromCategoryType(Category.Types.SoloIceDance);
                    }
                case Category.CalculatorTypes.IceDance:
                case Category.CalculatorTypes.SynchronizedSkating:
                default:
                    return MusicGroup.None;
            }
        }

        /// <summary>
        ///     Returns the ElementGroup for Team competition.
        /// </summary>
        private ElementGroup GetUsTeamsElementGroup()
        {
            // Only synchronized skating teams have an element group. A pattern dance segment there
            // falls back to the short group.
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.SynchronizedSkating:
                    return SegmentType switch
                    {
                        Segment.Types.Short => AutoMapperExtensions.GetElementGroupShort(Category.Types.SynchronizedSkating),
                        Segment.Types.Free => AutoMapperExtensions.GetElementGroupFree(Category.Types.SynchronizedSkating),
                        _ => AutoMapperExtensions.GetElementGroupShort(Category.Types.SynchronizedSkating)
                    };
                default:
                    return ElementGroup.None;
            }
        }

        /// <summary>
        ///     Returns the MusicGroup for Team competition.
        /// </summary>
        private MusicGroup GetUsTeamsMusicGroup()
        {
            switch (ParentCategory.CalculatorType)
            {
                case Category.CalculatorTypes.SynchronizedSkating:
                    return AutoMapperExtensions.GetMusicGroupFromCategoryType(Category.Types.SynchronizedSkating);
                default:
                    return MusicGroup.None;
            }
        }

        private static bool IsJudge(OfficialInSegment officialInSegment) =>
            officialInSegment.Function == SegmentOfficialFunction.Judge;

        private static bool IsJudgeOrReferee(OfficialInSegment officialInSegment) =>
            IsJudge(officialInSegment) || IsReferee(officialInSegment);

        private static bool IsReferee(OfficialInSegment officialInSegment) =>
            officialInSegment.Function == SegmentOfficialFunction.Referee;
    }
}
