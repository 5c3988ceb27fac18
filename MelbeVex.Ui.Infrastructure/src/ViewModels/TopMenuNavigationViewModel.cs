/*
 * Navigation view model marked as top level that ignores navigation requests, because its
 * OnNavigate override does nothing.
 */
using Prism.Events;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class TopMenuNavigationViewModel : NavigationViewModel
    {
        public TopMenuNavigationViewModel(
            IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            IsTopLevel = true;
        }

        protected override void OnNavigate(object parameter)
        {
        }
    }
}
