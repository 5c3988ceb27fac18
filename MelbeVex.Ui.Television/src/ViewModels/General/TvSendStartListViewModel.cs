using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Television.ViewModels.Buttons;
using MelbeVex.Ui.Television.Views.General;

namespace MelbeVex.Ui.Television.ViewModels.General
{
	/// <summary>
	///     ViewModel for the television button to send the startlist.
	/// </summary>
	/// <seealso cref="TvSendStartListView" />
	public class TvSendStartListViewModel : TelevisionAutomaticScreen
	{
        /// <inheritdoc />
		protected override Screen Screen => Screen.StartList;

        /// <inheritdoc />
		public TvSendStartListViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) : base(eventAggregator, serviceFactory)
		{
		}

		/// <inheritdoc />
		public override bool CanSend() => Segment?.Id > 0;
    }
}
