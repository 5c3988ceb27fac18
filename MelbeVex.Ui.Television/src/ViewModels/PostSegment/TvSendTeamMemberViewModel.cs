using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Views.PostSegment;
using DevExpress.Mvvm;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
	/// <summary>
	///     ViewModel belonging to the TvSendTeamMember UserControl.
	/// </summary>
	/// <seealso cref="TvSendTeamMemberView" />
	public class TvSendTeamMemberViewModel : ViewModelBase
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        /// <summary>
        /// Null until a segment is selected; nothing is sent before that.
        /// </summary>
        private SegmentDto _segment;

        /// <summary>
        /// Gets a value indicating whether this instance is team event.
        /// </summary>
        public virtual bool IsTeamEvent { get; set; }

		/// <summary>
		///	   Command to present the victory ceremony medal.
		/// </summary>
        public ICommand CommandSend { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvSendTeamMemberView"/>
        public TvSendTeamMemberViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            // This button always asks for team members; the default of false in OnSendMedal does
            // not apply here.
            CommandSend = new DelegateCommand<Place?>(place => OnSendMedal(place, true));
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Is raised by the selection of an item in a competition tree.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/> describing the events</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
            // False for no competition and for individual competitions.
            IsTeamEvent = args.SelectedCompetition != null && args.SelectedCompetition.IsTeamCompetition;
        }

        private async void OnSendMedal(Place? medal, bool showTeamMember = false)
        {
            // A null place means the button supplied no parameter, so nothing is sent.
            if (!medal.HasValue || _segment == null) return;

            var request = new PresentVictoryCeremonyRequest
            {
	            ShowTeamMembers = showTeamMember,
	            PlaceToShow = medal.Value,
	            SegmentId = _segment.Id
            };

			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentVictoryCeremony), request);
        }
    }
}
