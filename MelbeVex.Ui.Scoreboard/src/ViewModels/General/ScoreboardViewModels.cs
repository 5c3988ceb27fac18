/*
 * View models behind the general scoreboard buttons. Each one gets the scoreboard control hub from
 * the service factory, builds a request, and invokes a named hub method ("Clear",
 * "PresentIndividualAthlete", "PresentAllAthletesOfWarmupGroup"). Segment context comes from
 * TreeViewSelectionChangedEvent, which each view model stores in its own field. The two
 * automatic-screen classes fix their screen and block sending until a segment is selected. The
 * warm-up group view model also listens to live start-list and current-skater pushes, and works
 * out from them the group number that enables its command.
 */
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Scoreboard.ViewModels.Buttons;
using DevExpress.Mvvm;
using Prism.Events;
using ScoreBoard = ServiceContracts.ScoreBoard;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace MelbeVex.Ui.Scoreboard.ViewModels.General
{
    /// <summary>
    /// Clears only the clock. ClearScoreboardViewModel uses the same hub method with ClearType.All
    /// to clear everything.
    /// </summary>
    public class ClearScoreboardTimeViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;
        
        public ICommand CommandClear { get; }

        public ClearScoreboardTimeViewModel(IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            CommandClear = new DelegateCommand(OnClearScoreboard);
        }
        
        /// <summary>
        /// This is async void because it is the command's handler. The command returns before the
        /// hub call completes.
        /// </summary>
        private async void OnClearScoreboard()
        {
            var request = new ScoreBoard.ClearRequest
            {
                Clear = ScoreBoard.ClearType.ClockOnly
            };
            await _scoreBoardControlHub.Invoke("Clear", request);
        }
    }

    /// <summary>
    /// Sends one competitor to the scoreboard, paired with the segment last selected in the
    /// competition tree.
    /// </summary>
    public class SendCompetitorViewModel: Prism.Mvvm.BindableBase
    {
        private readonly IHubProxy _scoreboardControlHub;
        /// <summary>
        /// This is 0 until the first tree selection arrives, and it goes back to 0 when a selection
        /// has no segment. A 0 is sent as is.
        /// </summary>
        protected int SegmentId;

        public ICommand CommandSend { get; }

        public SendCompetitorViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _scoreboardControlHub = serviceFactory.GetScoreBoardControlHub();
            // The command parameter is the CompetitorItem whose id and start number go into the
            // request.
            CommandSend = new Prism.Commands.DelegateCommand<CompetitorItem>(OnSendCompetitor);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(args =>
            {
                SegmentId = args.SelectedSegment?.Id ?? 0;
            });
        }

        private async void OnSendCompetitor(CompetitorItem competitorItem)
        {
            var request = new PresentIndividualAthleteRequest()
            {
                SegmentId = SegmentId,
                CompetitorIdentifier = competitorItem.CompetitorId,
                StartNumber = competitorItem.StartNumber,
            };

            await _scoreboardControlHub.Invoke("PresentIndividualAthlete", request);
        }
    }

    public class SendSegmentTitleViewModel : ScoreBoardAutomaticScreen
    {

        protected override ScoreBoard.Screen Screen => ScoreBoard.Screen.CompetitionTitle;

        public SendSegmentTitleViewModel(IEventAggregator eventAggregator,
            IServiceFactory factory) : base(eventAggregator, factory)
        {
        }
        /// <summary>
        /// A null Segment makes the lifted comparison false. Sending therefore needs a selected
        /// segment with Id above 0.
        /// </summary>
        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }

    public class ClearScoreboardViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        public ICommand CommandClear { get; }

        public ClearScoreboardViewModel(IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            CommandClear = new DelegateCommand(OnClearScoreboard);
        }

        private async void OnClearScoreboard()
        {
            var request = new ScoreBoard.ClearRequest
            {
                Clear = ScoreBoard.ClearType.All
            };

            await _scoreBoardControlHub.Invoke("Clear", request);
        }
    }
    public class SendStartListViewModel : ScoreBoardAutomaticScreen
    {
        protected override ScoreBoard.Screen Screen => ScoreBoard.Screen.StartList;

        public SendStartListViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
            : base(eventAggregator, serviceFactory)
        {
        }

        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }

    /// <summary>
    /// Presents all athletes of the current skater's warm-up group. The group number is derived
    /// from live pushes rather than typed in.
    /// </summary>
    public class SendWarmupGroupViewModel: Prism.Mvvm.BindableBase
    {
        private readonly IHubProxy _scoreBoardControlHub;

        private ServiceContracts.Events.Segments.SegmentDto _selectedSegmentDto;
        /// <summary>
        /// Holds the latest start list pushed by the live handler. It stays null until the first
        /// push.
        /// </summary>
        private IList<StartListItem> _startlistItems;
        /// <summary>
        /// A value of 0 means no group is known, and it keeps the present command disabled.
        /// </summary>
        private int _warmupGroupNumber;

        public Prism.Commands.DelegateCommand CommandPresentWarmupGroup { get; }

        public int WarmupGroupNumber
        {
            get => _warmupGroupNumber;
            set
            {
                _warmupGroupNumber = value;
                RaisePropertyChanged();
            }
        }

        public SendWarmupGroupViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory, ILiveHandler liveHandler)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();

            // CanExecute is re-queried only when CurrentSkaterChanged raises it. Setting
            // WarmupGroupNumber directly does not refresh the button.
            CommandPresentWarmupGroup = new Prism.Commands.DelegateCommand(OnPresentWarmupGroup, ()=> WarmupGroupNumber > 0);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
            liveHandler.On<StartListChanges>("PublishStartListChanges", StartListChanged);
            liveHandler.On<CurrentSkaterChanges>("PublishCurrentSkaterChanges", CurrentSkaterChanged);
        }

        /// <summary>
        /// For example, if the start list holds a WarmupGroupItem with OrderId 7 and
        /// WarmupGroupNumber 3, a change with SelectedOrderId 7 sets the number to 3 and enables
        /// the command.
        /// </summary>
        public void CurrentSkaterChanged(CurrentSkaterChanges changes)
        {
            // Only WarmupGroupItem entries carry a group number; a missing order id or another
            // item type gives 0, as does a skater change that arrives before any start list.
            var startListItem = _startlistItems?.FirstOrDefault(result => result.OrderId == changes.SelectedOrderId) as WarmupGroupItem;
            WarmupGroupNumber = startListItem?.WarmupGroupNumber ?? 0;
            // Invoke runs the raise on the application's UI thread, where bound controls re-query
            // CanExecute.
            System.Windows.Application.Current.Dispatcher.Invoke(() => { CommandPresentWarmupGroup.RaiseCanExecuteChanged(); });
        }
        public void StartListChanged(StartListChanges startListChanges)
        {
            // The list is replaced wholesale, and WarmupGroupNumber is not recomputed. The number
            // changes only with the next current-skater push.
            _startlistItems = startListChanges.StartList;
        }
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegmentDto = args.SelectedSegment;
        }

        private async void OnPresentWarmupGroup()
        {
            // Nothing is sent until a segment has been selected in the tree, even when a group
            // number is known.
            if (_selectedSegmentDto == null) return;
            var request = new ScoreBoard.PresentWarmupGroupRequest
            {
                SegmentId = _selectedSegmentDto.Id,
                WarmupGroupNumber = WarmupGroupNumber,
            };
            await _scoreBoardControlHub.Invoke("PresentAllAthletesOfWarmupGroup", request);
        }
    }
}
