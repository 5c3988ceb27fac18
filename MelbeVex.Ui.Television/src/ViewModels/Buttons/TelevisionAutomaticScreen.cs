using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.Buttons
{
	/// <summary>
	///     Base view model for the automatic television screens that can be presented.
	/// </summary>
	[POCOViewModel]
	public abstract class TelevisionAutomaticScreen
    {
	    /// <summary>
		///     Signal R connection for the external televisions.
		/// </summary>
		private readonly IHubProxy _televisionControlHub;

        /// <summary>
        ///     Competition of the selected segment in view <see cref="Segment" />.
        /// </summary>
        protected CompetitionDto Competition;

        /// <summary>
        ///     The currently selected segment.
        /// </summary>
        protected SegmentDto Segment;

        /// <summary>
        ///     Gets the type of the screen.
        /// </summary>
        protected abstract Screen Screen { get; }

		/// <summary>
		///     Gets or sets if the view should be made visible.
		/// </summary>
		public virtual bool IsVisible { get; set; }

		/// <summary>
		///     Constructor
		/// </summary>
		/// <param name="eventAggregator">The prism event aggregator</param>
		/// <param name="factory">Factory to gain the required SignalR connections</param>
        protected TelevisionAutomaticScreen(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            // The subscription comes first, so Segment and Competition stay null until the first
            // tree selection event arrives.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
            _televisionControlHub = factory.GetTelevisionControlHub();
        }

        /// <summary>
		///     Determines if the button can send.
		///     Declared as virtual because DevExpress expects it.
		/// </summary>
		/// <returns>Whether or not the screen can be sent</returns>
		public virtual bool CanSend() => true;

	    /// <summary>
	    ///     Sends the screen.
	    /// </summary>
	    public async void Send()
	    {
		    // With no segment selected the request goes out with SegmentId 0; subclasses that need
		    // a segment block this through CanSend.
		    var request = new PresentAutomaticScreenRequest
		    {
			    Screen = Screen,
			    SegmentId = Segment?.Id ?? 0
		    };
		    // Fire and forget from the button; the button is not disabled while the call runs.
		    await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentAutomaticScreens), request);
	    }

	    /// <summary>
	    ///     Sets the visibility of the view..
	    /// </summary>
	    public virtual void SetVisibility() => IsVisible = true;

	    /// <summary>
	    ///     Handles the change of the selection in the tree view.
	    /// </summary>
	    /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs" /></param>
	    private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
		{
			// Both fields are replaced on every selection, including with null when the tree item
			// has no competition or segment.
			Competition = args.SelectedCompetition;
			Segment = args.SelectedSegment;
			
			// Subclasses can override SetVisibility to hide the button; the base always shows it.
			SetVisibility();
		}
	}
}
