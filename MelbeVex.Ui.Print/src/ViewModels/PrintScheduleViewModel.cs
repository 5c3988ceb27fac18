/*
 * Sends direct print requests for the time schedule of either the whole selected competition or
 * one selected segment. The competition comes from tree view selection events and the segment from
 * time schedule selection events. Each command can run only while its selection is set, and each
 * publishes a PrintActionEvent carrying the chosen table.
 */
namespace MelbeVex.Ui.Print.ViewModels
{
    using System.Linq;

    using MelbeVex.Ui.Infrastructure.BasicComponents;
    using MelbeVex.Ui.Infrastructure.Events;

    using Prism.Commands;
    using Prism.Events;

    using ServiceContracts.Events;
    using ServiceContracts.Events.Segments;
    using ServiceContracts.Print;
    using ServiceContracts.SignalR;

    public class PrintScheduleViewModel : PrintIndicationViewModel
    {
        private readonly PrintActionEvent _printActionEvent;

        private CompetitionDto _selectedCompetitionDto;

        private SegmentDto _selectedSegment;

        public AutoCanExecuteCommand<PrintTable?> PrintCompetitionReportCommand { get; }

        public AutoCanExecuteCommand<PrintTable?> PrintSegmentReportCommand { get; }

        public PrintScheduleViewModel(IEventAggregator eventAggregator)
            : base(eventAggregator)
        {
            ReportCategory = ReportCategory.TimeSchedule;
            _printActionEvent = eventAggregator.GetEvent<PrintActionEvent>();
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            // CanExecute ignores the table argument and checks only the selection; a table without
            // a value is handled inside the execute methods.
            PrintCompetitionReportCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrintCompetition, table => _selectedCompetitionDto != null);
            PrintSegmentReportCommand = new AutoCanExecuteCommand<PrintTable?>(OnPrintSegment, table => _selectedSegment != null);
            eventAggregator.GetEvent<TimeScheduleSelectionChangedEvent>().Subscribe(OnTimeScheduleSelectionChanged);
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // The selected segment is not cleared here; it changes only on the next time schedule
            // event.
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private void OnPrintCompetition(PrintTable? printTable)
        {
            // A parameter without a value prints nothing and leaves the indicator off.
            if (!printTable.HasValue)
            {
                return;
            }

            ShowIndicator = true;
            // Only the competition is filled in; the segment field is left unset.
            _printActionEvent.Publish(
                new PrintActionEventArgs
                {
                    SelectedCompetition = _selectedCompetitionDto,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Direct
                });
        }

        private void OnPrintSegment(PrintTable? printTable)
        {
            if (!printTable.HasValue)
            {
                return;
            }

            ShowIndicator = true;

            _printActionEvent.Publish(
                new PrintActionEventArgs
                {
                    SelectedSegment = _selectedSegment,
                    PrintTable = printTable.Value,
                    ActionType = PrintActionType.Direct
                });
        }

        private void OnTimeScheduleSelectionChanged(int segmentId)
        {
            // Searches the segments of every category of the selected competition for the id. The
            // result is null when no competition is selected or no segment matches, which disables
            // the segment command.
            var selectedSegment = _selectedCompetitionDto?.Categories.SelectMany(c => c.Segments).FirstOrDefault(s => s.Id.Equals(segmentId));
            _selectedSegment = selectedSegment;
        }
    }
}
