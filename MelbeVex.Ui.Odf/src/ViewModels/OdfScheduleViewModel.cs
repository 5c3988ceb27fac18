/*
 * Asks the ODF hub to create a schedule-update message for the segment picked in the time
 * schedule. Tree selection events store the competition. Time-schedule selection events then look
 * up the segment by id across all of that competition's categories. CommandScheduleUpdate is
 * enabled only while that lookup has found a segment.
 */
using System.Linq;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfScheduleViewModel : BindableBase
    {
        private readonly IHubProxy _odfHub;
        private CompetitionDto _selectedCompetitionDto;
        private SegmentDto _selectedSegment;

        public DelegateCommand CommandScheduleUpdate { get; set; }

        public OdfScheduleViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            // Enabled only while _selectedSegment is non-null, which depends on the lookup in
            // OnTimeScheduleSelectionChanged.
            CommandScheduleUpdate = new AutoCanExecuteCommand(OnScheduleUpdate, () => _selectedSegment != null);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            eventAggregator.GetEvent<TimeScheduleSelectionChangedEvent>().Subscribe(OnTimeScheduleSelectionChanged);

            _odfHub = factory.GetOdfHub();
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Only stored for later segment lookups. Changing the tree selection does not clear a
            // segment found earlier.
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private async void OnScheduleUpdate()
        {
            var input = new CreateSegmentOdfRequest
            {
                SegmentIdentifier = new Identifier
                {
                    Id = _selectedSegment.Id
                },
                MessageType = OdfTableSegment.Schedule_Update
            };

            // The returned Response is not inspected.
            await _odfHub.Invoke<Response>("CreateSegmentOdf", input);
        }

        private void OnTimeScheduleSelectionChanged(int segmentId)
        {
            var competitionDto = _selectedCompetitionDto;
            // Flattens every category's segments and takes the first with the matching id. For
            // example, id 7 under the second category is found. If no competition is stored or no
            // id matches, the result is null and the command is disabled.
            var selectedSegment = competitionDto?.Categories.SelectMany(c => c.Segments).FirstOrDefault(s => s.Id.Equals(segmentId));

            _selectedSegment = selectedSegment;
        }
    }
}
