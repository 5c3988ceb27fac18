/*
 * Adds an entry titled by Resources.Nations to the basic data menu at position 4; selecting it
 * opens NationsView in the main area region and ignores the navigation parameter.
 */
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Properties;
using Prism.Events;

namespace MelbeVex.Ui.Settings.ViewModels.Navigation
{
    public class NationsNavigationViewModel : NavigationViewModel
    {
        public NationsNavigationViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Name = Resources.Nations;
            TopLevel = TopLevelMenu.BasicData;
            Order = 4;
        }

        /// <inheritdoc />
        protected override void OnNavigate(object parameter)
        {
            RegionManager.RequestNavigate("MainAreaRegion", "NationsView");
        }
    }
}
