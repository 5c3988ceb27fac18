using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Properties;
using MelbeVex.Ui.Television.Views.PostSegment;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using DevExpress.Mvvm;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
	/// <summary>
	///     View model for the television button to send the team result.
	/// </summary>
	/// <seealso cref="TvPostSegmentSendTeamResultView" />
	public class TvPostSegmentSendTeamResultViewModel : ViewModelBase
	{
		/// <summary>
		///     Signal R connection for the external televisions.
		/// </summary>
		private readonly IHubProxy _televisionControlHub;
		/// <summary>
		/// Set only on a selection change, so the label is null until the first event arrives.
		/// </summary>
		private string _buttonLabel;
		private SegmentDto _segment;
        /// <summary>
        /// Nullable because a selection without a competition passes null through; how the view
        /// shows null depends on its binding.
        /// </summary>
        private bool? _showSendButton;

        /// <summary>
        ///     Gets or sets the button label.
        /// </summary>
        public string ButtonLabel
        {
            get => _buttonLabel;
            set
            {
                _buttonLabel = value;
                RaisePropertyChanged();
            }
        }

        public ICommand CommandSend { get; }

        /// <summary>
        ///     Gets or sets whether the button to send the team result should be displayed.
        /// </summary>
        public bool? ShowSendButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="serviceFactory"></param>
        /// <see cref="TvPostSegmentSendTeamResultView" />
        public TvPostSegmentSendTeamResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
		{
			_televisionControlHub = serviceFactory.GetTelevisionControlHub();
			// No CanExecute predicate, so the handler itself ignores a send with no segment selected.
			CommandSend = new DelegateCommand(OnSendTeamResult);

			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        ///     Is called when the selection in the tree view changes.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs" /></param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
	        _segment = args.SelectedSegment;
	        // Null competition yields null and not false.
	        ShowSendButton = args.SelectedCompetition?.IsTeamCompetition;
	        // "== true" treats a null segment as a non-medal segment, so the label falls back to
	        // the intermediate result text.
	        ButtonLabel = _segment?.IsMedalSegment == true ? Resources.SendTeamResults : Resources.SendTeamIntermediateResult;
        }

        /// <summary>
        ///     Sends to tv.
        /// </summary>
        private async void OnSendTeamResult()
        {
	        if (_segment == null)
		        return;
	        var request = new PresentResultTeamRequest
			{
				Screen = _segment.IsMedalSegment? Screen.ResultsTeamMedal : Screen.TeamResult,
				SegmentId = _segment.Id,
				WithHighlight = false
			};
            await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentTeamResult), request);
        }
    }
}
