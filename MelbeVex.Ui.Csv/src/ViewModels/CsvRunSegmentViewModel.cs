/*
 * View-model behind the CSV run-segment view. It tracks the segment chosen in the competition tree
 * via an aggregated event, and offers a command that asks the CSV hub to create an OAC CSV for
 * that segment.
 */
using Prism.Commands;
using Prism.Events;

using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Infrastructure.Events;
using ServiceContracts.SignalR;
using ServiceContracts.Csv;
using ServiceContracts.Events.Segments;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Csv.ViewModels
{
   public class CsvRunSegmentViewModel : ExtendedBaseViewModel
   {
      private readonly IHubProxy _csvHub;
      public DelegateCommand CommandCreateOacCsv { get; set; }

      /// <summary>
      /// Set from each tree-selection event and null until the first one arrives.
      /// </summary>
      private SegmentDto _selectedSegment;

      public CsvRunSegmentViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
      {
         eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);

         _csvHub = factory.GetCsvHub();

         // The null check is the can-execute predicate, so the command stays disabled until a
         // segment has been selected.
         CommandCreateOacCsv = new AutoCanExecuteCommand(OnCreateOacCsv, () => _selectedSegment != null);
      }
      
      private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
      {
         _selectedSegment = args.SelectedSegment;
      }

      private async void OnCreateOacCsv()
      {
         // The request carries only the segment's Id, and the hub method is invoked by name with
         // the request as its sole argument.
         var req = new CreateSegmentOacCsvRequest
                   {
                      SegmentIdentifier = new Identifier {Id = _selectedSegment.Id},
                   };
         await _csvHub.Invoke("CreateSegmentOacCsv", new object[] { req });
      }
   }
}
