using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Views.RunSegment;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using DevExpress.Mvvm;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.RunSegment
{
	/// <summary>
	///     ViewModel for the television button to send the current team result.
	/// </summary>
	/// <seealso cref="TvRunSegmentSendTeamResultView" />
	public class TvRunSegmentSendCurrentTeamResultViewModel : ViewModelBase
	{
		/// <summary>
		///     Signal R connection for the external televisions.
		/// </summary>
		private readonly IHubProxy _televisionControlHub;

		/// <summary>
		/// Bound to the team result button, which is only visible for team competitions.
		/// </summary>
		public ICommand CommandSendToTv { get; }
        
        private CompetitionDto _competition;
        private bool _isVisible;
        private SegmentDto _segment;

		/// <summary>
		///     Gets or sets a value indicating whether this instance is visible.
		/// </summary>
		public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaisePropertyChanged();
            }
        }

		/// <summary>
		///     Constructor.
		/// </summary>
		/// <param name="eventAggregator"></param>
		/// <param name="serviceFactory"></param>
		/// <see cref="TvRunSegmentSendTeamResultView" />
		public TvRunSegmentSendCurrentTeamResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
		{
			_televisionControlHub = serviceFactory.GetTelevisionControlHub();
			// No CanExecute predicate, so the button stays enabled even when no segment is
			// selected.
			CommandSendToTv = new DelegateCommand(OnSendTeamResult);

			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
		}

		/// <summary>
		///     Sets the visibility based on the selected competition.
		/// </summary>
		public void SetVisibility() => IsVisible = _competition != null && _competition.IsTeamCompetition;

		/// <summary>
		///     Sends to tv.
		/// </summary>
		private async void OnSendTeamResult()
		{
			if (_segment == null)
				return;

			// A finished medal segment gets the medal layout; any other state, including an
			// unfinished medal segment, shows the plain team result.
			var screen = _segment.IsMedalSegment && _segment.SegmentStatus == ScheduleStatusDto.Finished
				? Screen.ResultsTeamMedal
				: Screen.TeamResult;

			// _segment is known to be set here, as a missing segment returns early above.
			var request = new PresentResultTeamRequest
			{
				Screen = screen,
				SegmentId = _segment.Id,
				WithHighlight = screen != Screen.ResultsTeamMedal
			};
			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentTeamResult), request);
        }

        /// <summary>
        ///     Handles the change in the tree view.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/></param>
        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _competition = args.SelectedCompetition;
            _segment = args.SelectedSegment;

            // Called after both fields are set, so visibility reflects the new competition.
            SetVisibility();
        }
	}
}
