/*
 * Drives the run-segment control panel. It tracks the start list, current competitor, segment
 * status and the selected category and segment, fed by four live hub messages and the tree-view
 * selection event. Status commands pass through optional confirmation dialogs and then go to the
 * run-segment hub through SendAction; some of them also move the ranking region to the ranking or
 * warm-up group view. CurrentCompetitor is looked up by order id in the last start list, so skater
 * changes only match once a start list has arrived. Print settings are reloaded with each start
 * list and decide whether ending a performance prints directly. Finishing the segment also offers
 * navigation to the post-segment view and broadcasts a judge-expert message.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.RunSegment.Properties;
using MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;
using ServiceContracts.Publisher;
using ServiceContracts.RunPerformance;
using ServiceContracts.SignalR;
using System.Collections.Generic;
using MelbeVex.Ui.Infrastructure.Interfaces;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Keys of the navigation parameters read by the warm-up group view. POST_SEGMENT_NAME is
        /// the target view id published with NavigationRequested.
        /// </summary>
        private const string GROUP_NUMBER = "groupNumber";
        private const string MEMBERS = "members";
        private const string POST_SEGMENT_NAME = "postsegment";

        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _printHub;
        private readonly IHubProxy _runSegmentHub;

        /// <summary>
        /// Looked up once in the constructor and reused by OnPrint.
        /// </summary>
        private readonly PrintActionEvent _printActionEvent;

        private string _age;
        private CategoryDto _categoryDto;
        private string _coach;
        private StartListItem _currentCompetitor;
        private RunSegmentStatus _currentStatus;
        private bool _isSegmentFinished;
        private ListToolSettingsResponse _listToolSettings;
        private string _music;
        private string _score;
        private string _resetScoresConfirmationMessage;
        private decimal _seasonBestSegment;
        private decimal _seasonBestTotal;
        private SegmentDto _segmentDto;
        private bool _showSeasonBestTotal;
        private bool _showWarmupGroup;
        private string _skaterName;
        /// <summary>
        /// Starts empty, so order-id lookups before the first start list message give null. Each
        /// message replaces the whole list.
        /// </summary>
        private IList<StartListItem> _startListItems;
        private bool _useJudgingDuringWarmup;

        public string Age
        {
            get => _age;
            set
            {
                _age = value;
                RaisePropertyChanged();
            }
        }

        public string Coach
        {
            get => _coach;
            set
            {
                _coach = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CommandChangeStatus { get; }

        public ICommand CommandFinishSegment { get; }

        public ICommand CommandShowWarmupGroup { get; }

        public StartListItem CurrentCompetitor
        {
            get => _currentCompetitor;
            set
            {
                _currentCompetitor = value;
                RaisePropertyChanged();
            }
        }

        public RunSegmentStatus CurrentStatus
        {
            get => _currentStatus;
            set
            {
                _currentStatus = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each dialog property resolves its service by key on every access, so the key must match
        /// a dialog service registered for the view.
        /// </summary>
        protected virtual IDialogService DialogServiceGoToPostSegment
        {
            get { return GetService<IDialogService>("NavigateToPostSegment"); }
        }

        protected virtual IDialogService DialogServiceResetScoresWarning
        {
            get { return GetService<IDialogService>("ResetScoresWarning"); }
        }

        protected virtual IDialogService DialogServiceShowScoresWarning
        {
            get { return GetService<IDialogService>("ShowScoresWarning"); }
        }

        public bool IsSegmentFinished
        {
            get => _isSegmentFinished;
            set
            {
                _isSegmentFinished = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Must be set before an End action is sent, since OnChangeStatus calls CanShowScores on
        /// it.
        /// </summary>
        public IJudgeScored JudgeScored { get; set; }

        public string Music
        {
            get => _music;
            set
            {
                _music = value;
                RaisePropertyChanged();
            }
        }

        public IPermissionProvider PermissionProvider { get; set; }

        /// <summary>
        /// Used for navigation on End, ResetPerformance and warm-up display, so it must be set
        /// before those actions run.
        /// </summary>
        public IRegionManager RegionManager { get; set; }

        public string ResetScoresConfirmationMessage
        {
            get => _resetScoresConfirmationMessage;
            set
            {
                _resetScoresConfirmationMessage = value;
                RaisePropertyChanged();
            }
        }

        public string Score
        {
            get => _score;
            set
            {
                _score = value;
                RaisePropertyChanged();
            }
        }

        public decimal SeasonBestSegment
        {
            get => _seasonBestSegment;
            set
            {
                _seasonBestSegment = value;
                RaisePropertyChanged();
            }
        }

        public decimal SeasonBestTotal
        {
            get => _seasonBestTotal;
            set
            {
                _seasonBestTotal = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowSeasonBestTotal
        {
            get => _showSeasonBestTotal;
            set
            {
                _showSeasonBestTotal = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowWarmupGroup
        {
            get => _showWarmupGroup;
            set
            {
                _showWarmupGroup = value;
                RaisePropertyChanged();
            }
        }

        public string SkaterName
        {
            get => _skaterName;
            set
            {
                _skaterName = value;
                RaisePropertyChanged();
            }
        }

        public bool UseJudgingDuringWarmup
        {
            get => _useJudgingDuringWarmup;
            set
            {
                _useJudgingDuringWarmup = value;
                RaisePropertyChanged();
            }
        }

        public RunSegmentControlViewModel()
        {
        }

        public RunSegmentControlViewModel(IServiceFactory factory, IEventAggregator eventAggregator, ILiveHandler liveHandler)
        {
            _eventAggregator = eventAggregator;

            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();

            _runSegmentHub = factory.GetRunSegmentHub();
            _printHub = factory.GetPrintHub();

            _startListItems = new List<StartListItem>();

            // CanStatusChange ignores the action argument: every status action is enabled exactly
            // when a current competitor exists.
            CommandChangeStatus = new AutoCanExecuteCommand<RunSegmentActions?>(OnChangeStatus, CanStatusChange);
            CommandFinishSegment = new AutoCanExecuteCommand(OnFinishSegment);
            CommandShowWarmupGroup = new AutoCanExecuteCommand(OnShowWarmupGroup);

            // Each live message name is bound to the handler that updates the matching part of the
            // panel state.
            liveHandler.On<CurrentSkaterChanges>("PublishCurrentSkaterChanges", CurrentSkaterChanged);
            liveHandler.On<StartListChanges>("PublishStartListChanges", StartListChanged);
            liveHandler.On<SegmentStatus>("SegmentStatus", SegmentStatusChanged);
            liveHandler.On<ScheduleStatusResponse>("ScheduleStatus", OnScheduleStatusChanged);

            // Tree selection supplies the category and segment used when finishing and printing.
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
        }

        public void CurrentSkaterChanged(CurrentSkaterChanges currentSkaterChanges)
        {
            // If the order id is not in the last start list, or no list has arrived yet,
            // CurrentCompetitor becomes null and the display shows "N/A".
            CurrentCompetitor = _startListItems.FirstOrDefault(result => result.OrderId == currentSkaterChanges.SelectedOrderId);
            UpdateDisplay(CurrentCompetitor);

            // Season bests, music, coach and age come straight from the message, so they update
            // even when no start list entry matched.
            UpdateSeasonBestAnsMusic(currentSkaterChanges);
        }

        public void StartListChanged(StartListChanges startListChanges)
        {
            UseJudgingDuringWarmup = startListChanges.JudgingDuringWarmupGroup;

            // Kept as received; later lookups and the warm-up query read this list.
            _startListItems = startListChanges.StartList;

            // LoadSettings is async void and returns before the reply; _listToolSettings is
            // replaced only when the reply arrives.
            LoadSettings();
        }

        private bool CanStatusChange(RunSegmentActions? runSegmentStatus)
        {
            return CurrentCompetitor != null;
        }

        private async void LoadSettings()
        {
            _listToolSettings = await _printHub.Invoke<ListToolSettingsResponse>("GetListToolSettings", new Request());
        }

        private void OnChangeStatus(RunSegmentActions? segmentStatus)
        {
            // A null command parameter does nothing and sends no action.
            if (segmentStatus == null)
            {
                return;
            }

            // Ending a performance while CanShowScores is false asks for confirmation. A closed
            // dialog (null result) or Cancel stops the action before anything is sent.
            if (segmentStatus == RunSegmentActions.End && !JudgeScored.CanShowScores())

            {
                var okCommand = new UICommand { Id = "CommandOK", Caption = "OK", IsDefault = false, IsCancel = false };
                var cancelCommand = new UICommand { Id = "CommandCancel", Caption = "Cancel", IsDefault = true, IsCancel = true };
                var messageBoxViewModelCommands = new List<UICommand> { okCommand, cancelCommand };
                var result = DialogServiceShowScoresWarning.ShowDialog(messageBoxViewModelCommands, "Warning", null);
                if (result == null || result.Id.ToString().Equals(cancelCommand.Id))
                {
                    return;
                }
            }

            // Resetting always asks. It passes this view model to the dialog, unlike the scores
            // warning, and the same null-or-Cancel rule aborts.
            if (segmentStatus == RunSegmentActions.ResetPerformance)
            {
                var okCommand = new UICommand { Id = "CommandOK", Caption = "Yes", IsDefault = false, IsCancel = false };
                var cancelCommand = new UICommand { Id = "CommandCancel", Caption = "No", IsDefault = true, IsCancel = true };
                var messageBoxViewModelCommands = new List<UICommand> { okCommand, cancelCommand };
                var result = DialogServiceResetScoresWarning.ShowDialog(messageBoxViewModelCommands, "Warning", this);
                if (result == null || result.Id.ToString().Equals(cancelCommand.Id))
                {
                    return;
                }
            }

            // Example: Warmup for a competitor whose start list entry has JudgingDuringWarmup
            // true, while the last start list enabled judging during warm-up, gives true. Any
            // other action or combination clears the flag. It is computed before sending, so the
            // group view opens after the action is dispatched.
            ShowWarmupGroup = CurrentCompetitor != null && segmentStatus == RunSegmentActions.Warmup && _startListItems.FirstOrDefault(item => item.OrderId.Equals(CurrentCompetitor.OrderId))?.JudgingDuringWarmup == true && _useJudgingDuringWarmup;

            // End and ResetPerformance return the ranking region to the ranking view.
            if (segmentStatus == RunSegmentActions.End || segmentStatus == RunSegmentActions.ResetPerformance)
            {
                RegionManager.RequestNavigate("RankingContainerRegion", "RankingContainerView");
            }

            // The null case returned earlier, so the cast always has a value. SendAction is not
            // awaited, so the warm-up navigation below can run before the hub replies.
            SendAction((RunSegmentActions)segmentStatus);

            if (ShowWarmupGroup)
            {
                OnShowWarmupGroup();
            }
        }

        /// <summary>
        /// Sends FinishSegment through the same path as the status commands, including its dialogs
        /// and warm-up rules, before asking about the post-segment view.
        /// </summary>
        private async void OnFinishSegment()
        {
            OnChangeStatus(RunSegmentActions.FinishSegment);

            var okCommand = new UICommand { Id = "CommandOK", Caption = "OK", IsDefault = false, IsCancel = false };
            var cancelCommand = new UICommand { Id = "CommandCancel", Caption = "Cancel", IsDefault = true, IsCancel = true };
            var messageBoxViewModelCommands = new List<UICommand> { okCommand, cancelCommand };

            var result = DialogServiceGoToPostSegment.ShowDialog(messageBoxViewModelCommands, "Information", null);

            // A closed dialog (null result) is handled like OK, so only an explicit Cancel skips
            // the navigation and the judge-expert message.
            if (result == null || result.Id.ToString().Equals(okCommand.Id))
            {
                _eventAggregator.GetEvent<NavigationRequested>().Publish(new NavigationInformation
                {
                    TargetViewId = POST_SEGMENT_NAME,
                });

                // The broadcast needs both category and segment from the last tree selection.
                // Without them, only the navigation happens.
                if (_categoryDto != null && _segmentDto != null)
                {
                    var globalMessageRequest = new JudgeExpertGlobalMessageRequest
                    {
                        Type = JudgeExpertMessageType.NewPostSegmentCalculation,
                        CategoryType = _categoryDto.Type,
                        SegmentType = _segmentDto.SegmentType,
                    };

                    await _runSegmentHub.Invoke<Response>("SendJudgeExpertGlobalMessage", globalMessageRequest);
                }
            }

            // Published whatever the dialog choice was, carrying the segment from the last tree
            // selection, which may be null.
            var message = new SelectedCompetitionTreeItemChangedArgs
            {
                SelectedSegment = _segmentDto,
                SelectedType = TreeViewSelectionTypes.Segment,
            };
            _eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>().Publish(message);
        }

        /// <summary>
        /// Reached only from SendAction after a successful End. The print request carries a segment
        /// with just the selected segment's id.
        /// </summary>
        private void OnPrint(PrintTable? printTable)
        {
            if (printTable == null)
            {
                return;
            }

            _printActionEvent.Publish(new PrintActionEventArgs
            {
                SelectedSegment = new SegmentDto
                {
                    Id = _segmentDto.Id,
                },
                PrintTable = (PrintTable)printTable,
                ActionType = PrintActionType.Direct,
            });
        }

        private void OnScheduleStatusChanged(ScheduleStatusResponse response)
        {
            IsSegmentFinished = response.Status == ScheduleStatusDto.Finished;
        }

        private void OnShowWarmupGroup()
        {
            var skater = CurrentCompetitor as CompetitorItem;

            // Finds the warm-up group entry whose number equals the current competitor's. A null
            // or non-competitor current item makes skater null.
            var warmupGroup = _startListItems.FirstOrDefault(i => i is WarmupGroupItem && (i as WarmupGroupItem).WarmupGroupNumber.Equals(skater?.WarmupGroupNumber)) as WarmupGroupItem;

            // Selects competitors whose group number equals the matched group's, so the members
            // passed are those of that group. With no matched group, the number is null and the
            // list is empty.
            var competitorItems = _startListItems.Where(s => s is CompetitorItem && (s as CompetitorItem)?.WarmupGroupNumber.Equals(warmupGroup?.WarmupGroupNumber) == true).Select(s => (CompetitorItem)s);

            // competitorItems is a deferred LINQ query. It is evaluated against the list held at
            // this call only when the view enumerates it.
            RegionManager.RequestNavigate("RankingContainerRegion", "WarmupGroupCompactView", new NavigationParameters
            {
                { MEMBERS, competitorItems },
                { GROUP_NUMBER, warmupGroup?.WarmupGroupNumber },
            });
        }

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            var selectedSegment = args.SelectedSegment;
            // Updated before the null check, so clearing the selection resets the flag while the
            // previous category and segment are kept.
            IsSegmentFinished = selectedSegment?.SegmentStatus == ScheduleStatusDto.Finished;

            if (args.SelectedSegment == null)
            {
                return;
            }

            _categoryDto = args.SelectedCategory;
            _segmentDto = args.SelectedSegment;

            // The season best total is shown only for segments after the first.
            ShowSeasonBestTotal = !_segmentDto.IsFirstSegment;
        }

        private void SegmentStatusChanged(SegmentStatus response)
        {
            CurrentStatus = response.Status;
        }

        private async void SendAction(RunSegmentActions action)
        {
            var request = new ChangeSegmentStateRequest
            {
                Action = action,
                SelectionType = StartListSelectionTypes.CurrentSkater,
            };
            try
            {
                // A failed hub call returns here, so the print check below runs only after a
                // successful state change.
                await _runSegmentHub.Invoke<Response>("ChangeSegmentState", request);
            }
            catch (Exception)
            {
                // The hub could not be reached; the segment keeps its last broadcast state.
                return;
            }

            // Example: a successful End with PrintAfterEverySkater enabled prints the current
            // skater's table directly; other actions never print.
            if (action == RunSegmentActions.End && _listToolSettings.PrintAfterEverySkater)
            {
                OnPrint(PrintTable.CurrentSkater);
            }
        }

        private void SetScoreTo(StartListItem item)
        {
            // Non-competitor items, such as warm-up group entries, and a null item leave Score
            // null.
            var skater = item as CompetitorItem;
            Score = skater?.Result;
        }

        private void UpdateDisplay(StartListItem item)
        {
            SetScoreTo(item);

            if (item is CompetitorItem skater)
            {
                // Example: Name "N", Noc "C", TeamName "T" gives "N (C) (Team: T)". An empty or
                // null team name leaves "N (C)".
                SkaterName = skater.Name + " (" + skater.Noc + ")" + (!string.IsNullOrEmpty(skater.TeamName) ? " (Team: " + skater.TeamName + ")" : string.Empty);
                // Null name or Noc are passed as empty strings into the resource format.
                ResetScoresConfirmationMessage = string.Format(Resources.ResetScoresWarningFormat, skater.Name ?? string.Empty, skater.Noc ?? string.Empty);
            }
            else
            {
                // Shown when no competitor matched the selected order id or the item is not a
                // competitor.
                SkaterName = "N/A";
                ResetScoresConfirmationMessage = string.Format(Resources.ResetScoresWarningFormat, "N/A", string.Empty);
            }
        }

        private void UpdateSeasonBestAnsMusic(CurrentSkaterChanges currentSkaterChanges)
        {
            SeasonBestSegment = currentSkaterChanges.SeasonsBestSegment;
            SeasonBestTotal = currentSkaterChanges.SeasonsBestTotal;
            Music = currentSkaterChanges.Music;
            Coach = currentSkaterChanges.Coach;
            Age = currentSkaterChanges.Age;
        }
    }
}
