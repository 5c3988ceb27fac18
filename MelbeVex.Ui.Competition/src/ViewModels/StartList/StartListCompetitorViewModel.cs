/*
 * Wraps a StartListCompetitorDto as one start-list grid row. Editable DTO fields are written
 * straight through, raise change notification and set IsDirty so the list knows there are unsaved
 * edits. Personal best, season best and tie order live only in this object. A zero in the DTO is
 * shown as an empty value for the start number and both bests. CommandSetTieOrder cycles the tie
 * order using the owning StartListViewModel, which must be assigned before the command runs.
 */
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class StartListCompetitorViewModel : BindableBase
    {
        /// <summary>
        /// These are copied from the DTO once in the constructor; changing them afterwards neither
        /// updates the DTO nor sets IsDirty.
        /// </summary>
        private decimal? _currentPersonalBest;
        private decimal? _currentSeasonBest;
        private bool _isDirty;
        private int? _tieOrder;

        public ICommand CommandSetTieOrder { get; }

        public StartListCompetitorDto Competitor { get; }

        public decimal? CurrentPersonalBest
        {
            get => _currentPersonalBest;

            set
            {
                _currentPersonalBest = value;
                RaisePropertyChanged();
            }
        }

        public decimal? CurrentSeasonBest
        {
            get => _currentSeasonBest;

            set
            {
                _currentSeasonBest = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Example: name "A" with team "T" gives "A (T)", and an empty name gives "Skater not Set".
        /// </summary>
        public string DisplayName =>
            (string.IsNullOrEmpty(Competitor?.DisplayName) ? "Skater not Set" : Competitor?.DisplayName) +
                ((string.IsNullOrEmpty(Competitor?.TeamDisplayName)) ? "" : " (" + Competitor?.TeamDisplayName + ")");

        public DrawGroupDto DrawGroup => Competitor.DrawGroup.GetValueOrDefault();

        /// <summary>
        /// Shows the group's number as text, for example group 2 as "2"; for NotAvailable it falls
        /// back to the DTO's group string.
        /// </summary>
        public string DrawGroupOrder => Competitor.DrawGroup != DrawGroupDto.NotAvailable
            ? ((int)Competitor.DrawGroup).ToString()
            : Competitor.DrawGroupString;

        public string DrawGroupString => Competitor.DrawGroupString;

        public string DrawSubGroupString => Competitor.DrawSubGroupString;

        public string DrawSubGroupOrder => ((int)Competitor.DrawSubGroup).ToString();

        public PartDto DrawSubGroup => Competitor.DrawSubGroup.GetValueOrDefault();

        public bool EnableNoTimesCalculated
        {
            get => Competitor.EnableNoTimesCalculated;
            set
            {
                Competitor.EnableNoTimesCalculated = value;
                RaisePropertyChanged();
                IsDirty = true;
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public string Noc => Competitor.Noc;

        public string NocSort => Competitor.NocSort;

        /// <summary>
        /// Inverted on purpose: true here means the DTO's NoTimesCalculated is false, and setting
        /// true stores false.
        /// </summary>
        public bool NoTimesCalculated
        {
            get => !Competitor.NoTimesCalculated;
            set
            {
                Competitor.NoTimesCalculated = !value;
                RaisePropertyChanged();
                IsDirty = true;
            }
        }

        public int RankAfterPreviousSegment => Competitor?.RankAfterPreviousSegment ?? 0;

        public IStartListViewModel StartListViewModel { get; set; }

        public int? StartNumber
        {
            // A DTO value of 0 means no start number and shows as empty; assigning null writes 0
            // back.
            get => Competitor.StartNumber != 0 ? Competitor.StartNumber : (int?)null;
            set
            {
                Competitor.StartNumber = value ?? 0;
                RaisePropertyChanged();
                IsDirty = true;
            }
        }

        public CompetitorStatus Status
        {
            get => Competitor.Status;
            set
            {
                Competitor.Status = value;
                RaisePropertyChanged();
                IsDirty = true;
            }
        }

        public ManuallyQualificationMarkDto ManuallyQualifiedForNextRound
        {
            // A null DTO value is read as the enum's default value.
            get => Competitor.ManuallyQualifiedForNextRound.GetValueOrDefault();
            set
            {
                Competitor.ManuallyQualifiedForNextRound = value;
                RaisePropertyChanged();
                IsDirty = true;
            }
        }

        public int? TieOrder
        {
            get => _tieOrder;
            set
            {
                _tieOrder = value;
                RaisePropertyChanged();
            }
        }

        public decimal TotalScore => Competitor?.TotalScore ?? 0.00m;

        public decimal SortOrderAfterPreviousSegment => Competitor?.SortOrderAfterPreviousSegment ?? 0;

        /// <summary>
        /// Formats with at least one integer digit and two decimals, so 5 becomes "5.00" and 0.5
        /// becomes "0.50".
        /// </summary>
        public string TotalScoreString => Competitor == null ? string.Empty : Competitor.TotalScore.ToString("#0.00");

        public int WorldRank => Competitor?.WorldRank ?? 0;

        public StartListCompetitorViewModel(StartListCompetitorDto competitor)
        {
            Competitor = competitor;

            // A zero best counts as none and is shown empty.
            CurrentPersonalBest = Competitor.CurrentPersonalBest != 0m ? (decimal?)Competitor.CurrentPersonalBest : null;
            CurrentSeasonBest = Competitor.CurrentSeasonBest != 0m ? (decimal?)Competitor.CurrentSeasonBest : null;

            CommandSetTieOrder = new DelegateCommand(OnSetTieOrder);
        }

        private void OnSetTieOrder()
        {
            // Cycles from 1 up to the number of tie candidates. With 3 candidates, null becomes 1,
            // then 1 becomes 2, 2 becomes 3, and 3 wraps back to 1.
            TieOrder = TieOrder == null ? 1 : ((TieOrder % StartListViewModel.TieCandidates.Count) + 1);
        }
    }
}
