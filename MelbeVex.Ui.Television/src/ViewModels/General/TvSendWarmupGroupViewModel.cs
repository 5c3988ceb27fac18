/*
 * Works out the warmup group of the skater currently on the ice and sends that group to the
 * television hub. The selected segment comes from the tree selection event, while the start list
 * and current skater come from live hub pushes. The command is enabled only while the computed
 * group number is positive.
 */
using Prism.Commands;
using Prism.Mvvm;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Events;

namespace MelbeVex.Ui.Television.ViewModels.General
{
    public class TvSendWarmupGroupViewModel : BindableBase
    {
        private readonly IHubProxy _televisionControlHub;
        private SegmentDto _selectedSegmentDto;
        private IList<StartListItem> _startlistItems;

        public TvSendWarmupGroupViewModel(
            IEventAggregator eventAggregator,
            IServiceFactory serviceFactory,
            ILiveHandler liveHandler
           )
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            // CanExecute is based only on the group number and ignores the segment, so
            // OnPresentWarmupGroup checks the segment again itself.
            CommandSend = new DelegateCommand(OnPresentWarmupGroup, () => WarmupGroupNumber > 0);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(CompetitionTreeSelectionChangedHandler);

            // Current skater lookups only succeed after a start list has been received through
            // this subscription.
            liveHandler.On<StartListChanges>("PublishStartListChanges", 
                StartListChanged);
            liveHandler.On<CurrentSkaterChanges>("PublishCurrentSkaterChanges", 
                CurrentSkaterChanged);
        }

        public DelegateCommand CommandSend { get; }

        private int _warmupGroupNumber;

        public int WarmupGroupNumber
        { 
            get { return _warmupGroupNumber; }
            set { 
                _warmupGroupNumber = value; 
                RaisePropertyChanged(nameof(WarmupGroupNumber));
            }
        }

        /// <summary>
        /// Example: SelectedOrderId 5 matches the start list item with OrderId 5, and that item is
        /// a WarmupGroupItem with group 2, so WarmupGroupNumber becomes 2 and the command becomes
        /// enabled.
        /// </summary>
        public void CurrentSkaterChanged(CurrentSkaterChanges changes)
        {
            // The result is 0 in three cases: no start list has arrived yet, no item has the order
            // id, or the matching item is not a WarmupGroupItem.
            var skater = _startlistItems?.FirstOrDefault(result => result.OrderId == changes.SelectedOrderId) as WarmupGroupItem;
            WarmupGroupNumber = skater?.WarmupGroupNumber ?? 0;
            // Live handler callbacks are marshalled to the UI dispatcher here, so that controls
            // bound to the command can re-query CanExecute on the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                CommandSend.RaiseCanExecuteChanged();
            });
        }

        public void StartListChanged(StartListChanges startListChanges)
        {
            // Replaces the whole cached list. WarmupGroupNumber is not recomputed until the next
            // current skater change.
            _startlistItems = startListChanges.StartList;
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegmentDto = args.SelectedSegment;
        }

        /// <summary>
        /// If no segment has been selected yet, nothing is sent.
        /// </summary>
        private async void OnPresentWarmupGroup()
        {
            if (_selectedSegmentDto == null)
            {
                return;
            }

            var request = new PresentWarmupGroupRequest
            {
                SegmentId = _selectedSegmentDto.Id,
                WarmupGroupNumber = WarmupGroupNumber
            };

            await _televisionControlHub.Invoke("PresentAllAthletesOfWarmupGroup", request);
        }
    }
}
