using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Shell.Views;

/// <summary>
/// Shows the modules' navigation items (the top menus and their items) in the shell's Navigation
/// region; each item's CommandNavigate opens its screen.
/// </summary>
public partial class NavigationView
{
    public NavigationView(INavigationProvider navigationProvider)
    {
        InitializeComponent();
        DataContext = navigationProvider;
    }
}
