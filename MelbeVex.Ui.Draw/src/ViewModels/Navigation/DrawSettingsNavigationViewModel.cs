using MelbeVex.Ui.Draw.Properties;
using MelbeVex.Ui.Infrastructure.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;

namespace MelbeVex.Ui.Draw.ViewModels.Navigation;

/// <summary>
/// Draw settings Navigation ViewModel
/// </summary>
public class DrawSettingsNavigationViewModel : NavigationViewModel
{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DrawSettingsNavigationViewModel"/> class.
    /// </summary>
    /// <param name="eventAggregator">The event aggregator.</param>
    public DrawSettingsNavigationViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
    {
        // Adds a Draw settings entry under the Settings top menu; Order 1 sets its place among the
        // other Settings entries.
        Name = Resources.DrawSettings;
        TopLevel = TopLevelMenu.Settings;
        Order = 1;
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// Called when [navigate].
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    protected override void OnNavigate(object parameter)
    {
        // Opens the draw configuration page in the main area region; the navigation parameter is
        // not used.
        RegionManager.RequestNavigate("MainAreaRegion", "DrawConfigurationView");
    }

    #endregion
}
