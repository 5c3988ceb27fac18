/*
 * Exposes print commands for segment, category and competition reports. Executing one turns on the
 * busy indicator and publishes a PrintActionEvent with a Direct action type, carrying the report
 * table and the current selection. The selection comes from TreeViewSelectionChangedEvent and is
 * stored in three fields; each command's can-execute check reads those fields, so a command is
 * enabled only when the selection its report needs is present. Creating the result book goes
 * straight to the print hub instead of the event.
 */
namespace MelbeVex.Ui.Print.ViewModels {
    using System;
    using Infrastructure.BasicComponents;
    using Infrastructure.Events;
    using Prism.Commands;
    using Prism.Events;
    using ServiceContracts;
    using ServiceContracts.Events;
    using ServiceContracts.Events.Categories;
    using ServiceContracts.Events.Segments;
    using ServiceContracts.Print;
    using ServiceContracts.SignalR;
    using ServiceContracts.Settings;

    public class PrintRunSegmentViewModel : PrintIndicationViewModel {
        #region Fields

        /// <summary>
        /// Fetched once here and reused by every command, so all print requests from this view go
        /// through the same event instance.
        /// </summary>
        private readonly PrintActionEvent _printActionEvent;
        private readonly IHubProxy _printHub;
        /// <summary>
        /// Read by the commands when they execute, not when they are created. Each field stays null
        /// until the first tree selection arrives.
        /// </summary>
        private bool _isTeamEvent;
        private CategoryDto _selectedCategoryDto;
        private CompetitionDto _selectedCompetitionDto;
        private SegmentDto _selectedSegmentDto;

        public PrintRunSegmentViewModel(IServiceFactory factory, IEventAggregator eventAggregator) : base(eventAggregator) {
            // Tags this view for the base class as holding segment reports.
            ReportCategory = ReportCategory.SegmentReports;
            _printHub      = factory.GetPrintHub();
            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                           .Subscribe(HandleTreeViewSelectionChangedEvent);

            // The helper chosen for each command fixes which selection it needs and what it sends.
            // The plain helper sends only the segment and needs a segment.
            JudgesDetailsPerSkater = AutoCanExecuteCommand(PrintTable.JudgesDetailsPerSkater);

            JudgesDetailsPerSkaterGrayBar = AutoCanExecuteCommand(PrintTable.JudgesDetailsPerSkaterGrayBarWithoutReferee);
            SegmentResults                = AutoCanExecuteCommand(PrintTable.SegmentResults);
            ResultDetail                  = AutoCanExecuteCommand(PrintTable.SkaterResult);
            // Category commands send only the category and are enabled only with a category
            // selected.
            NewPersonalBest               = AutoCanExecuteCommandCategory(PrintTable.NewPersonalBest);
            NewSeasonBest                 = AutoCanExecuteCommandCategory(PrintTable.NewSeasonBest);
            // Segment-helper commands send competition, category and segment together, but need
            // only the segment to be enabled.
            Results                       = AutoCanExecuteCommandSegment(PrintTable.Results);
            MedalLists                    = AutoCanExecuteCommandCategory(PrintTable.MedalList);
            // Competition commands send only the competition and need only a competition selected.
            MedalListsByEvent             = AutoCanExecuteCommandCompetition(PrintTable.MedalListByEvent);
            MedalStandings                = AutoCanExecuteCommandCompetition(PrintTable.MedalStandings);
            FigureSkatingMedalStandings   = AutoCanExecuteCommandCompetition(PrintTable.FigureSkatingMedalStandings);
            // The team result needs a segment and a selected competition whose IsTeamCompetition
            // is true.
            ResultsTeamEvent              = AutoCanExecuteCommandTeamResult(PrintTable.TeamResult);
            OacJudgesDetailsPerSkater     = AutoCanExecuteCommandSegment(PrintTable.OacJudgesDetailsPerSkater);

            OacJudgesDetailsPerSkaterNoReferee = AutoCanExecuteCommandSegment(PrintTable.OacJudgesDetailsPerSkaterNoReferee);

            OacTechnicalElements             = AutoCanExecuteCommandSegment(PrintTable.OacTechnicalElements);
            OacProgramComponents             = AutoCanExecuteCommandSegment(PrintTable.OacProgramComponents);
            OacProgramComponentsStatistics1  = AutoCanExecuteCommandSegment(PrintTable.OacProgramComponentsStatistics1);
            OacProgramComponentsStatistics1NoReferee = AutoCanExecuteCommandSegment(PrintTable.OacProgramComponentsStatistics1NoRefree);
            OacProgramComponentsStatistics2  = AutoCanExecuteCommandSegment(PrintTable.OacProgramComponentsStatistics2);

            OacProgramComponentsStatistics2NoReferee =
                AutoCanExecuteCommandSegment(PrintTable.OacProgramComponentsStatistics2NoRefree);

            OacProgramComponentsStatistics3 = AutoCanExecuteCommandSegment(PrintTable.OacProgramComponentsStatistics3);
            OacListOfJudges                 = AutoCanExecuteCommandSegment(PrintTable.OacListOfJudges);

            // The table arrives as the command parameter. The command is enabled whenever a
            // segment is selected, whatever the parameter, and OnPrint ignores a null table.
            PrintCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint, table => _selectedSegmentDto != null);
            // The result book needs a competition, which OnCreateResultBook reads the id from.
            CreateResultBook = new AutoCanExecuteCommand(OnCreateResultBook, () => _selectedCompetitionDto != null);
        }

        #endregion Fields
        /// <summary>
        /// Each call captures its own printTable, so every command publishes its own report, while
        /// the selection is read at execution time. The payload carries the segment only, and the
        /// command is enabled only while one is selected.
        /// </summary>
        private AutoCanExecuteCommand AutoCanExecuteCommand(PrintTable printTable) {
            return new AutoCanExecuteCommand(() => {
                                                 ShowIndicator = true;
                                                 _printActionEvent.Publish(new PrintActionEventArgs {
                                                                                                        SelectedSegment = _selectedSegmentDto,
                                                                                                        PrintTable      = printTable,
                                                                                                        ActionType      = PrintActionType.Direct
                                                                                                    });
                                             }, () => _selectedSegmentDto != null);
        }

        /// <summary>
        /// Same pattern for category reports: the category is the only selection sent and the one
        /// the command needs.
        /// </summary>
        private AutoCanExecuteCommand AutoCanExecuteCommandCategory(PrintTable printTable) {
            return new AutoCanExecuteCommand(() => {
                                                 ShowIndicator = true;
                                                 _printActionEvent.Publish(new PrintActionEventArgs {
                                                                                                        SelectedCategory = _selectedCategoryDto,
                                                                                                        PrintTable       = printTable,
                                                                                                        ActionType       = PrintActionType.Direct
                                                                                                    });
                                             }, () => _selectedCategoryDto != null);
        }

        /// <summary>
        /// Same pattern for competition-wide reports: only the competition is sent and required.
        /// </summary>
        private AutoCanExecuteCommand AutoCanExecuteCommandCompetition(PrintTable printTable) {
            return new AutoCanExecuteCommand(() => {
                                                 ShowIndicator = true;
                                                 _printActionEvent.Publish(new PrintActionEventArgs {
                                                                                                        SelectedCompetition = _selectedCompetitionDto,
                                                                                                        PrintTable          = printTable,
                                                                                                        ActionType          = PrintActionType.Direct
                                                                                                    });
                                             }, () => _selectedCompetitionDto != null);
        }

        /// <summary>
        /// Sends all three selections, any of which may be null apart from the segment, which the
        /// enable check requires.
        /// </summary>
        private DelegateCommand AutoCanExecuteCommandSegment(PrintTable printTable) {
            return new AutoCanExecuteCommand(() => {
                                                 ShowIndicator = true;
                                                 _printActionEvent.Publish(new PrintActionEventArgs {
                                                                                                        SelectedCompetition = _selectedCompetitionDto,
                                                                                                        SelectedCategory    = _selectedCategoryDto,
                                                                                                        SelectedSegment     = _selectedSegmentDto,
                                                                                                        PrintTable          = printTable,
                                                                                                        ActionType          = PrintActionType.Direct
                                                                                                    });
                                             }, () => _selectedSegmentDto != null);
        }

        /// <summary>
        /// Sends competition and segment but no category. For example, a selected segment in a
        /// competition that is not a team competition leaves this command disabled.
        /// </summary>
        private DelegateCommand AutoCanExecuteCommandTeamResult(PrintTable printTable) {
            return new AutoCanExecuteCommand(() => {
                                                 ShowIndicator = true;
                                                 _printActionEvent.Publish(new PrintActionEventArgs {
                                                                                                        SelectedCompetition = _selectedCompetitionDto,
                                                                                                        SelectedSegment     = _selectedSegmentDto,
                                                                                                        PrintTable          = printTable,
                                                                                                        ActionType          = PrintActionType.Direct
                                                                                                    });
                                             }, () => _selectedSegmentDto != null && _selectedCompetitionDto != null && _selectedCompetitionDto.IsTeamCompetition);
        }

        #region Properties

        public DelegateCommand CreateResultBook { get; }
        public DelegateCommand FigureSkatingMedalStandings { get; }

        /// <summary>
        /// Recomputed on every selection change; it is true only when a competition is selected and
        /// marked as a team competition.
        /// </summary>
        public bool IsTeamEvent {
            get => _isTeamEvent;

            set {
                _isTeamEvent = value;
                RaisePropertyChanged("IsTeamEvent");
            }
        }

        public DelegateCommand JudgesDetailsPerSkater { get; }
        public DelegateCommand JudgesDetailsPerSkaterGrayBar { get; }
        public DelegateCommand MedalLists { get; }
        public DelegateCommand MedalListsByEvent { get; }
        public DelegateCommand MedalStandings { get; }
        public DelegateCommand NewPersonalBest { get; }
        public DelegateCommand NewSeasonBest { get; }
        public DelegateCommand OacJudgesDetailsPerSkater { get; }
        public DelegateCommand OacJudgesDetailsPerSkaterNoReferee { get; }
        public DelegateCommand OacListOfJudges { get; }
        public DelegateCommand OacProgramComponents { get; }
        public DelegateCommand OacProgramComponentsStatistics1 { get; }
        public DelegateCommand OacProgramComponentsStatistics1NoReferee { get; }
        public DelegateCommand OacProgramComponentsStatistics2 { get; }
        public DelegateCommand OacProgramComponentsStatistics2NoReferee { get; }
        public DelegateCommand OacProgramComponentsStatistics3 { get; }
        public DelegateCommand OacTechnicalElements { get; }
        public AutoCanExecuteCommand<PrintTable?> PrintCommand { get; }
        public DelegateCommand ResultDetail { get; }
        public DelegateCommand Results { get; }
        public DelegateCommand ResultsTeamEvent { get; }
        public DelegateCommand SegmentResults { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// All three selections are replaced together, so a null in the arguments clears that
        /// level. Commands pick up the new values on their next can-execute check or execution.
        /// </summary>
        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args) {
            _selectedSegmentDto   = args.SelectedSegment;
            _selectedCategoryDto  = args.SelectedCategory;
            _selectedCompetitionDto = args.SelectedCompetition;
            IsTeamEvent           = _selectedCompetitionDto != null && _selectedCompetitionDto.IsTeamCompetition;
        }

        /// <summary>
        /// The competition id is read without a null check; the command's can-execute keeps this
        /// from running without a competition. The hub's response is not inspected, and the busy
        /// indicator is not turned on.
        /// </summary>
        private async void OnCreateResultBook() {
            var request = new CreateResultBookRequest {
                                                          CompetitionEventId = new Identifier {
                                                                                                  Id = _selectedCompetitionDto.Id
                                                                                              }
                                                      };
            try {
                await _printHub.Invoke<Response>("CreateResultBook", request);
            } catch (Exception) {
                // The result book is not created when the hub cannot be reached or the call fails.
            }
        }

        /// <summary>
        /// Does what the plain helper does, but with the table chosen by the parameter: only the
        /// segment is sent, and a null table publishes nothing.
        /// </summary>
        private void OnPrint(PrintTable? printTable) {
            if (!printTable.HasValue) {
                return;
            }

            ShowIndicator = true;
            _printActionEvent.Publish(new PrintActionEventArgs {
                                                                   SelectedSegment = _selectedSegmentDto,
                                                                   PrintTable      = printTable.Value,
                                                                   ActionType      = PrintActionType.Direct
                                                               });
        }

        #endregion Methods
    }
}
