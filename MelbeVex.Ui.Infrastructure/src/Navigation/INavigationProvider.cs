/*
 * Contract holding settable collections of menu and navigation items, a read-only collection view
 * over the navigation items, and a method for adding a menu item.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Infrastructure.Navigation
{
    public interface INavigationProvider
    {
        ObservableCollection<NavigationViewModel> MenuItems { get; set; }

        ObservableCollection<NavigationViewModel> NavigationItems { get; set; }

        ListCollectionView NavigationItemsView { get; }

        void AddMenuItem(NavigationViewModel item);
    }
}
