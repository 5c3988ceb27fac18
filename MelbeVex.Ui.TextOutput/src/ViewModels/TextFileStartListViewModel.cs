/*
 * Lets the user create a start list text file for the segment picked in the competition tree:
 * selection events store the segment, and the command sends its id to the text output hub.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ServiceContracts.TextOutput;

namespace MelbeVex.Ui.TextOutput.ViewModels
{
	public class TextFileStartListViewModel : ExtendedBaseViewModel
	{
		private readonly IHubProxy _textFileHub;

		private SegmentDto _selectedSegment;

		public DelegateCommand CommandCreateStartListTextFile { get; set; }

		public TextFileStartListViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
		{
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);

			_textFileHub = factory.GetTextOutputHub();

			// The predicate keeps the command disabled until a segment is stored, which the
			// handler relies on when it reads _selectedSegment.Id.
			CommandCreateStartListTextFile = new AutoCanExecuteCommand(OnCreateStartListTextFile, () => (_selectedSegment != null));
		}

		private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
		{
			// Each selection overwrites the stored segment, so the most recent tree selection is
			// the one used.
			_selectedSegment = args.SelectedSegment;
		}

		private async void OnCreateStartListTextFile()
		{
			var request = new CreateStartListTextFileRequest
			{
				SegmentIdentifier = new Identifier {Id = _selectedSegment.Id}
			};

			// The method name must match the hub method on the server exactly.
			await _textFileHub.Invoke("CreateStartListTextFile", request);
		}
	}
}
