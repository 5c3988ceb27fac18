/*
 * Summary view of a competition: its id and names, season and competition type, language and setup
 * options, draw and team or multi-sport flags, the categories and custom levels it holds, and up
 * to three rink slots.
 */
using ServiceContracts.Events.Categories;
using ServiceContracts.Setup;
using System.Collections.Generic;

namespace ServiceContracts.Events
{
    public class CompetitionDto
    {
        public AdditionalLanguage AdditionalLanguage { get; set; }
        public IList<CategoryDto> Categories { get; set; }
        public CompetitionType CompetitionType { get; set; }
        public IList<CustomLevelDto> CustomLevels { get; set; }
        public string CustomSetupName { get; set; }
        /// <summary>
        /// Id names the competition itself, while SettingsId is a separate int;
        /// GetCompetitionListRequest asks for lists by a settings id of the same type.
        /// </summary>
        public int Id { get; set; }
        public bool IsInternationalCompetition { get; set; }
        public bool IsMultiSportCompetition { get; set; }
        public bool IsOpenDraw { get; set; }
        public bool IsTeamCompetition { get; set; }
        public string Name { get; set; }
        public Season Season { get; set; }
        public int SettingsId { get; set; }
        public string ShortName { get; set; }
        /// <summary>
        /// Each nullable rink id pairs with the rink name of the same suffix; null leaves that slot
        /// without a rink id.
        /// </summary>
        public int? RinkId { get; set; }
        public int? RinkId2 { get; set; }
        public int? RinkId3 { get; set; }
        public string RinkName { get; set; }
        public string RinkName2 { get; set; }
        public string RinkName3 { get; set; }
    }
}
