/*
 * Adds a PDF entry to the Outputs top-level menu that, when chosen, shows the OutputsView in the
 * main area region.
 */
namespace MelbeVex.Ui.Print.ViewModels.Navigation
{
    using MelbeVex.Ui.Infrastructure;
    using MelbeVex.Ui.Infrastructure.Navigation;
    using MelbeVex.Ui.Infrastructure.ViewModels;
    using MelbeVex.Ui.Print.Properties;

    using Prism.Events;

    public class OutputsNavigationViewModel : NavigationViewModel
    {
        public OutputsNavigationViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            Name = Resources.Pdf;
            TopLevel = TopLevelMenu.Outputs;
            Order = 0;
        }

        protected override void OnNavigate(object parameter)
        {
            // The navigation parameter is ignored, so every selection opens the same view.
            RegionManager.RequestNavigate(
                "MainAreaRegion",
                "OutputsView");
        }
    }
}
