/*
 * Builds the category-and-segment tree for a competition from one result-system code. Add sends
 * codes containing "XTEAM" to a team event, where four fixed categories each get a Short and a
 * Pattern segment. Other codes get one category in the main competition, decoded from the code,
 * with segments taken from the setup or from level-based defaults. The _usedCompetition field
 * carries the target event from Add into CreateCategory, so Add must set it before any category is
 * created. Segments are stamped with the current time as their start.
 */
using ServiceContracts.Events.Segments.Parameter;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Schema;
using ServiceContracts.Setup;
using System;

namespace MelbeVex.Odf.Importer
{
    public class OdfUnitFromParticImporter : OdfUnitImporterBase, IOdfUnitFromParticImporter
    {
        private readonly CompetitionEvent _competition;
        private readonly IResultSystemCodeConverter _resultSystemCodeConverter;
        /// <summary>
        /// Event that receives the categories for the current Add call: the injected competition
        /// for normal codes, the team event for "XTEAM" codes.
        /// </summary>
        private CompetitionEvent _usedCompetition;

        public OdfUnitFromParticImporter(IResultSystemCodeConverter resultSystemCodeConverter, CompetitionEvent competition)
        {
            _resultSystemCodeConverter = resultSystemCodeConverter;

            _competition = competition;
        }

        /// <summary>
        /// Returns true for every code, even when the code decodes to no category type and nothing
        /// is created.
        /// </summary>
        public bool Add(string resultSystemCode)
        {
            if (resultSystemCode.Contains("XTEAM"))
                CreateWholeTeamCompetition(resultSystemCode);
            else
            {
                // Must be set before CreateCompetitionTree, because CreateCategory and
                // GetCustomLevel read _usedCompetition and would otherwise use the event left by
                // an earlier call.
                _usedCompetition = _competition;
                CreateCompetitionTree(resultSystemCode);
            }

            return true;
        }

        /// <summary>
        /// Returns null only when the code yields no category type; a missing level falls back to
        /// Undefined. An existing category with the same type, level, code index and custom level
        /// name is reused rather than duplicated.
        /// </summary>
        private Category CreateCategory(string resultSystemCode, Category.Types? categoryType, Category.Levels? categoryLevel, int codeIndex)
        {
            if (!categoryLevel.HasValue)
                categoryLevel = Category.Levels.Undefined;

            if (!categoryType.HasValue)
                return null;

            // The custom level name is part of the lookup key in GetCategory, so codes that differ
            // only in their custom level end up in separate categories.
            CustomLevelDto customLevelDto = SetupManager.GetCustomLevel(_usedCompetition, resultSystemCode);

            Category category = GetCategory(_usedCompetition, categoryType.Value, categoryLevel.Value, codeIndex,
                customLevelDto?.Name);

            SetCategoryParameter(category, resultSystemCode);

            return category;
        }

        private void CreateCompetitionTree(string resultSystemCode)
        {
            // Decodes type, level and code index from the code; a null result means the code names
            // no category and no segments are made.
            Category category = FindOutCategory(resultSystemCode) ;

            if (category != null)
                CreateSegments(category);
        }

        /// <summary>
        /// Fallback segment set by level. Silver and Gold add Flight1 or Flight2 only for trial and
        /// mixed-age skating, Nationals adds Short for types other than Dance, and every handled
        /// level ends with Pattern. A level not listed in this switch creates no segment.
        /// </summary>
        private void CreateDefaultSegments(Category category)
        {
            switch (category.Level)
            {
                case Category.Levels.Silver:
                    if (category.Type == Category.Types.TrialSkating
                        || category.Type == Category.Types.MixedAgeSkating)
                    {
                        CreateSegment(Segment.Types.Flight1, category);
                        CreateSegment(Segment.Types.Flight1, category);
                    }

                    CreateSegment(Segment.Types.Pattern, category);
                    break;
                case Category.Levels.Gold:
                    if (category.Type == Category.Types.TrialSkating
                        || category.Type == Category.Types.MixedAgeSkating)
                    {
                        CreateSegment(Segment.Types.Flight2, category);
                        CreateSegment(Segment.Types.Flight2, category);
                    }

                    CreateSegment(Segment.Types.Pattern, category);
                    break;
                // Example: a Nationals Dance category skips both branches and gets only Pattern,
                // while a Nationals Pairs category gets Short and then Pattern.
                case Category.Levels.Nationals:
                    if (category.Type == Category.Types.TrialSkating
                        || category.Type == Category.Types.MixedAgeSkating)
                    {
                        CreateSegment(Segment.Types.Flight2, category);
                        CreateSegment(Segment.Types.Flight2, category);
                    }
                    else if (category.Type != Category.Types.Dance)
                        CreateSegment(Segment.Types.Short, category);

                    CreateSegment(Segment.Types.Pattern, category);
                    break;
                case Category.Levels.Undefined:
                case Category.Levels.Intermediate:
                case Category.Levels.Advanced:
                case Category.Levels.Minor:
                case Category.Levels.Sectional:
                case Category.Levels.Regional:
                case Category.Levels.Synchro:
                    CreateSegment(Segment.Types.Short, category);
                    CreateSegment(Segment.Types.Pattern, category);
                    break;

                case Category.Levels.Custom:
                    CreateSegment(Segment.Types.Pattern, category);
                    break;
            }
        }

        /// <summary>
        /// A null type is skipped, so setup lists containing empty entries are tolerated.
        /// GetSegment reuses an existing segment of the same type, so repeated calls refresh its
        /// parameters instead of adding another.
        /// </summary>
        private void CreateSegment(Segment.Types? segmentType, Category category)
        {
            if (!segmentType.HasValue)
                return;

            Segment segment = GetSegment(category, segmentType.Value);
            // Imports from a participant code carry no schedule time, so the current local time is
            // used as the start.
            SetSegmentParameter(segment, DateTime.Now);
        }

        private void CreateSegments(Category category)
        {
            var segmentTypes = SetupManager.GetSegmentTypes(category);

            // Segment types configured in the setup take precedence; the level defaults apply only
            // when the setup returns an empty list.
            if (segmentTypes.Count > 0)
            {
                foreach (var segmentType in segmentTypes)
                {
                    CreateSegment(segmentType, category);
                }
            }
            else
            {
                CreateDefaultSegments(category);
            }
        }

        /// <summary>
        /// Switches _usedCompetition to the team event and builds four categories (Team,
        /// Individual, Pairs, TrialSkating), all sharing the level and code index decoded from this
        /// code, each with Short and Pattern segments.
        /// </summary>
        private void CreateWholeTeamCompetition(string resultSystemCode)
        {
            CompetitionEvent teamCompetition = _competition.CompetitionSetting.GetTeamCompetition();
            if (teamCompetition == null)
            {
                // With no team event in the setting, a new one is built from the same setting,
                // named "Team Event", with five qualifying for teams.
                teamCompetition = new CompetitionEvent(_competition.CompetitionSetting, true) 
                    {Name = "Team Event", NumberQualifiedForTeams = 5};
            }

            _usedCompetition = teamCompetition;

            // A code without a recognisable level produces Undefined-level team categories instead
            // of aborting.
            Category.Levels level = _resultSystemCodeConverter.ConvertToCategoryLevel(resultSystemCode) ?? Category.Levels.Undefined;
            int categoryCodeIndex = _resultSystemCodeConverter.GetCategoryCodeIndex(resultSystemCode);

            // The category types here are always non-null, so CreateCategory never returns null on
            // this path.
            Category silverTeam = CreateCategory(resultSystemCode, Category.Types.Team, level, categoryCodeIndex);
            CreateSegment(Segment.Types.Short, silverTeam);
            CreateSegment(Segment.Types.Pattern, silverTeam);
            Category goldTeam = CreateCategory(resultSystemCode, Category.Types.Individual, level, categoryCodeIndex);
            CreateSegment(Segment.Types.Short, goldTeam);
            CreateSegment(Segment.Types.Pattern, goldTeam);
            Category nationalryTeam = CreateCategory(resultSystemCode, Category.Types.Pairs, level, categoryCodeIndex);
            CreateSegment(Segment.Types.Short, nationalryTeam);
            CreateSegment(Segment.Types.Pattern, nationalryTeam);
            Category nationalTeam = CreateCategory(resultSystemCode, Category.Types.TrialSkating, level, categoryCodeIndex);
            CreateSegment(Segment.Types.Short, nationalTeam);
            CreateSegment(Segment.Types.Pattern, nationalTeam);
        }

        private Category FindOutCategory(string resultSystemCode)
        {
            Category.Types? categoryType = _resultSystemCodeConverter.ConvertToCategoryType(resultSystemCode);
            Category.Levels? categoryLevel = _resultSystemCodeConverter.ConvertToCategoryLevel(resultSystemCode);
            int categoryCodeIndex = _resultSystemCodeConverter.GetCategoryCodeIndex(resultSystemCode);

            return CreateCategory(resultSystemCode, categoryType, categoryLevel, categoryCodeIndex);
        }
    }
}
