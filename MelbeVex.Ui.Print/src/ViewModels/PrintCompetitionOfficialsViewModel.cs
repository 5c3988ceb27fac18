/*
 * Keeps the competition, segment and category from the tree selection and loads the selected
 * segment's start list from the competition hub into Competitors. Its print commands publish
 * preview requests on the print action event. Competition commands need a selected competition,
 * segment and category commands need a segment, and the single-skater command also needs a chosen
 * competitor. Every command turns on ShowIndicator before publishing, and the base class turns it
 * off when PDF generation finishes. Start-list loads are numbered so that only the latest
 * selection's answer fills the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Print.ViewModels
{
    public class PrintCompetitionOfficialsViewModel : PrintIndicationViewModel
    {
        #region Private Fields

        private readonly IHubProxy _competitionHub;
        private readonly PrintActionEvent _printActionEvent;

        private bool _isComboBoxEnabled;

        private CategoryDto _selectedCategoryDto;
        private CompetitionDto _selectedCompetitionDto;

        private StartListCompetitorDto _selectedCompetitor;

        private SegmentDto _selectedSegmentDto;

        /// <summary>
        /// Each tree change that has a segment increments this counter, and a start-list response
        /// is used only if the counter still holds the value taken for that request.
        /// </summary>
        private int _startListRequestId;
        #endregion

        #region Public Properties

        public DelegateCommand CompetitionOfficials { get; }

        public ObservableCollection<StartListCompetitorDto> Competitors { get; }

        public DelegateCommand EntryDataChecklistOfficials { get; }

        /// <summary>
        /// Set on every tree change and true exactly when a segment is selected.
        /// </summary>
        public bool IsComboBoxEnabled
        {
            get => _isComboBoxEnabled;
            set
            {
                _isComboBoxEnabled = value;
                RaisePropertyChanged(nameof(IsComboBoxEnabled));
            }
        }

        public DelegateCommand IsuTechnicalPanel { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintCommand { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintCommandCategoryReport { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintSingleSkaterCommand { get; }

        public StartListCompetitorDto SelectedCompetitor
        {
            get => _selectedCompetitor;

            set
            {
                _selectedCompetitor = value;
                RaisePropertyChanged(nameof(SelectedCompetitor));
            }
        }
        #endregion

        public PrintCompetitionOfficialsViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            _competitionHub = serviceFactory.GetCompetitionHub();

            Competitors = new ObservableCollection<StartListCompetitorDto>();

            ReportCategory = ReportCategory.Officials;

            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);

            // These three commands print fixed tables; the first two send the competition and the
            // third sends the segment.
            CompetitionOfficials = AutoCanExecuteCommand(PrintTable.CompetitionOfficials);
            EntryDataChecklistOfficials = AutoCanExecuteCommand(PrintTable.EntryDataChecklistOfficials);
            IsuTechnicalPanel = AutoCanExecuteCommandSegment(PrintTable.IsuTechnicalPanel);

            PrintCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint,
                table => _selectedSegmentDto != null);

            // A segment selection enables it, yet the request carries only the selected category.
            PrintCommandCategoryReport = new AutoCanExecuteCommand<PrintTable?>(OnPrintCategory,
                table => _selectedSegmentDto != null);

            // Shares OnPrint with PrintCommand; the extra competitor check means CompetitorId
            // carries a chosen competitor's id rather than the 0 fallback.
            PrintSingleSkaterCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint,
                table => _selectedSegmentDto != null && _selectedCompetitor != null);
        }

        #region Private Methods

        /// <summary>
        /// Builds a parameterless command for one fixed table that publishes a competition-scoped
        /// preview, and its can-execute check needs a selected competition.
        /// </summary>
        private AutoCanExecuteCommand AutoCanExecuteCommand(PrintTable printTable)
        {
            return new AutoCanExecuteCommand(() =>
                {
                    ShowIndicator = true;

                    _printActionEvent.Publish(new PrintActionEventArgs {
                            SelectedCompetition = _selectedCompetitionDto,
                            PrintTable = printTable,
                            ActionType = PrintActionType.Preview
                        });
                },
                () => _selectedCompetitionDto != null);
        }

        /// <summary>
        /// Works like AutoCanExecuteCommand but is scoped to the segment, so the request carries
        /// SelectedSegment and its can-execute check needs a segment.
        /// </summary>
        private AutoCanExecuteCommand AutoCanExecuteCommandSegment(PrintTable printTable)
        {
            return new AutoCanExecuteCommand(() =>
                {
                    ShowIndicator = true;

                    _printActionEvent.Publish(new PrintActionEventArgs {
                            SelectedSegment = _selectedSegmentDto,
                            PrintTable = printTable,
                            ActionType = PrintActionType.Preview
                        });
                },
                () => _selectedSegmentDto != null);
        }

        /// <summary>
        /// Any exception from the hub call ends the handler without changes, which leaves
        /// Competitors empty after the clear below.
        /// </summary>
        private async void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetitionDto = args.SelectedCompetition;
            _selectedSegmentDto = args.SelectedSegment;
            _selectedCategoryDto = args.SelectedCategory;

            IsComboBoxEnabled = _selectedSegmentDto != null;

            // With no segment the handler stops before clearing, so Competitors keeps its previous
            // contents.
            if (_selectedSegmentDto == null)
            {
                return;
            }

            // For example, selecting segment A takes id 1, and selecting B before A answers takes
            // id 2; A's response then finds 1 != 2 and is dropped.
            var requestId = ++_startListRequestId;

            // Competitors is bound to the UI, so both the clear and the later fill run through the
            // application dispatcher.
            Application.Current.Dispatcher.Invoke(() => { Competitors.Clear(); });

            var request = new GetStartListRequest {
                    SegmentId = _selectedSegmentDto.Id
                };

            // If the selection changes again before this returns, the result of the older call is
            // dropped.
            GetStartListResponse result;
            try
            {
                result = await _competitionHub.Invoke<GetStartListResponse>(nameof(CompetitionHubMethods.GetStartList), request);
            }
            catch (Exception)
            {
                return;
            }

            if (requestId != _startListRequestId)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() => { Competitors.AddRange(result.Entries); });
        }

        private void OnPrint(PrintTable? printTable)
        {
            if (printTable == null)
            {
                return;
            }

            ShowIndicator = true;

            // CompetitorId falls back to 0 when no competitor is chosen; PrintCommand allows that
            // case and PrintSingleSkaterCommand prevents it.
            _printActionEvent.Publish(new PrintActionEventArgs {
                    CompetitorId = _selectedCompetitor?.Id ?? 0,
                    SelectedSegment = _selectedSegmentDto,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }

        private void OnPrintCategory(PrintTable? printTable)
        {
            if (printTable == null)
            {
                return;
            }

            ShowIndicator = true;

            _printActionEvent.Publish(new PrintActionEventArgs {
                    SelectedCategory = _selectedCategoryDto,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }
        #endregion
    }
}
