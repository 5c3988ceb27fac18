using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Television.ViewModels.Buttons;
using MelbeVex.Ui.Television.Views.PreSegment;

namespace MelbeVex.Ui.Television.ViewModels.PreSegment
{
	/// <summary>
	///     View model for the television button to send the judges.
	/// </summary>
	/// <seealso cref="TvSendJudgesView" />
	public class TvSendJudgesViewModel : TelevisionAutomaticScreen
	{
        /// <inheritdoc />
		protected override Screen Screen => Screen.Judges;

        /// <inheritdoc />
		public TvSendJudgesViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) : base(eventAggregator, serviceFactory)
		{
		}

		/// <inheritdoc />
		public override bool CanSend() => Segment?.Id != null && Segment.Id != 0;
	}
}
