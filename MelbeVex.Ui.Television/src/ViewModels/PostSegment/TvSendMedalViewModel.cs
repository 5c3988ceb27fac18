using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Views.PostSegment;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
	/// <summary>
	///     ViewModel of the TvSendMedal UserControl.
	/// </summary>
	/// <seealso cref="TvSendMedalView" />
	public class TvSendMedalViewModel : BindableBase
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        private SegmentDto _selectedSegment;

		/// <summary>
		///	   Command to send the medal.
		/// </summary>
        public ICommand CommandSend { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvSendMedalView"/>
        public TvSendMedalViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
			_televisionControlHub = serviceFactory.GetTelevisionControlHub();
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
            // AutoCanExecuteCommand is created after the subscription; the order does not matter
            // because the handler only stores the segment.
            CommandSend = new AutoCanExecuteCommand<IVictoryCeremonySendTarget>(OnSendMedal);
        }

        /// <summary>
        /// Is raised by the selection of an item in a competition tree.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/> describing the events</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Null clears the selection; sending is skipped until a segment is selected again.
            _selectedSegment = args.SelectedSegment;
        }

        private async void OnSendMedal(IVictoryCeremonySendTarget target)
        {
            // The target holds both the medal and the competitor, so sending to a single
            // competitor needs no other state.
            if (target == null || _selectedSegment == null) return;
			var request = new PresentVictoryCeremonyRequest
			{
				ShowTeamMembers = false,
				PlaceToShow = target.Medal,
				SegmentId = _selectedSegment.Id,
				CompetitorId = target.CompetitorId
			};
			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentVictoryCeremony), request);
        }
    }
}
