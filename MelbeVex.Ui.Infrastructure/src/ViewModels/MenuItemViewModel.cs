/*
 * Holds a menu entry's name, its top-level menu, its command and its child navigation items.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Castle.Core;
using MelbeVex.Ui.Infrastructure.Navigation;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class MenuItemViewModel
    {
        public MenuItemViewModel()
        {
            SubItems = new ObservableCollection<NavigationViewModel>();
        }

        public TopLevelMenu TopLevel { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Castle's DoNotWire keeps the container from injecting a value into this property.
        /// </summary>
        [DoNotWire]
        public ICommand Command { get; set; }

        public ObservableCollection<NavigationViewModel> SubItems { get; }
    }
}
