/*
 * Models a competition event that owns categories and ceremonies and belongs to a competition
 * setting. Each constructor registers the new event with its setting through AddCompetition. The
 * parameterless constructor creates a fresh setting for this purpose. Most queries flatten every
 * category's segments into one sequence, then filter and order them. They answer team-event
 * progress, first and last segments, and position questions. Team-only checks return false when
 * IsTeamCompetition is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Infrastructure.DomainModel.Competition
{
    public class CompetitionEvent : DomainObject<int>
    {
        public virtual CompetitionSetting CompetitionSetting { get; set; }
        public virtual String CustomSetupName { get; set; }
        public virtual bool IsOpenDraw { get; set; }
        public virtual bool IsTeamCompetition { get; set; }
        public virtual String Name { get; set; }
        public virtual int NumberQualifiedForTeams { get; set; }
        public virtual String ShortName { get; set; }
		public virtual int? ExternalCompetitionId { get; set; }

        public virtual ISet<Category> Categories { get; set; } = new HashSet<Category>();
        public virtual ISet<Ceremony> Ceremonies { get; set; } = new HashSet<Ceremony>();

        public CompetitionEvent()
        {
            CompetitionSetting = new CompetitionSetting();
            CompetitionSetting.AddCompetition(this);
        }

        /// <summary>
        /// The competition setting must not be null, since AddCompetition is called on it directly.
        /// </summary>
        public CompetitionEvent(CompetitionSetting competition, bool isTeamCompetition=false)
        {
            IsTeamCompetition = isTeamCompetition;
            CompetitionSetting = competition;
            competition.AddCompetition(this);
        }


        public virtual void AddCategory(Category category)
        {
            Categories.Add(category);
            category.ParentEvent = this;
        }

        /// <summary>
        /// Short segments count as qualification segments. A cancelled one counts as done. With no
        /// short segments at all, the result is false.
        /// </summary>
        public virtual bool AllQualificationSegmentsInTeamEventFinished()
        {
            if (!IsTeamCompetition)
                return false;

            var allQualificationSegments = Categories.SelectMany(category => category.Segments).Where(segment => segment.IsShortSegment()).ToList();

            return allQualificationSegments.Any() && allQualificationSegments.All(segment => segment.IsFinished() || segment.SegmentStatus == Segment.ScheduleStatus.Cancelled);
        }

        /// <summary>
        /// Stricter than the qualification check: a single cancelled segment makes this false,
        /// because every segment must be finished and not cancelled.
        /// </summary>
        public virtual bool AllSegmentsInTeamEventFinished()
        {
            if (!IsTeamCompetition)
                return false;

            var allQualificationSegments = Categories.SelectMany(category => category.Segments).ToList();

            return allQualificationSegments.Any() && allQualificationSegments.All(segment => segment.IsFinished() && segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }


        /// <summary>
        /// Counts categories with the same Type, Level and CustomLevelName; two null names count as
        /// equal. The count includes currentCategory if it is already in Categories. With more than
        /// one match, the result is the highest CodeIndex plus 1. For example, two matches with
        /// CodeIndex 0 give 1, and a lone match gives 0.
        /// </summary>
        public virtual int CalculateNextCategoryCodeIndex(Category currentCategory)
        {
            return
                Categories.Count(
                    category =>
                    category.Type == currentCategory.Type && category.Level == currentCategory.Level && string.Equals(category.CustomLevelName, currentCategory.CustomLevelName)) > 1 ?
                    Categories.Where(category => category.Type == currentCategory.Type &&
                                                 category.Level == currentCategory.Level && string.Equals(category.CustomLevelName, currentCategory.CustomLevelName)).
                        Max(category => category.CodeIndex) + 1 : 0;
        }


        public virtual IEnumerable<Segment> GetAllSegments()
        {
            return Categories.SelectMany(category => category.Segments);
        }

        public virtual Segment GetFirstSegmentOfCompetition()
        {
            return Categories.SelectMany(category => category.Segments).OrderBy(segment => segment.StartTime).FirstOrDefault(segment => segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }

        public virtual Segment GetLastSegmentOfCompetition()
        {
            return Categories.SelectMany(category => category.Segments).OrderBy(segment => segment.StartTime).LastOrDefault(segment => segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }

        public virtual Segment GetLastSegmentShort()
        {
            return Categories.SelectMany(category => category.Segments).Where(segment => segment.IsShortSegment()).OrderBy(segment => segment.StartTime).LastOrDefault(segment => segment.SegmentStatus != Segment.ScheduleStatus.Cancelled);
        }

        /// <summary>
        /// Looks only at segments that start strictly earlier, across all categories, and returns
        /// the closest one by StartTime with the same SegmentType.
        /// </summary>
        public virtual Segment GetPreviousSegmentSameType(Segment currentSegment)
        {
            return GetAllSegments().Where(segment => (segment.StartTime < currentSegment.StartTime) == true).OrderByDescending(segment => segment.StartTime).FirstOrDefault(segment => segment.SegmentType == currentSegment.SegmentType);
        }


        /// <summary>
        /// Returns the 1-based position by SortOrder across all categories. For example, sort
        /// orders 1, 2 and 3 with the segment at 2 give 2. A segment that is not found gives the
        /// total count plus 1. Ties keep the hash-set order of categories.
        /// </summary>
        public virtual int GetTeamSegmentOrder(Segment segment)
        {
            var orderedSegments = GetAllSegments().OrderBy(segment1 => segment1.SortOrder);
            return 1 + orderedSegments.TakeWhile(teamSegment => !teamSegment.Equals(segment)).Count();
        }

        public virtual bool IsTeamCompetitionLastSegment(Segment segment)
        {
            return IsTeamCompetition && Equals(GetLastSegmentOfCompetition(), segment);
        }
    }
}
