/*
 * Holds navigation entries in two collections: a top menu of per-level items with ordered sub
 * items, and a flat list shown through a grouped, sorted view. AddMenuItem finds or creates the
 * top-level item for the entry's level, places the entry among its sub items by Order, and appends
 * it to the flat list.
 */
namespace MelbeVex.Ui.Infrastructure.Navigation
{
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows.Data;
  using BasicComponents;
  using ViewModels;

  public class NavigationProvider : INavigationProvider
  {
    private ListCollectionView _navigationItemsView;

    public NavigationProvider()
    {
      MenuItems = new ObservableCollection<NavigationViewModel>();
      NavigationItems = new ObservableCollection<NavigationViewModel>();
    }

    public ITopMenuNavigationViewModelFactory MenuItemFactory { get; set; }

    public ObservableCollection<NavigationViewModel> MenuItems { get; set; }

    public ListCollectionView NavigationItemsView
    {
      get
      {
        // Built once on first access, grouped by TopLevel and sorted by TopLevel, then Order.
        if (_navigationItemsView == null)
        {
          _navigationItemsView = new ListCollectionView(NavigationItems);
          _navigationItemsView.GroupDescriptions.Add(new PropertyGroupDescription("TopLevel"));
          _navigationItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("TopLevel", System.ComponentModel.ListSortDirection.Ascending));
          _navigationItemsView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Order", System.ComponentModel.ListSortDirection.Ascending));
        }

        return _navigationItemsView;
      }
    }

    public ObservableCollection<NavigationViewModel> NavigationItems { get; set; }

    public void AddMenuItem(NavigationViewModel item)
    {
      var topMenuItem = GetTopMenuItem(item.TopLevel);

      // The sub items are copied, extended and re-added sorted by Order; OrderBy is stable, so
      // entries with equal Order keep their insertion order.
      var nis = topMenuItem.SubItems.ToList();
      nis.Add(item);

      topMenuItem.SubItems.Clear();
      topMenuItem.SubItems.AddRange(nis.OrderBy(i => i.Order));

      // Add viewmodel to navigation list 
      NavigationItems.Add(item);
    }

    private NavigationViewModel GetTopMenuItem(TopLevelMenu level)
    {
      var topMenuItem = MenuItems.FirstOrDefault(i => i.TopLevel.Equals(level));

      if (topMenuItem != null)
        return topMenuItem;

      // Create top level menu item from factory (decoupled)
      topMenuItem = MenuItemFactory.Create();

      topMenuItem.TopLevel = level;
      topMenuItem.Name = level.Description();
      topMenuItem.Order = (int)level;

      // The level's numeric value is its list position. With levels 0 and 2 present, level 1 is
      // inserted at index 1; a value at or beyond the count is appended.
      if (MenuItems.Count <= (int)(topMenuItem.TopLevel))
        MenuItems.Add(topMenuItem);
      else MenuItems.Insert((int)(topMenuItem.TopLevel), topMenuItem);
      return topMenuItem;
    }
  }

}
