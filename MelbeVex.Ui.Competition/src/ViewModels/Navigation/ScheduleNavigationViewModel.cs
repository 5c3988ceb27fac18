/*
 * Adds the competition entry to the event data menu and remembers the last competition tree
 * selection, passing it on as parameters when navigating the main area to the competition view.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;

namespace MelbeVex.Ui.Competition.ViewModels.Navigation
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class ScheduleNavigationViewModel : NavigationViewModel
    {
        private ServiceContracts.Events.Categories.CategoryDto _selectedCategory;
        private ServiceContracts.Events.CompetitionDto _selectedCompetition;
        private ServiceContracts.Events.Segments.SegmentDto _selectedSegment;
        private TreeViewSelectionTypes _selectedType;

        public ScheduleNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
            Name = Properties.Competition;
            TopLevel = TopLevelMenu.EventData;
            Order = 0;

            // Subscribed from construction, so the selection is tracked even while another view is
            // shown.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeSelectionChanged);
        }

        /// <summary>
        /// Any selection value is null, and the type its default, until the first tree event
        /// arrives.
        /// </summary>
        protected override void OnNavigate(object parameter)
        {
            var navigationParameters = new NavigationParameters
            {
                {NavigationParameterNames.SubModuleNavigationName, NavigateToParameter.CompetitionView},
                {NavigationParameterNames.SelectedCompetitionName, _selectedCompetition},
                {NavigationParameterNames.SelectedCategoryName, _selectedCategory},
                {NavigationParameterNames.SelectedSegmentName, _selectedSegment},
                {NavigationParameterNames.SelectedTypeName, _selectedType}
            };

            RegionManager.RequestNavigate("MainAreaRegion", "CompetitionMainView", navigationParameters);
        }

        /// <summary>
        /// All four fields are overwritten together, so a selection without a category clears the
        /// earlier one.
        /// </summary>
        private void OnTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetition = args.SelectedCompetition;
            _selectedCategory = args.SelectedCategory;
            _selectedSegment = args.SelectedSegment;
            _selectedType = args.SelectedType;
        }
    }
}
