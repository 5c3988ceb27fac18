/*
 * Tracks the competition and category picked in the competition tree and turns two print commands
 * into preview requests published on the print action event. Every tree change overwrites both
 * fields, and each command's can-execute check needs its own field to be set. Running a command
 * picks a report category, turns on the busy indicator and publishes the request. The base class
 * turns the indicator off when PDF generation reports a table that fits that category.
 */
using System;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.ViewModels
{
    public class PrintCompetitionEntryViewModel : PrintIndicationViewModel
    {
        #region Private Fields
        private readonly PrintActionEvent _printActionEvent;

        private ServiceContracts.Events.Categories.CategoryDto _selectedCategoryDto;
        private ServiceContracts.Events.CompetitionDto _selectedCompetitionDto;
        #endregion

        #region Public Properties

        public AutoCanExecuteCommand<PrintTable?> PrintCategoryReportCommand { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintCompetitionReportCommand { get; }

        #endregion

        public PrintCompetitionEntryViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            // This is only the starting value; each print call picks it again just before showing
            // the indicator.
            ReportCategory = ReportCategory.Entry;

            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();
            // Both fields are replaced on every tree change, even with null, and a null field
            // disables the matching command.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            
            PrintCategoryReportCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrintCategory,
                table => _selectedCategoryDto != null);

            PrintCompetitionReportCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrintCompetition,
                table => _selectedCompetitionDto != null);
        }

        #region Private Methods
        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCategoryDto = args.SelectedCategory;
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private void OnPrintCategory(PrintTable? printTable)
        {
            if (printTable == null)
            {
                return;
            }

            // The base class clears the indicator only for a finished table whose category equals
            // this value or is Part. This choice therefore decides which PDF completion ends the
            // busy state.
            ReportCategory = printTable == PrintTable.AccountingForm ? ReportCategory.Results : ReportCategory.Entry;

            ShowIndicator = true;

            _printActionEvent.Publish(new PrintActionEventArgs {
                    SelectedCompetition = _selectedCompetitionDto,
                    SelectedCategory = _selectedCategoryDto,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }

        private void OnPrintCompetition(PrintTable? printTable)
        {
            if (printTable == null)
            {
                return;
            }

            ReportCategory = printTable == PrintTable.AccountingForm ? ReportCategory.Results : ReportCategory.Entry;

            ShowIndicator = true;

            // No category is sent here, unlike the category report, so the request names only the
            // competition.
            _printActionEvent.Publish(new PrintActionEventArgs {
                    SelectedCompetition = _selectedCompetitionDto,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }
        #endregion
    }
}
