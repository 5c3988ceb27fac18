/*
 * Turns one ODF schedule unit into at most one category and one segment of a competition. Add
 * chooses the target event, the main competition or a team event for codes containing "XTEAM", and
 * stores it in _usedCompetition before building the tree. The category and segment types are both
 * decoded from the unit code. The segment takes its session number from the session code and its
 * start time from the unit's start date after a pass through OdfDateTimeFormatter, which must be
 * set before Add is called.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Schema;
using ServiceContracts.Setup;
using System;

namespace MelbeVex.Odf.Importer
{
    public class OdfUnitImporter : OdfUnitImporterBase, IOdfUnitImporter
    {
        private readonly CompetitionEvent _competition;
        private readonly IResultSystemCodeConverter _resultSystemCodeConverter;
        /// <summary>
        /// Target event for the current unit; set in Add before CreateCompetitionTree reads it
        /// through CreateCategory.
        /// </summary>
        private CompetitionEvent _usedCompetition;

        public OdfUnitImporter(IResultSystemCodeConverter resultSystemCodeConverter, CompetitionEvent competition)
        {
            _resultSystemCodeConverter = resultSystemCodeConverter;

            _competition = competition;
            
        }

        /// <summary>
        /// Must be assigned before Add whenever a unit yields a segment, since
        /// CreateCompetitionTree uses it without a check.
        /// </summary>
        public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; }

        /// <summary>
        /// Returns true whether or not a category or segment was created.
        /// </summary>
        public bool Add(scheduleUnitType scheduleUnit)
        {
            if (scheduleUnit.Code.Contains("XTEAM"))
                CreateTeamCompetition();
            else
                _usedCompetition = _competition;

            CreateCompetitionTree(scheduleUnit);
            return true;
        }

        private Category CreateCategory(scheduleUnitType scheduleUnitType)
        {
            string odfCode = scheduleUnitType.Code;
            Category.Types? categoryType = _resultSystemCodeConverter.ConvertToCategoryType(odfCode);
            Category.Levels? categoryLevel = _resultSystemCodeConverter.ConvertToCategoryLevel(odfCode);
            int codeIndex = _resultSystemCodeConverter.GetCategoryCodeIndex(odfCode);
            if (!categoryLevel.HasValue)
                categoryLevel = Category.Levels.Undefined;

            if (!categoryType.HasValue)
                return null;

            CustomLevelDto customLevelDto = SetupManager.GetCustomLevel(_usedCompetition, odfCode);


            Category category = GetCategory(_usedCompetition, categoryType.Value, categoryLevel.Value, codeIndex,
                customLevelDto?.Name);
            // Assigned again after the lookup so the category carries the decoded index before its
            // parameters and name are set.
            category.CodeIndex = codeIndex;
            SetCategoryParameter(category, odfCode);

            return category;
        }

        private void CreateCompetitionTree(scheduleUnitType scheduleUnitType)
        {
            Category category = CreateCategory(scheduleUnitType);

            // A unit with no category type or no segment type creates no segment, though a
            // category may already have been added.
            Segment.Types? segmentType = _resultSystemCodeConverter.ConvertToSegmentType(scheduleUnitType.Code);
            if (category == null || !segmentType.HasValue)
                return;

            Segment segment = GetSegment(category, segmentType.Value);
            // Strips "FSK" and leading zeros before parsing: "FSK03" becomes "3", giving session
            // 3. "FSK00" leaves an empty string, and a non-numeric rest also fails to parse; both
            // give session 0.
            segment.SessionNumber = int.TryParse(scheduleUnitType.SessionCode.Replace("FSK", string.Empty).TrimStart('0'), out int number)?number:0;
            // The start date is formatted as an ODF string with offset and parsed back without the
            // offset, so the stored start time is the formatter's offset-free reading of the
            // schedule time.
            string perfString = OdfDateTimeFormatter.GetOdfDateTimeStringWithOffset(scheduleUnitType.StartDate);
            DateTime odfStartDate = OdfDateTimeFormatter.GetOdfDateTimeWithoutOffset(perfString);
            SetSegmentParameter(segment, odfStartDate);
        }

        /// <summary>
        /// Reuses the setting's team event or builds one named "Team Event" with five qualifying
        /// for teams; it only selects the event and adds no categories.
        /// </summary>
        private void CreateTeamCompetition()
        {
            CompetitionEvent teamCompetition = _competition.CompetitionSetting.GetTeamCompetition();
            if (teamCompetition == null)
            {
                teamCompetition = new CompetitionEvent(_competition.CompetitionSetting, true) { Name = "Team Event", NumberQualifiedForTeams = 5 };
            }

            _usedCompetition = teamCompetition;
        }
    }
}
