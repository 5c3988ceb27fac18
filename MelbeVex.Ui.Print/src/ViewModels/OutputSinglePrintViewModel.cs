/*
 * Drives the print panel for one report type. It follows the competition tree selection and uses
 * the output level to decide whether print, direct print and preview may run. Those commands
 * publish a PrintActionEvent carrying the selected competition, category, segment and competitor.
 * Tree changes arrive through TreeViewSelectionChangedEvent, which the constructor subscribes to
 * and only UnsubscribeTreeHandler removes; each change stores the selections and resets the
 * competitor list. Report history comes from the print hub, either directly or through
 * RefreshReportHistoryEvent between AttachHandler and DetachHandler. The last loaded version can
 * be regenerated and published as a ReprintEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Print.Events;

namespace MelbeVex.Ui.Print.ViewModels
{
    public class OutputSinglePrintViewModel : OutputPrintViewModel
    {
        public OutputSinglePrintViewModel(PrintTable printTable, IEventAggregator eventAggregator,
            IServiceFactory serviceFactory) : base(printTable)
        {
            // Level decides which selections CanPrint checks and which ones GetPrintActionArgs
            // copies. It is set once here and never changes.
            Level = EnumHelper.OutputLevel(printTable);
            _printHub = serviceFactory.GetPrintHub();
            _eventAggregator = eventAggregator;
            // Until the first tree change arrives, all three selections are null, so CanPrint
            // returns false at every level.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnCompetitionTreeSelectionChanged);
            Competitors = new ObservableCollection<StartListCompetitorDto>();

            // ShowSkaterSelection depends on the report type alone. EnableSkaterSelection is
            // recomputed in Initialize and also needs a selected segment.
            ShowSkaterSelection = SkaterSelectionRequired();

            PrintActionEvent = eventAggregator.GetEvent<PrintActionEvent>();

            // Print and direct print share CanPrint, and preview reaches the same check through
            // CanPreview. Recreate has no check and relies on OnRecreate returning early when
            // LastVersion is null.
            CommandPrint = new DelegateCommand(OnPrint, CanPrint);
            CommandDirectPrint = new DelegateCommand(OnDirectPrint, CanPrint);
            CommandPreview = new DelegateCommand(OnPreview, CanPreview);
            CommandRecreate = new DelegateCommand(OnRecreate);
        }

        public ICommand CommandDirectPrint { get; }

        public ICommand CommandPreview { get; }

        public ICommand CommandPrint { get; }

        public ICommand CommandRecreate { get; }

        public ObservableCollection<StartListCompetitorDto> Competitors { get; }

        public bool EnableSkaterSelection
        {
            get => _enableSkaterSelection;
            set
            {
                _enableSkaterSelection = value;
                RaisePropertyChanged();
            }
        }

        public bool IsCreating
        {
            get => _isCreating;
            set
            {
                _isCreating = value;
                RaisePropertyChanged();
            }
        }

        public PdfMessageDto LastVersion
        {
            get => _lastVersion;
            set
            {
                _lastVersion = value;
                RaisePropertyChanged();
            }
        }

        public OutputLevel Level { get; }

        /// <summary>
        /// At skater level a null competitor makes CanPrint false. At segment level it only yields
        /// CompetitorId 0.
        /// </summary>
        public StartListCompetitorDto SelectedCompetitor
        {
            get => _selectedCompetitor;
            set {
                _selectedCompetitor = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowSkaterSelection
        {
            get => _showSkaterSelection;
            set
            {
                _showSkaterSelection = value;
                RaisePropertyChanged();
            }
        }

        public List<PdfMessageDto> VersionHistory
        {
            get => _versionHistory;
            set
            {
                _versionHistory = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// Each call replaces the stored token, and DetachHandler removes only the subscription
        /// whose token is stored, so the two should be called in pairs.
        /// </summary>
        public void AttachHandler()
        {
            _subscription = _eventAggregator.GetEvent<RefreshReportHistoryEvent>().
                Subscribe(x =>
                {
                    GetLatestVersion(x.PrintTable);
                });
        }

        public void DetachHandler()
        {
            _eventAggregator.GetEvent<RefreshReportHistoryEvent>().Unsubscribe(_subscription);
        }

        public async void GetLatestVersion(PrintTable table)
        {
            // The refresh event can name any print table, so requests for other report types are
            // ignored here.
            if (table != Type)
            {
                return;
            }

            // Clearing first means a failed hub call leaves LastVersion null, so OnRecreate then
            // does nothing, while VersionHistory keeps its previous list.
            LastVersion = null;

            GetLastReportResponse response;
            try
            {
                // Missing selections are sent as id 0. For example, at category level with no
                // segment chosen, SegmentId is 0 and CategoryId is the category's id. Being async
                // void, the method cannot be awaited, and results are assigned whenever the hub
                // answers.
                response = await _printHub.Invoke<GetLastReportResponse>("GetReportHistory",
                    new GetLastReportRequest
                    {
                        PrintTable = Type, SegmentId = _selectedSegment?.Id ?? 0,
                        CategoryId = _selectedCategory?.Id ?? 0,
                        CompetitionId = _selectedCompetition?.Id ?? 0
                    });
            }
            catch (Exception)
            {
                // Any hub failure ends the method silently with LastVersion still null.
                return;
            }

            LastVersion = response.LatestReport;
            VersionHistory = response.SortedReportHistory;
        }

        public void SetCompetitors(IEnumerable<StartListCompetitorDto> entries)
        {
            // Clearing first means a null argument empties the list instead of keeping old
            // entries.
            Competitors.Clear();

            if (entries != null)
            {
                Competitors.AddRange(entries);
            }
        }

        public void SetIndicatorVisibility(bool isVisible)
        {
            if (Dispatcher.CurrentDispatcher.CheckAccess())
            {
                // On a thread with dispatcher access the flag is set directly, which raises the
                // change notification for the busy indicator.
                IsCreating = isVisible;
                return;
            }

            Dispatcher.CurrentDispatcher.BeginInvoke(new Action<bool>(SetIndicatorVisibility));
        }

        public void UnsubscribeTreeHandler()
        {
            _eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Unsubscribe(OnCompetitionTreeSelectionChanged);
        }

        /// <summary>
        /// The old competitor list and choice no longer match the new tree selection, so both are
        /// reset. Skater selection is enabled only when a segment exists and the report type needs
        /// a skater.
        /// </summary>
        protected void Initialize()
        {
            Competitors.Clear();
            SelectedCompetitor = null;

            EnableSkaterSelection = _selectedSegment != null && SkaterSelectionRequired();
        }

        protected void OnCompetitionTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetition = args.SelectedCompetition;
            _selectedCategory = args.SelectedCategory;
            _selectedSegment = args.SelectedSegment;
            Initialize();
        }

        private bool CanPreview()
        {
            return CanPrint();
        }

        /// <summary>
        /// Each level requires only its own selection and ignores broader ones, and skater level
        /// also needs a competitor. An OutputLevel outside these four throws whenever a command
        /// checks whether it can run.
        /// </summary>
        private bool CanPrint()
        {
            switch (Level)
            {
                case OutputLevel.Competition:
                    return _selectedCompetition != null;
                case OutputLevel.Category:
                    return _selectedCategory != null;
                case OutputLevel.Segment:
                    return _selectedSegment != null;
                case OutputLevel.Skater:
                    return _selectedSegment != null && SelectedCompetitor != null;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Only the selections relevant to Level are copied, so at category level SelectedSegment
        /// stays null even when the tree has one. Skater and segment levels share a branch, and
        /// segment level still sends the chosen competitor's id, or 0.
        /// </summary>
        private PrintActionEventArgs GetPrintActionArgs()
        {
            // Preview and CompetitorId 0 are defaults; the print handlers overwrite ActionType
            // after this returns.
            var result = new PrintActionEventArgs { PrintTable = Type, ActionType = PrintActionType.Preview, CompetitorId = 0};

            switch (Level)
            {
                case OutputLevel.Skater:
                case OutputLevel.Segment:
                    result.SelectedCompetition = _selectedCompetition;
                    result.SelectedCategory = _selectedCategory;
                    result.SelectedSegment = _selectedSegment;
                    result.CompetitorId = SelectedCompetitor?.Id ?? 0;
                    break;
                case OutputLevel.Category:
                    result.SelectedCompetition = _selectedCompetition;
                    result.SelectedCategory = _selectedCategory;
                    break;
                case OutputLevel.Competition:
                    result.SelectedCompetition = _selectedCompetition;
                    break;
            }

            return result;
        }

        private void OnDirectPrint()
        {
            // The busy indicator is turned on before publishing. This class never turns it off;
            // that takes a later SetIndicatorVisibility(false) call.
            SetIndicatorVisibility(true);
            var args = GetPrintActionArgs();
            args.ActionType = PrintActionType.Direct;

            PrintActionEvent.Publish(args);
        }

        /// <summary>
        /// The action type stays the default Preview set in GetPrintActionArgs. Direct print and
        /// print each override it.
        /// </summary>
        private void OnPreview()
        {
            SetIndicatorVisibility(true);
            var args = GetPrintActionArgs();

            PrintActionEvent.Publish(args);
        }

        private void OnPrint()
        {
            // Unlike direct print and preview, this path does not turn on the busy indicator.
            var args = GetPrintActionArgs();
            args.ActionType = PrintActionType.DirectWithPreview;

            PrintActionEvent.Publish(args);
        }

        /// <summary>
        /// This regenerates the latest stored version with that version's own version, correction,
        /// revised, test and resize settings. The result is published as a print with preview for
        /// reprinting. Without a loaded version, nothing happens.
        /// </summary>
        private async void OnRecreate()
        {
            if (LastVersion == null)
            {
                return;
            }

            var dto = new ReCreatePdfRequest
            {
                CurrentPdfId = LastVersion.Id, Version = LastVersion.Version,
                Correction = LastVersion.Correction, PrintThat = Type,
                RevisedFlag = LastVersion.IsRevised, TestFlag = LastVersion.IsTest,
                ResizeBy = LastVersion.ResizeBy
            };

            CreatePdfResponse result;
            try
            {
                result = await _printHub.Invoke<CreatePdfResponse>("ReCreatePdf", dto);
            }
            catch (Exception)
            {
                return;
            }

            // The hub response carries no print intent of its own, so it is marked as a print with
            // preview before it is published.
            result.ActionType = PrintActionType.DirectWithPreview;

            // The hub's response goes out on ReprintEvent rather than PrintActionEvent, because it
            // carries the regenerated PDF data instead of selection arguments.
            _eventAggregator.GetEvent<ReprintEvent>().Publish(result);
        }

        /// <summary>
        /// Only these seven report types need a skater choice. Any other type hides the skater
        /// selector and always leaves it disabled.
        /// </summary>
        private bool SkaterSelectionRequired()
        {
            return Type == PrintTable.AFT_SKATER_ORDER ||
                   Type == PrintTable.FS_SKATER_ORDER ||
                   Type == PrintTable.OFF_ICIAL_PROTOCOL_ES ||
                   Type == PrintTable.OFF_ICIAL_PROTOCOL_SS ||
                   Type == PrintTable.OFF_ICIAL_PROTOCOL_SSP ||
                   Type == PrintTable.OFF_ICIAL_PROTOCOL_VS ||
                   Type == PrintTable.OFF_ICIAL_PROTOCOL_VSP;
        }
        /// <summary>
        /// Protected so derived views can publish their own print actions on the same event.
        /// </summary>
        protected readonly PrintActionEvent PrintActionEvent;

        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _printHub;

        private bool _enableSkaterSelection;
        private bool _isCreating;
        private PdfMessageDto _lastVersion;

        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private StartListCompetitorDto _selectedCompetitor;
        private SegmentDto _selectedSegment;
        private bool _showSkaterSelection;
        /// <summary>
        /// Holds the token from AttachHandler. It is null until AttachHandler runs, and
        /// DetachHandler passes whatever is stored.
        /// </summary>
        private SubscriptionToken _subscription;
        private List<PdfMessageDto> _versionHistory;
    }
}
