/*
 * Keeps the segment from the latest tree selection and publishes a preview request for it when a
 * start list is printed. The selection handler writes the segment field that the print command's
 * CanExecute reads, so printing is only possible while a segment is selected. OnPrint first picks
 * the report category, then raises the indicator, then publishes the request.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.ViewModels
{
    /// <summary>
    /// Print area for start lists of the selected segment.
    /// </summary>
    public class PrintCompetitionStartListViewModel : PrintIndicationViewModel
    {
        #region Private Fields
        private readonly PrintActionEvent _printActionEvent;

        /// <summary>
        /// Overwritten on every selection change, including with null, which disables PrintCommand.
        /// </summary>
        private SegmentDto _selectedSegment;
        #endregion

        #region Public Properties

        public AutoCanExecuteCommand<PrintTable?> PrintCommand { get; }

        public bool IsLanrotroFeature { get; set; }
        #endregion

        public PrintCompetitionStartListViewModel(IEventAggregator eventAggregator, IPermissionProvider permissionProvider)
            : base(eventAggregator)
        {
            ReportCategory = ReportCategory.Start;

            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();

            // Reads the feature flag once at construction; later permission changes are not picked
            // up here.
            IsLanrotroFeature = permissionProvider.Permissions[PermissionForFeatureDto.TestImplementation];
            
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);

            // The command parameter names which table to print, so one command serves every
            // start-list table in the view.
            PrintCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrint,
                table => _selectedSegment != null);
        }

        #region Private Methods

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedSegment = args.SelectedSegment;
        }

        private void OnPrint(PrintTable? printTable)
        {
            // A missing table does nothing, leaving the indicator and report category unchanged.
            if (printTable == null)
            {
                return;
            }

            // The technical panel document is an officials report, so the category is switched for
            // the indicator to clear when it arrives.
            ReportCategory = printTable == PrintTable.IsuTechnicalPanel ? ReportCategory.Officials : ReportCategory.Start;

            ShowIndicator = true;

            // No competitor is picked in this area, so CompetitorId is always 0 and only the
            // segment identifies what to print.
            _printActionEvent.Publish(new PrintActionEventArgs {
                    CompetitorId = 0,
                    SelectedSegment = _selectedSegment,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Preview
                });
        }
        #endregion
    }
}
