/*
 * Shows the names of the competition and segment selected in the tree view and sends a chosen
 * automatic screen for that segment to the television hub. The selection handler stores the
 * segment and updates both names, and OnSend reads that stored segment. A send does nothing until
 * a selection event has delivered a segment.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Television.Views.General;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Events;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels
{
	public class PreSegmentTelevisionControlViewModel : ExtendedBaseViewModel
	{
		/// <summary>
		///     Signal R connection for the external televisions.
		/// </summary>
		private readonly IHubProxy _televisionControlHub;

		/// <summary>
		/// Takes the screen to present as a nullable parameter, so one command can serve several
		/// buttons.
		/// </summary>
		public ICommand CommandSendToTv { get; }

        private string _competitionName;
		public string CompetitionName
		{
			get => _competitionName;
			set { _competitionName = value;RaisePropertyChanged(nameof(CompetitionName)); }
		}

		private string _segmentName;
		public string SegmentName
		{
			get => _segmentName;
			set { _segmentName = value; RaisePropertyChanged(nameof(SegmentName));}
		}
		
		private SegmentDto _segment;
		
		/// <summary>
		///     Constructor
		/// </summary>
		/// <param name="eventAggregator"></param>
		/// <param name="serviceFactory"></param>
		/// <see cref="GeneralView" />
		public PreSegmentTelevisionControlViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
		{
			_televisionControlHub = serviceFactory.GetTelevisionControlHub();
			// No CanExecute predicate, so the command stays enabled and OnSend does all the
			// checks.
			CommandSendToTv = new DelegateCommand<Screen?>(OnSend);

			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
		}

		private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
		{
					
			_segment = args.SelectedSegment;
			// A cleared selection sets both names to null, which empties the labels.
			SegmentName = _segment?.Name;
			CompetitionName = args.SelectedCompetition?.Name;
		}

		private async void OnSend(Screen? screen)
		{
			if (!screen.HasValue) return;

			// Nothing is sent while no segment is selected.
			if (_segment == null) return;
			var request = new PresentAutomaticScreenRequest
			{
				Screen = screen.Value,
				SegmentId = _segment.Id
			};
			// nameof keeps the invoked method name in step with the hub contract member.
			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentAutomaticScreens), request);
		}
	}
}
