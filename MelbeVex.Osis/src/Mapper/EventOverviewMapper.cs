/*
 * Copies OSIS ids from an incoming event overview onto the categories and segments of the current
 * competition setting, and saves them in one session transaction. Each OSIS category is matched
 * first by its team flag and then by the category type converted from its code. Its segments are
 * matched by whether their abbreviation starts with S or F. Once every category is mapped, any
 * category or segment still without an OSIS id is logged as an error, and the setting is saved
 * anyway.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Osis.Dtos;

namespace MelbeVex.Osis.Mapper
{
    public class EventOverviewMapper : IEventOverviewMapper
    {
        public ILoggingWrapper Log { get; set; }
        public IResultSystemCodeConverter RscConverter { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// An overview without an event is ignored and opens no session.
        /// </summary>
        public void MapEventOverview(OsisEventOverview root)
        {
            if (root.Event != null)
            {
                SetOsisIdForCompetition(root.Event);
            }
        }

        private void CheckThatAllCategoriesHaveOsisId(CompetitionSetting competitionSetting)
        {
            bool allSet = true;
            // Logs one error per category lacking an id; allSet only decides whether the summary
            // trace is written.
            foreach (var competitionsCategory in competitionSetting.GetAllCategories().Where(category => string.IsNullOrEmpty(category.OsisId)))
            {
                allSet = false;
                Log.Error("Category " + competitionsCategory.Name + " has no OSIS Id");
            }
            if (allSet)
            {
                Log.TraceMessage("All categories have a OSIS Id");
            }
        }

        private void CheckThatAllSegmentsHaveOsisId(CompetitionSetting competitionSetting)
        {
            bool allSet = true;
            foreach (var competitionsSegment in competitionSetting.GetAllSegments().Where(segment => string.IsNullOrEmpty(segment.OsisId)))
            {
                allSet = false;
                Log.Error("Segment " + competitionsSegment.Name + " has no OSIS Id");
            }
            if (allSet)
            {
                Log.TraceMessage("All segments have a OSIS Id");
            }
        }

        private void SetOsisIdForCategory(OsisCategory osisCategory, CompetitionSetting competitionSetting)
        {
            // A TecId of "0" selects the non-team competition, and any other value, including
            // null, selects the team competition.
            var competition = osisCategory.TecId == "0"
                ? competitionSetting.GetNonTeamCompetition()
                : competitionSetting.GetTeamCompetition();

            var categoryType = RscConverter.ConvertToCategoryType(osisCategory.ExtDt);
            // If the chosen competition is missing, the null-conditional yields null and the
            // category is skipped with a warning instead of throwing.
            var competitionsCategory = competition?.Categories.FirstOrDefault(x => x.Type.Equals(categoryType));
            if (competitionsCategory == null)
            {
                Log.Warn("Category " + osisCategory.Name + " not found with code: " + osisCategory.ExtDt);
                return;
            }
            
            // Segments are mapped only for a matched category, and only within that category's own
            // segments.
            competitionsCategory.OsisId = osisCategory.Id;

            foreach (OsisSegment osisSegment in osisCategory.SegmentList)
            {
                SetOsisIdForSegment(osisSegment, competitionsCategory);
            }
        }

        private void SetOsisIdForCompetition(OsisEvent osisEvent)
        {
            using (var session = SessionManager.GetSession())
            {
                using (var transaction = session.BeginTransaction())
                {
                    // SingleOrDefault expects at most one setting flagged as current.
                    var competitionSetting = session.QueryOver<CompetitionSetting>()
                        .Where(settings => settings.IsCurrent)
                        .SingleOrDefault();

                    foreach (OsisCategory osisCategory in osisEvent.Categories)
                    {
                        SetOsisIdForCategory(osisCategory, competitionSetting);
                    }

                    // These checks run after every category is mapped, so they report only ids
                    // that are still missing; they only log and do not prevent the save.
                    CheckThatAllCategoriesHaveOsisId(competitionSetting);
                    CheckThatAllSegmentsHaveOsisId(competitionSetting);
                    session.Save(competitionSetting);
                    transaction.Commit();
                }
            }
        }

        private void SetOsisIdForSegment(OsisSegment osisSegment, Category category)
        {
            Segment foundSegment = null;
            // Only the first letter matters: any abbreviation starting with "S" takes the
            // category's first short segment, and any starting with "F" takes the first free
            // segment. Other abbreviations leave foundSegment null and produce a warning.
            if (osisSegment.Abbreviation.StartsWith("S"))
            {
                foundSegment = category.Segments.FirstOrDefault(x => x.IsShortSegment());
            }
            else if (osisSegment.Abbreviation.StartsWith("F"))
            {
                foundSegment = category.Segments.FirstOrDefault(x => x.IsFreeSegment());
            }

            if (foundSegment != null)
            {
                foundSegment.OsisId = osisSegment.Id;
            }
            else
            {
                Log.Warn("Segment " + osisSegment.Name + " not found with code: " + osisSegment.ExtDt);
            }
        }
    }
}
