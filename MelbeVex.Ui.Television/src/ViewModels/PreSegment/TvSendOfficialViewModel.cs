using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Views.PreSegment;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PreSegment
{
	/// <summary>
	///     ViewModel of the TvSendOfficial UserControl.
	/// </summary>
	/// <seealso cref="TvSendOfficialView" />
	public class TvSendOfficialViewModel : BindableBase
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        /// <summary>
        /// Null until a segment is picked in the tree; a competition-only selection clears it
        /// again.
        /// </summary>
        private SegmentDto _selectedSegment;

		/// <summary>
		///	   Command to send the individual official information.
		/// </summary>
        public ICommand CommandSendOfficial { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvSendOfficialView"/>
        public TvSendOfficialViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            // The command parameter is the official identifier chosen in the view.
            CommandSendOfficial = new DelegateCommand<Identifier>(OnSendOfficial);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Is raised by the selection of an item in a competition tree.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/> describing the events</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Only the segment is kept; the competition from the event is not needed for this
            // request.
            _selectedSegment = args.SelectedSegment;
        }

        private async void OnSendOfficial(Identifier official)
        {
            // Do nothing if no official is selected.
            if (official == null || _selectedSegment == null) return;

            // Both guards above ensure that official and segment are not null here.
            var request = new PresentIndividualOfficialsRequest
            {
	            PersonIdentifier = official.Id,
	            SegmentId = _selectedSegment.Id
            };

			// async void: an exception from the hub call is not observed by the button and
			// surfaces on the dispatcher.
			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentIndividualOfficials), request);
        }
    }
}
