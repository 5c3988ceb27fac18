/*
 * Holds the deduction rows and the per-judge majority deduction rows for a run, and rebuilds both
 * collections from DeductionDetails snapshots. Every snapshot pushed under PublishDeductionChanges
 * is remembered. While ShowControls is false, a push rebuilds the rows on the UI thread. After
 * SetDeductionDetails sets ShowControls to true, a push only refreshes the count and value of the
 * existing majority rows. ShowDeductions sets ShowControls back to false and rebuilds the rows
 * from the latest pushed snapshot. Save sends dirty non-majority rows to the technical panel hub
 * in parallel, and SaveMajorityDeductions sends dirty judge entries to the judges input hub one at
 * a time.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using ServiceContracts.Judges;
using ServiceContracts.Publisher.LiveScores.Deductions;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Interfaces;
using ServiceContracts.Publisher.LiveScores;
using DeductionRequest = ServiceContracts.TechnicalPanel.DeductionRequest;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class DeductionDetailsViewModel : Prism.Mvvm.BindableBase, IDeductionDetailsViewModel, IDeductionSave
    {
        /// <summary>
        /// Deduction index whose sent value is falls out plus falls in, rather than the row's own
        /// Value.
        /// </summary>
        private const int FALL_INDEX = 10;
        private readonly IHubProxy _judgesInputHub;
        private readonly IHubProxy _technicalPanel;

        /// <summary>
        /// Keyed by majority deduction name; HandleDeductions matches rows against the pushed
        /// snapshot's copy of this map by that name.
        /// </summary>
        private Dictionary<string, int> _givenMajorityDeductions;
        /// <summary>
        /// Latest pushed snapshot; it starts with empty lists, so ShowDeductions before any push
        /// yields empty row collections.
        /// </summary>
        private DeductionDetails _liveDeductionDetails;
        private DeductionViewModel _selectedDeduction;
        private bool _showControls;

        public ObservableCollection<DeductionViewModel> Deductions { get; }

        public Dictionary<string, int> GivenMajorityDeductions
        {
            get => _givenMajorityDeductions;
            set
            {
                _givenMajorityDeductions = value;
                RaisePropertyChanged(nameof(GivenMajorityDeductions));
            }
        }

        public ObservableCollection<MajorityDeductionViewModel> MajorityDeductions { get; }

        public DeductionViewModel SelectedDeduction
        {
            get => _selectedDeduction;
            set
            {
                _selectedDeduction = value;
                RaisePropertyChanged(nameof(SelectedDeduction));
            }
        }

        public bool ShowControls
        {
            get => _showControls;
            set
            {
                _showControls = value;
                RaisePropertyChanged(nameof(ShowControls));
            }
        }

        public DeductionDetailsViewModel(IServiceFactory factory, ILiveHandler liveHandler)
        {
            _technicalPanel = factory.GetTechnicalPanelHub();
            _judgesInputHub = factory.GetJudgesInputHub();
            _liveDeductionDetails = new DeductionDetails
            {
                Deductions = new List<Deduction>(),
                MajorityDeductionDetails = new List<MajorityDeduction>()
            };
            Deductions = new ObservableCollection<DeductionViewModel>();
            MajorityDeductions = new ObservableCollection<MajorityDeductionViewModel>();
            GivenMajorityDeductions = new Dictionary<string, int>();
            // Each snapshot pushed under this name is routed to HandleDeductions.
            liveHandler.On<DeductionDetails>("PublishDeductionChanges", HandleDeductions);
        }

        public async Task SaveMajorityDeductions()
        {
            // Only rows with at least one dirty judge entry are visited, and within them only the
            // dirty entries are sent.
            var modifiedMajorityDeductions = MajorityDeductions.Where(m =>
                m.DeductionDetails.Any(d => d.Value.IsDirty)).ToList();
            foreach (var majorityDeduction in modifiedMajorityDeductions)
            foreach (var scoreViewModel in majorityDeduction.DeductionDetails.Where(s => s.Value.IsDirty))
            {
                // IsSet comes from the entry's Value, which must hold a boxed bool or the cast
                // throws.
                var deduction = new ServiceContracts.Judges.DeductionRequest
                {
                    JudgeIndex = scoreViewModel.Value.JudgeIndex,
                    DeductionIndex = majorityDeduction.DeductionIndex,
                    IsSet = (bool)scoreViewModel.Value.Value,
                    CheckScoringDone = false
                };
                // Calls are awaited one by one and a dirty flag is cleared only after its own call
                // completes, so if a call throws, that entry and all later ones stay dirty.
                await _judgesInputHub.Invoke("Deduction", deduction);
                scoreViewModel.Value.IsDirty = false;
            }
        }

        /// <summary>
        /// Setting ShowControls to true makes later pushes update majority rows in place instead of
        /// replacing the collections.
        /// </summary>
        public void SetDeductionDetails(DeductionDetails deductionDetails)
        {
            ShowControls = true;
            FillDeductions(deductionDetails);
            // The collection instance is unchanged, so this notification only makes bindings
            // re-read it.
            RaisePropertyChanged(nameof(MajorityDeductions));
        }

        public bool Verify()
        {
            // True for an empty list; a single row with an invalid count or value blocks the whole
            // save.
            return Deductions.All(e => !e.IsInvalidCount && !e.IsInvalidValue);
        }

        public async Task Save()
        {
            if (!Verify())
            {
                // When validation fails, nothing is sent and no error is raised.
                return;
            }

            await ActualSave();
        }

        /// <summary>
        /// Rebuilding creates new row view models, so unsaved edits in the current rows are
        /// dropped.
        /// </summary>
        public void ShowDeductions()
        {
            ShowControls = false;
            FillDeductions(_liveDeductionDetails);
        }

        private async Task ActualSave()
        {
            var allDeductions = Deductions.ToArray();
            var saveDeductionTasks = new List<Task>();
            foreach (var deduction in allDeductions)
            {
                // Majority rows and unchanged rows are skipped here.
                if (deduction.IsDirty && !deduction.IsMajority)
                {
                    // Each request runs on the thread pool and all run at once; WhenAll below
                    // waits for every one and rethrows a failure.
                    var saveDeductionTask = Task.Run(async () =>
                    {
                        // fall in and fall out must always be set
                        var fallOut = deduction.FallOut ?? 0;
                        var fallIn = deduction.FallIn ?? 0;
                        // FallOut 2 and FallIn null give 2 + 0 = 2 for the fall index; other
                        // indexes send the row's Value, with falls sent as 0 when unset.
                        var deductionValue = deduction.DeductionIndex == FALL_INDEX ? fallOut + fallIn : deduction.Value; 
                        
                            var deductionRequest = new DeductionRequest
                            {
                                Value = deductionValue,
                                DeductionIndex = deduction.DeductionIndex,
                                CheckScoringDone = false,
                                FallsOut = fallOut,
                                FallsIn = fallIn
                            };
                            await _technicalPanel.Invoke("Deduction", deductionRequest, false);
                        
                    });
                    saveDeductionTasks.Add(saveDeductionTask);
                }
            }

            await Task.WhenAll(saveDeductionTasks.ToArray());
        }

        private void FillDeductions(DeductionDetails deductionDetails)
        {
            // Both collections are emptied first, so a snapshot with null Deductions leaves the
            // view empty and keeps the previous GivenMajorityDeductions.
            Deductions.Clear();
            MajorityDeductions.Clear();
            if (deductionDetails.Deductions == null) return;

            foreach (var d in deductionDetails.Deductions)
            {
                Deductions.Add(new DeductionViewModel(d));
            }

            foreach (var m in deductionDetails.MajorityDeductionDetails)
            {
                MajorityDeductions.Add(new MajorityDeductionViewModel(m));
            }

            GivenMajorityDeductions = deductionDetails.GivenMajorityDeductions;
        }

        private void HandleDeductions(DeductionDetails deductionDetails)
        {
            // Stored whatever ShowControls is, so ShowDeductions can later show the newest
            // snapshot.
            _liveDeductionDetails = deductionDetails;
            // While ShowControls is true the rows are not rebuilt, which keeps the
            // DeductionViewModel instances being edited; only majority rows whose name is in the
            // pushed map get a new count and value.
            if (ShowControls)
                foreach (var majorityDeduction in MajorityDeductions)
                {
                    if (deductionDetails.GivenMajorityDeductions.TryGetValue(majorityDeduction.Name, out var count))
                    {
                        majorityDeduction.Count = count;
                        // Value comes from the first live deduction flagged as majority with the
                        // same index, or 0 when none matches.
                        var liveDeduction = deductionDetails.Deductions.FirstOrDefault(m =>
                            m.IsMajority && m.DeductionIndex.Equals(majorityDeduction.DeductionIndex));
                        majorityDeduction.Value = liveDeduction?.Value ?? 0.0m;
                    }
                }
            else
                Application.Current.Dispatcher?.Invoke(new System.Action<DeductionDetails>(FillDeductions),
                    DispatcherPriority.Normal, deductionDetails);
        }
    }
}
