/*
 * Models one category inside a competition event, such as a discipline at a given level. It owns
 * the category's entries, its message sets and its segments, and it holds a link back to its
 * parent event. The constructor that takes an event registers the category with that event through
 * AddCategory. Segments are kept in a set ordered by SegmentComparer. GetNextSegment and
 * GetPreviousSegment walk that set order. The first and last lookups sort by StartTime instead.
 * GetEventGender derives a gender from the category type, AllowMixedGender and, for solo types,
 * the first entry's competitor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Odf;

namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    public class Category : DomainObject<int>
    {
        public virtual bool? AllowMixedGender { get; set; }
        public virtual CalculatorTypes CalculatorType { get; set; }
        public virtual int CodeIndex { get; set; }
        public virtual String CustomLevelName { get; set; }
        public virtual int? ExternalCategoryId { get; set; }
        public virtual bool? JudgesSheetsWithoutPpc { get; set; }
        public virtual int LastGroupToSkate { get; set; }
        public virtual Levels Level { get; set; }
        public virtual bool? MultipleAthletesPerJudgesPage { get; set; }
        public virtual String Name { get; set; }
        public virtual String OsisId { get; set; }
        public virtual CompetitionEvent ParentEvent { get; set; }
        public virtual int RemainingSkaters { get; set; }
        public virtual int SecondLastGroupToSkate { get; set; }
        public virtual int SortOrder { get; set; }
        public virtual Types Type { get; set; }

        public virtual ISet<Entry> Entries { get; set; } = new HashSet<Entry>();
        public virtual ISet<OdfMessageCategory> OdfMessages { get; set; } = new HashSet<OdfMessageCategory>();
        public virtual ISet<Print.PdfMessageCategory> PdfMessages { get; set; } = new HashSet<Print.PdfMessageCategory>();
        /// <summary>
        /// A sorted set drops a segment that the comparer ranks equal to one already present. Its
        /// iteration order is what GetNextSegment and GetPreviousSegment depend on.
        /// </summary>
        public virtual ISet<Segment> Segments { get; set; } = new SortedSet<Segment>(new SegmentComparer());

        public Category()
        {
        }

        /// <summary>
        /// The parent event must not be null. AddCategory adds this category to the event's
        /// Categories and sets ParentEvent again, so both sides of the link agree.
        /// </summary>
        public Category(CompetitionEvent parentCompetitionEvent, Types categoryTypes)
        {
            ParentEvent = parentCompetitionEvent;
            ParentEvent.AddCategory(this);
            Type = categoryTypes;
        }


        /// <summary>
        /// Setting the back reference before adding keeps both sides linked. A segment that already
        /// belongs to another category is not removed from that category's set.
        /// </summary>
        public virtual void AddSegment(Segment segment)
        {
            segment.ParentCategory = this;
            Segments.Add(segment);
        }

        /// <summary>
        /// Returns one more than the highest SortOrder, or 1 when there are no segments. For
        /// example, sort orders 1, 2 and 5 give 6.
        /// </summary>
        public virtual int CalculateNextSegmentSortOrder()
        {
            return Segments.Count > 0 ? Segments.Max(segment => segment.SortOrder) + 1 : 1;
        }


        /// <summary>
        /// The static Equals matches a null competitor only to an entry whose competitor is also
        /// null. When no entry matches, the result is null.
        /// </summary>
        public virtual Entry GetEntry(Competitor competitor)
        {
            return Entries.FirstOrDefault(entry => Equals(entry.Competitor, competitor));
        }

        /// <summary>
        /// A null AllowMixedGender counts as false. Types not listed here, including Single and the
        /// team types, fall back to Man.
        /// </summary>
        public virtual EventGender GetEventGender()
        {
            switch (Type)
            {
                case Types.Men:
                    return (AllowMixedGender == true) ? EventGender.Mixed : EventGender.Man;
                case Types.Ladies:
                    return (AllowMixedGender == true) ? EventGender.Mixed : EventGender.Lady;
                case Types.Pairs:
                case Types.IceDance:
                case Types.SynchronizedSkating:
                case Types.UsCouples:
                case Types.UsTeams:
                    return EventGender.Mixed;
                case Types.SoloIceDance:
                case Types.UsSingles:
                    // Entries is a hash set, so the "first" entry is not fixed. If entries differ
                    // in gender, the result can vary. With no entries or no gender, control
                    // reaches the Man fallback below.
                    var gender = Entries.FirstOrDefault()?.Competitor?.Gender;
                    if (gender != null)
                    {
                        switch (gender)
                        {
                            case EventGender.Man:
                                return (AllowMixedGender == true) ? EventGender.Mixed : EventGender.Man;
                            case EventGender.Lady:
                                return (AllowMixedGender == true) ? EventGender.Mixed : EventGender.Lady;
                            case EventGender.Mixed:
                                return EventGender.Mixed;
                        }
                    }
                    return EventGender.Man;
                default:
                    return EventGender.Man;
            }
        }

        /// <summary>
        /// Returns the earliest non-cancelled segment by StartTime, or null if every segment is
        /// cancelled or there are none.
        /// </summary>
        public virtual Segment GetFirstSegment()
        {
            return Segments.OrderBy(segment => segment.StartTime).FirstOrDefault(segment => segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }

        /// <summary>
        /// Cancelled segments are not filtered out here. Any segment for which IsFinished is true
        /// counts, and the one with the latest StartTime is returned.
        /// </summary>
        public virtual Segment GetLastFinishedSegment()
        {
            return Segments.Where(x => x.IsFinished()).OrderBy(x => x.StartTime).LastOrDefault();
        }

        public virtual Segment GetLastOfficialSegment()
        {
            return Segments.Where(segment => segment.IsOfficial()).OrderBy(segment => segment.StartTime).LastOrDefault();
        }

        /// <summary>
        /// Mirror of GetFirstSegment: it returns the non-cancelled segment with the latest
        /// StartTime.
        /// </summary>
        public virtual Segment GetLastSegment()
        {
            return Segments.OrderBy(segment => segment.StartTime).LastOrDefault(segment => segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }


        /// <summary>
        /// Matches by Id and returns the element that follows it in the set's comparer order. For
        /// example, with A, B, C and current B, it returns C. The result is null when the current
        /// segment is last or not in the set. currentSegment must not be null.
        /// </summary>
        public virtual Segment GetNextSegment(Segment currentSegment)
        {
            Segment segmentToReturn = null;
            var nextKeyFound = false;
            foreach (var segment in Segments)
            {
                if (segment.Id == currentSegment.Id)
                    nextKeyFound = true;
                else
                {
                    if (nextKeyFound)
                    {
                        segmentToReturn = segment;
                        break;
                    }
                }
            }
            return segmentToReturn;
        }

        /// <summary>
        /// Returns the last segment seen before reaching one whose SortOrder is at least the
        /// current's. For example, with sort orders 1, 2 and 3, current 3 gives segment 2 and
        /// current 1 gives null. The result is "previous" only when set order rises with SortOrder.
        /// </summary>
        public virtual Segment GetPreviousSegment(Segment currentSegment)
        {
            Segment previousSegment = null;
            foreach (var segment in Segments)
            {
                if (segment.SortOrder >= currentSegment.SortOrder)
                {
                    break;
                }
                previousSegment = segment;
            }
            return previousSegment;
        }

        /// <summary>
        /// Always false for team competitions; CompetitionEvent.IsTeamCompetitionLastSegment covers
        /// that case. Cancelled segments never count as last because GetLastSegment skips them.
        /// </summary>
        public virtual bool IsLastSegment(Segment segment)
        {
            return !ParentEvent.IsTeamCompetition && Equals(GetLastSegment(), segment);
        }

        /// <summary>
        /// Only the three novice levels qualify; Levels.Novice is not among them.
        /// </summary>
        public virtual bool IsNoviceCategory()
        {
            return (Level == Levels.AdvancedNovice || Level == Levels.IntermediateNovice ||
                    Level == Levels.BasicNovice);
        }


        public enum CalculatorTypes
        {
            Default,
            SinglesAndPairs,
            IceDance,
            SynchronizedSkating,
            SoloIceDance,
            Cat003Pair,
            Cat003IceDancing,
            Cat003Synchronized,
            Cat003FreestyleSingles,
            Cat003FreestyleSOL,
        }

        /// <summary>
        /// Custom is 99, so the unnumbered members after it continue from there: Undefined is 100
        /// and Championship is 108. The explicit block runs from 118 to 129 with gaps at 121 and
        /// 124. Inserting a member before any unnumbered one shifts its value.
        /// </summary>
        public enum Levels
        {
            [Description("Senior")]
            Senior,
            [Description("Junior")]
            Junior,
            [Description("Basic Novice")]
            BasicNovice,
            [Description("Advanced Novice")]
            AdvancedNovice,
            [Description("Intermediate Novice")]
            IntermediateNovice,
            [Description("Adult")]
            Adult,
            [Description("Mixed Age")]
            MixedAge,
            [Description("Senior Elite 12")]
            SeniorElite12,
            [Description("Masters")]
            Masters,
            [Description("Custom")]
            Custom = 99,
            Undefined,
            Novice,
            Intermediate,
            Advanced,
            Open,
            Teens,
            Synchronized_1,
            Interclub,
            Championship,
            International = 118,
            Gold = 119,
            Silver = 120,
            Minor = 122,
            Nationals = 123,
            Regional = 125,
            Sectional = 126,
            Synchro = 127,
            Bronze = 128,
            Pre = 129,
        }

        /// <summary>
        /// The implicit values run from Men = 0 to WOMEN_COMPETITION = 53. The explicit block
        /// starts at Age_Pairs = 68, leaving 54 to 67 unused. Adding a member mid-list renumbers
        /// everything after it up to WOMEN_COMPETITION.
        /// </summary>
        public enum Types
        {
            Men,
            Ladies,
            Pairs,
            IceDance,
            SynchronizedSkating,
            SoloIceDance,
            UsSingles,
            UsCouples,
            UsTeams,
            Single,
            Couple,
            Mixed,
            NonSkater1,
            NonSkater2,
            TeamMen,
            TeamLadies,
            TeamPairs,
            TeamIceDance,
            Team,
            Adaptive,
            NotSelected,
            OneFootSkating,
            Male,
            Female,
            One,
            Pair,
            Dance,
            Individual,
            SinglesTeam,
            OpposedIceDanceCompulsory,
            OpposedIceDanceChoice,
            Athletics_Decathlon_Heptathlon,
            Athletics_Singles,
            Cat003Category,
            Cat003FreestyleCategory,
            Cat003SynchronizedCategory,
            Disciplines,
            FIGURE_TEAM,
            FREE_TEAM,
            Freestyle,
            GIRLS_ALL_ROUND,
            GIRLS_COMPETITION,
            MEN_ALL_ROUND,
            MEN_COMPETITION,
            MixedAgeSkating,
            MixedRelay,
            Podium,
            Relay,
            Rhythm,
            Sprints,
            Technical,
            TrialSkating,
            WOMEN_ALL_ROUND,
            WOMEN_COMPETITION,
            Age_Pairs = 68,
            Combination = 69,
            Curling = 70,
            Curling_P = 71,
            DanceUnderSkill = 72,
            Junior = 73,
            Singles = 74,
            SinglesJ = 75,
            SinglesS = 76,
            Seniors = 77,
            TEAM_ENTRY_PHASE = 78,
            TEAM_FINAL_PHASE = 79,
        }
    }
}
