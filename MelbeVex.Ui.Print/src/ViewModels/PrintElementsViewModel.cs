/*
 * On each print, it finds the competition to report on by asking the competition hub for the
 * current settings and then for those settings' competition list. It then publishes a results
 * preview request on the print action event. The category is the first one in that competition
 * whose type equals SelectedCategoryType, which the view sets. Unlike the entry and officials view
 * models, it does not follow the tree selection, and its commands have no can-execute condition.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Print;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Print.ViewModels
{
    public class PrintElementsViewModel : PrintIndicationViewModel
    {
        #region Private Fields

        private readonly IHubProxy _competitionHub;
        private readonly PrintActionEvent _printActionEvent;

        private CategoryDto _selectedCategory;
        private CategoryTypeDto _selectedCategoryType;

        private CompetitionDto _selectedCompetition;
        
        #endregion

        #region Public Properties

        public AutoCanExecuteCommand<PrintTable?> PrintByCategoryTypeCommand { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintCommand { get; }

        public CategoryTypeDto SelectedCategoryType
        {
            get => _selectedCategoryType;
            set
            {
                _selectedCategoryType = value;
                RaisePropertyChanged(nameof(SelectedCategoryType));
            }
        }
        #endregion

        public PrintElementsViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
            : base(eventAggregator)
        {
            ReportCategory = ReportCategory.Results;

            _competitionHub = serviceFactory.GetCompetitionOnlyHub();
            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();

            // Both commands share OnPrint and differ only in the table the view passes.
            PrintCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint);
            PrintByCategoryTypeCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint);
        }

        #region Private Methods

        /// <summary>
        /// The hub lookup runs before the null checks, so even a call without a table makes both
        /// hub requests, and this method does not handle exceptions from those calls.
        /// </summary>
        private async void OnPrint(PrintTable? printTable)
        {
            await SetCompetitionAndCategory();

            // When no current settings exist, the fields keep their values from an earlier call,
            // so this check only catches an empty competition list or a competition that was never
            // found.
            if (printTable == null || _selectedCompetition == null)
            {
                return;
            }

            ShowIndicator = true;

            _printActionEvent.Publish(new PrintActionEventArgs {
                    SelectedCategory = printTable == PrintTable.ResultsForEntryOfMarks ? null : _selectedCategory,
                    SelectedCompetition = _selectedCompetition,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }

        private async Task SetCompetitionAndCategory()
        {
            //get current settingsId
            var competitionSettingsResponse = await _competitionHub.Invoke<GetCompetitionSettingsResponse>(nameof(CompetitionHubMethods.GetCompetitionSettings), new Request());

            // Only settings flagged IsCurrent count, and if several are flagged the first one
            // wins.
            var competitionSettings =
                competitionSettingsResponse.Settings.FirstOrDefault(s =>
                    s.IsCurrent);
            if (competitionSettings == null)
            {
                return;
            }

            //competition list request
            var request = new GetCompetitionListRequest {
                    SettingsId = competitionSettings.SettingsId.Id
                };

            //get competition list
            var response = await _competitionHub.Invoke<GetCompetitionListResponse>(nameof(CompetitionHubMethods.GetCompetitionList), request);

            // Only the first competition of the list is used, and the category search is skipped
            // when there is none.
            _selectedCompetition = response.Competitions.FirstOrDefault();
            _selectedCategory = _selectedCompetition?.Categories.FirstOrDefault(c=>c.Type.Equals(SelectedCategoryType));
        }

        #endregion
    }
}
