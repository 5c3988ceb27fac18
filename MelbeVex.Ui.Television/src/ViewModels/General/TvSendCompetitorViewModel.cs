/*
 * Keeps the id of the segment currently selected in the competition tree and sends a chosen
 * competitor to the television hub for that segment.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Publisher;
using ServiceContracts.SignalR;
using ServiceContracts.Television;
using MelbeVex.Ui.Infrastructure.Events;
using System.Windows.Input;

namespace MelbeVex.Ui.Television.ViewModels.General
{
    public class TvSendCompetitorViewModel : BindableBase
    {
        private readonly IHubProxy _televisionControlHub;

        public TvSendCompetitorViewModel(IServiceFactory serviceFactory, IEventAggregator eventAggregator)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            CommandSend = new DelegateCommand<CompetitorItem>(OnSendCompetitor);
            // Every tree selection overwrites SegmentId. When no segment is selected, SegmentId
            // falls back to 0 instead of keeping the previous value.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(args =>
            {
                SegmentId = args.SelectedSegment?.Id ?? 0;
            });
        }

        public ICommand CommandSend { get; }

        protected int SegmentId;

        /// <summary>
        /// Expects a CompetitorItem as the command parameter. It sends whatever SegmentId holds at
        /// that moment, which may be 0 because the command has no CanExecute guard.
        /// </summary>
        private async void OnSendCompetitor(CompetitorItem competitor)
        {
            var request = new PresentIndividualAthleteRequest()
            {
                SegmentId = SegmentId,
                CompetitorIdentifier = competitor.CompetitorId
            };

            await _televisionControlHub.Invoke("PresentIndividualAthlete", request);
        }
    }
}
