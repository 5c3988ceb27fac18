/*
 * Fills three officials panels from two hub calls whenever the competition tree selection changes.
 * The tree handler stores the selection and asks for a load. Each load runs on a background task
 * that clears the panels, fetches competition officials and then segment officials, and adds rows
 * while holding each collection's lock, the same lock WPF bindings take through collection
 * synchronization. A selection change during a load cancels it, and once that load ends cancelled
 * a fresh load starts for the latest stored selection. Loads fetch nothing while the view is not
 * the active navigation target.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RunSegment.ViewModels.PreSegment;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.SignalR;
using System.Windows.Data;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class PreSegmentViewModel : ExtendedBaseViewModel, INavigationAware
    {
        /// <summary>
        /// Hub proxy taken from the service factory; both official lists come from calls on it.
        /// </summary>
        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// Replaced by each load; its token is checked between added rows so that a superseded load
        /// stops early.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Holds the load's continuation task, which LoadSegmentOfficials inspects to decide
        /// between starting a load and cancelling the running one.
        /// </summary>
        private Task _currentTask;
        /// <summary>
        /// Set by navigation and read by the background load; while false, loads only clear the
        /// panels.
        /// </summary>
        private bool _isActive;
        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private SegmentDto _selectedSegment;
        /// <summary>
        /// One lock per collection, each registered with that collection in the constructor.
        /// </summary>
        private readonly object _segmentOfficialsLock = new object();
        private readonly object _judgesLock = new object();
        private readonly object _competitionOfficialsLock = new object();

        public ObservableCollection<CompetitionOfficialViewModel> CompetitionOfficials { get; } =
            new ObservableCollection<CompetitionOfficialViewModel>();

        public ObservableCollection<SegmentOfficialViewModel> Judges { get; } =
            new ObservableCollection<SegmentOfficialViewModel>();

        public IRegionManager RegionManager { get; set; }

        public CategoryDto SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
                RaisePropertyChanged(nameof(SelectedCategory));
            }
        }

        public CompetitionDto SelectedCompetition
        {
            get => _selectedCompetition;
            set
            {
                _selectedCompetition = value;
                RaisePropertyChanged(nameof(SelectedCompetition));
            }
        }

        public SegmentDto SelectedSegment
        {
            get => _selectedSegment;
            set
            {
                _selectedSegment = value;
                RaisePropertyChanged(nameof(SelectedSegment));
            }
        }

        public ObservableCollection<SegmentOfficialViewModel> SegmentOfficials { get; } =
            new ObservableCollection<SegmentOfficialViewModel>();

        public PreSegmentViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {

            _competitionHub = factory.GetCompetitionHub();

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);

            // Registration lets bound views read the collections while the background task changes
            // them, provided every change holds the matching lock object.
            BindingOperations.EnableCollectionSynchronization(SegmentOfficials, _segmentOfficialsLock);
            BindingOperations.EnableCollectionSynchronization(Judges, _judgesLock);
            BindingOperations.EnableCollectionSynchronization(CompetitionOfficials, _competitionOfficialsLock);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Marks the view inactive, so a load started by a later tree change clears the panels
        /// without fetching.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            PrismCommon.CallNavigatedFromRegions(RegionManager, "PreSegmentRuleInfoRegion", navigationContext);
            _isActive = false;
            NavigationHelper.RemoveCompetitionTree(RegionManager);
        }

        /// <summary>
        /// Only marks the view active; the panels are filled by the next tree selection change, not
        /// by returning here.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            RegionManager.RequestNavigate("PreSegmentRuleInfoRegion", "RunSegmentRuleInfoView");
            _isActive = true;
        }

        /// <summary>
        /// Adds one row per official whose Function equals the given function, or one empty
        /// placeholder row for that function when none match; an official with no Function matches
        /// nothing.
        /// </summary>
        private void AddCompetitionOfficials(IEnumerable<CompetitionOfficialDto> officials,
            OfficialFunctionDto officialFunction)
        {
            var dtos = officials.Where(dto => dto.Function.Equals(officialFunction)).ToList();
            if (dtos.Any())
            {
                foreach (CompetitionOfficialDto dto in dtos)
                {
                    // Stops the load between rows once cancellation has been requested, ending the
                    // background task as cancelled.
                    _cancellationTokenSource?.Token.ThrowIfCancellationRequested();

                    // The row takes its function from the official, which here always equals the
                    // requested function.
                    var competitionOfficialViewModel = new CompetitionOfficialViewModel(dto.Function.GetValueOrDefault())
                    {
                        Official = dto
                    };
                    CompetitionOfficials.Add(competitionOfficialViewModel);
                }
            }
            else
            {
                CompetitionOfficials.Add(new CompetitionOfficialViewModel(officialFunction));
            }
        }

        private void CompetitionTreeSelectionChangedHandler(
            SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            // The selection is stored before loading because the background task reads these
            // fields, not the event arguments.
            SelectedCompetition = selectedCompetitionTreeItemChangedArgs.SelectedCompetition;
            SelectedCategory = selectedCompetitionTreeItemChangedArgs.SelectedCategory;
            SelectedSegment = selectedCompetitionTreeItemChangedArgs.SelectedSegment;

            // Rule info is reloaded only when a competition is selected.
            if (selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null)
            {
                RegionManager.RequestNavigate("PreSegmentRuleInfoRegion", "RunSegmentRuleInfoView");
            }

            LoadSegmentOfficials();
        }

        /// <summary>
        /// True when no load has started or the last one has ended in any way, meaning a new load
        /// can start at once.
        /// </summary>
        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
        }

        private void LoadOfficialsAsync()
        {
            // A fresh source for each load; its token is passed both to the task and to its
            // continuation.
            _cancellationTokenSource = new CancellationTokenSource();
            CancellationToken token = _cancellationTokenSource.Token;

            _currentTask = Task.Factory.StartNew(() =>
            {
                // The panels are cleared before the checks below, so an empty selection or an
                // inactive view leaves them empty.
                lock (_segmentOfficialsLock) SegmentOfficials.Clear();
                lock (_judgesLock) Judges.Clear();
                lock (_competitionOfficialsLock) CompetitionOfficials.Clear();

                if (_selectedSegment == null || _selectedCompetition == null || !_isActive)
                {
                    return;
                }
                var segmentRequest = new GetSegmentOfficialsRequest {SegmentId = _selectedSegment.Id};
                var competitionRequest = new GetOfficialsForCompetitionRequest
                {
                    CompetitionId = _selectedCompetition.Id
                };
                // Result blocks this background thread until the competition officials arrive, so
                // the segment call starts only after the competition panel is filled.
                Task<GetOfficialsForCompetitionResponse> competeTask =
                    _competitionHub.Invoke<GetOfficialsForCompetitionResponse>("GetOfficialsForCompetition",
                        competitionRequest);

                GetOfficialsForCompetitionResponse competeResponse = competeTask.Result;
                lock (_competitionOfficialsLock) PrepareCompetitionOfficials(competeResponse);

                Task<GetSegmentOfficialsResponse> task =
                    _competitionHub.Invoke<GetSegmentOfficialsResponse>("GetSegmentOfficials", segmentRequest);

                GetSegmentOfficialsResponse segmentResponse = task.Result;
                // The segment response feeds two panels: the referee and judges go into Judges,
                // the technical roles into SegmentOfficials.
                lock (_judgesLock) PrepareJudgePanel(segmentResponse);
                lock (_segmentOfficialsLock) PrepareTechnicalPanel(segmentResponse);
            }, token).ContinueWith(task =>
            {
                // If the token is cancelled before the load ends, this delegate is skipped and the
                // continuation task ends cancelled; LazyCancellation holds that off until the load
                // itself has finished.
                _cancellationTokenSource?.Dispose();
                // A failed hub call leaves the lists empty or partial, so the user is told.
                if (task.IsFaulted)
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                        MessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error, task.Exception.GetBaseException().Message)));
            }, token, TaskContinuationOptions.LazyCancellation, TaskScheduler.Current);
        }

        /// <summary>
        /// Starts a load when none is running; otherwise it cancels the running load and relies on
        /// the completion callback to start again. Example: two quick tree changes start load A and
        /// then cancel it; when A's continuation ends cancelled, the callback starts load B, which
        /// reads the latest stored selection.
        /// </summary>
        private void LoadSegmentOfficials()
        {
            if (IsTaskEmptyOrFinished())
            {
                LoadOfficialsAsync();
            }
            else
            {
                _cancellationTokenSource?.Cancel();
            }

            // The callback re-reads _currentTask when it runs. After one callback has started a
            // new load, other callbacks registered on the same cancelled task see the new task and
            // do nothing unless it too was cancelled.
            _currentTask.GetAwaiter().OnCompleted(() =>
            {
                if (_currentTask.IsCanceled)
                {
                    LoadOfficialsAsync();
                }
            });
        }

        /// <summary>
        /// Builds the competition panel in a fixed order: referee, assistant referees, chief judge,
        /// judge backups, with a placeholder row for each empty group. Example: a response holding
        /// only one referee gives four rows, the referee plus empty rows for assistant referee,
        /// chief judge and judge backup.
        /// </summary>
        private void PrepareCompetitionOfficials(GetOfficialsForCompetitionResponse response)
        {
            AddCompetitionOfficials(response.Officials, OfficialFunctionDto.Referee);
            // Assistant and backup referees share one group and are all shown with the
            // AssistantReferee function.
            List<CompetitionOfficialDto> assistRefs = response.Officials.Where(dto =>
                dto.Function.Equals(OfficialFunctionDto.AssistantReferee) ||
                dto.Function.Equals(OfficialFunctionDto.BackupReferee)).ToList();
            if (assistRefs.Any())
            {
                foreach (CompetitionOfficialDto assistRef in assistRefs)
                {
                    _cancellationTokenSource?.Token.ThrowIfCancellationRequested();

                    var competitionOfficialViewModel =
                        new CompetitionOfficialViewModel(OfficialFunctionDto.AssistantReferee)
                        {
                            Official = assistRef
                        };
                    CompetitionOfficials.Add(competitionOfficialViewModel);
                }
            }
            else
            {
                CompetitionOfficials.Add(new CompetitionOfficialViewModel(OfficialFunctionDto.AssistantReferee));
            }

            AddCompetitionOfficials(response.Officials, OfficialFunctionDto.ChiefJudge);
            // Judge backups and higher-level judges likewise share one group and are all shown
            // with the JudgeBackup function.
            List<CompetitionOfficialDto> dtos = response.Officials.Where(dto =>
                dto.Function.Equals(OfficialFunctionDto.JudgeBackup) ||
                dto.Function.Equals(OfficialFunctionDto.JudgeHigherLevel)).ToList();
            if (dtos.Any())
                foreach (CompetitionOfficialDto dto in dtos)
                {
                    _cancellationTokenSource?.Token.ThrowIfCancellationRequested();

                    var competitionOfficialViewModel = new CompetitionOfficialViewModel(OfficialFunctionDto.JudgeBackup)
                    {
                        Official = dto
                    };
                    CompetitionOfficials.Add(competitionOfficialViewModel);
                }
            else
            {
                CompetitionOfficials.Add(new CompetitionOfficialViewModel(OfficialFunctionDto.JudgeBackup));
            }
        }

        /// <summary>
        /// A referee row is always added first, using only the first referee found and a null
        /// official when the response has none.
        /// </summary>
        private void PrepareJudgePanel(GetSegmentOfficialsResponse response)
        {
            // The cast requires every official to be a SaveSegmentOfficial; any other entry throws
            // and faults the load.
            SegmentOfficialDto referee = response.Officials.FirstOrDefault(o =>
                ((SaveSegmentOfficial) o).OfficialType.Equals(SegmentOfficialType.Referee));
            Judges.Add(new SegmentOfficialViewModel(SegmentOfficialType.Referee) {Official = referee});

            // Judges are ordered by OfficialIndex so that panel order follows their index; an
            // empty list gets one placeholder judge row.
            List<SegmentOfficialDto> judges = response.Officials
                .Where(o => ((SaveSegmentOfficial) o).OfficialType.Equals(SegmentOfficialType.Judge))
                .OrderBy(j => ((SaveSegmentOfficial) j).OfficialIndex).ToList();
            if (judges.Any())
            {
                foreach (SegmentOfficialDto judge in judges)
                {
                    _cancellationTokenSource?.Token.ThrowIfCancellationRequested();

                    var segmentOfficialViewModel = new SegmentOfficialViewModel(SegmentOfficialType.Judge)
                    {
                        Official = judge
                    };
                    Judges.Add(segmentOfficialViewModel);
                }
            }
            else
            {
                Judges.Add(new SegmentOfficialViewModel(SegmentOfficialType.Judge));
            }
        }

        /// <summary>
        /// The order of these calls fixes the row order of the technical panel.
        /// </summary>
        private void PrepareTechnicalPanel(GetSegmentOfficialsResponse response)
        {
            SetTechnicalPanelOfficial(response.Officials, SegmentOfficialType.Technical);
            SetTechnicalPanelOfficial(response.Officials, SegmentOfficialType.TechnicalAssistant);
            SetTechnicalPanelOfficial(response.Officials, SegmentOfficialType.ScoreboardAssistant);
            SetTechnicalPanelOfficial(response.Officials, SegmentOfficialType.DataOperator);
            SetTechnicalPanelOfficial(response.Officials, SegmentOfficialType.StartingAssistant);
        }

        /// <summary>
        /// Unlike the other panels, a type with no official adds no placeholder row, so that type
        /// is absent from the panel.
        /// </summary>
        private void SetTechnicalPanelOfficial(IEnumerable<SegmentOfficialDto> officials,
            SegmentOfficialType type)
        {
            List<SegmentOfficialDto> dtos = officials
                .Where(o => ((SaveSegmentOfficial) o).OfficialType.Equals(type)).ToList();

            if (dtos.Any())
            {
                foreach (SegmentOfficialDto dto in dtos)
                {
                    _cancellationTokenSource?.Token.ThrowIfCancellationRequested();

                    var segmentOfficialViewModel = new SegmentOfficialViewModel(type) {Official = dto};
                    SegmentOfficials.Add(segmentOfficialViewModel);
                }
            }
        }
    }
}
