/*
 * Shows a warmup group's number and members taken from navigation parameters. On each arrival it
 * loads WarmupGroupControlView into ControlRegion so the start and end controls appear with the
 * group.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.WarmupGroup
{
    using MelbeVex.Ui.Infrastructure.Permissions;
    using MelbeVex.Ui.Infrastructure.Events;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using Prism.Logging;
    using DevExpress.Mvvm;
    using Prism.Regions;

    using ServiceContracts.Publisher;

    public class WarmupGroupViewModel : ViewModelBase, INavigationAware
    {
        private const string GROUP_NUMBER = "groupNumber";
        private const string MEMBERS = "members";
        private int _groupNumber;

        public int GroupNumber
        {
            get => _groupNumber;
            set
            {
                _groupNumber = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<CompetitorItem> Competitors { get; } = new ObservableCollection<CompetitorItem>();

        public IPermissionProvider PermissionProvider { get; set; }
        public IRegionManager RegionManager { get; set; }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {}

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var competitors = navigationContext.Parameters[MEMBERS] as System.Collections.Generic.IEnumerable<CompetitorItem>;

            // Unboxing cast: the groupNumber parameter must be an int, or navigation fails here.
            GroupNumber = (int)navigationContext.Parameters[GROUP_NUMBER];

            // A missing or differently typed members parameter leaves the earlier list in place.
            if (competitors != null)
            {
                Competitors.Clear();
                foreach (var member in competitors)
                {
                    Competitors.Add(member);
                }
            }
            // Runs after the group data is set. RegionManager has to be assigned by then, since
            // nothing in this class sets it.
            RegionManager.RequestNavigate("ControlRegion", "WarmupGroupControlView");

        }
    }
}
