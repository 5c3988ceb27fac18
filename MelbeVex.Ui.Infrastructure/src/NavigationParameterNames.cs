/*
 * Holds string keys for navigation parameters, so the code that sets a parameter and the code that
 * reads it agree on the same text.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public static class NavigationParameterNames
    {
        /// <summary>
        /// Field names ending in Name drop that suffix in their value, so CategoryName is
        /// "Category" and SelectedSegmentName is "SelectedSegment"; CreateNewTeamCompetition and
        /// CategoryIsCreated keep their names exactly.
        /// </summary>
        public static string CategoryName = "Category";
        public static string CreateNewTeamCompetition = "CreateNewTeamCompetition";


        public static string CategoryIsCreated = "CategoryIsCreated";

        public static string CompetitionTreeSelectionSpecifierName = "CompetitionTreeSelectionSpecifier";

        public static string TeamCompetitionTreeSelectionSpecifierName = "TeamCompetitionTreeSelectionSpecifier";


        public static string CompetitionName = "Competition";

        public static string SegmentName = "Segment";

        public static string SelectedCategoryName = "SelectedCategory";
        public static string SelectedCompetitionName = "SelectedCompetition";
        public static string SelectedSegmentName = "SelectedSegment";
        public static string SelectedTypeName = "SelectedType";
        public static string SubModuleNavigationName = "SubModuleNavigation";
    }
}
