/*
 * View model for one section of print outputs, either a fixed kind from OutputSectionTypes or a
 * user-defined output group. Only the group constructor wires any behaviour. It tracks the
 * competition tree selection from TreeViewSelectionChangedEvent and enables the print-all command
 * only when that selection covers the levels of the group's outputs. The command publishes
 * PrintGroupedActionEvent. While a grouped print is running, IsPrintingGroupedOutputs keeps the
 * command disabled until a ProcessPdfEvent batch contains a response marked IsLast.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Print.Events;
using MelbeVex.Ui.Print.ViewModels;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Print;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace MelbeVex.Ui.Print.Helper
{
   public class OutputSection : ViewModelBase
   {
      private readonly OutputGroupDto _outputGroup;
      /// <summary>
      /// Only the group constructor sets this, so it stays null for fixed sections.
      /// </summary>
      protected readonly PrintGroupedActionEvent PrintAllActionEvent;
      /// <summary>
      /// Set when a grouped print starts and cleared by PdfChanged. The command's CanExecute reads
      /// it.
      /// </summary>
      private bool _isPrintingGroupedOutputs;

      private CategoryDto _selectedCategory;
      private CompetitionDto _selectedCompetition;
      private SegmentDto _selectedSegment;

      public ICommand CommandPrintAll { get; }

      /// <summary>
      /// Output selection is on for fixed sections and off for user-defined groups.
      /// </summary>
      public bool EnableOutputSelection => Type != OutputSectionTypes.OutputGroup;

      public bool IsPrintingGroupedOutputs
      {
         get => _isPrintingGroupedOutputs;
         set
         {
            _isPrintingGroupedOutputs = value;
            RaisePropertyChanged();
         }
      }

      /// <summary>
      /// A group shows its DTO name, which is null if the group is null. A fixed section shows
      /// Type.Description().
      /// </summary>
      public string Name => Type == OutputSectionTypes.OutputGroup ? _outputGroup?.Name : Type.Description();

      // OutputsOfGroup wenn Type zu Gruppe zeigt
      public List<OutputPrintViewModel> Outputs { get; }

      public OutputSectionTypes Type { get; }

      /// <summary>
      /// Konstruktor für fix definierte Output Gruppen.
      /// </summary>
      /// <param name="type">OutputType</param>
      public OutputSection(OutputSectionTypes type)
      {
         // Fixed sections subscribe to no events and leave CommandPrintAll and PrintAllActionEvent
         // null, so they have no print-all behaviour.
         Type = type;
         Outputs = new List<OutputPrintViewModel>();
      }

      /// <summary>
      /// Konstruktor für user-definierte Output Gruppen.
      /// </summary>
      public OutputSection(OutputGroupDto group, IEventAggregator eventAggregator)
      {
         // The group constructor needs a non-null group, because CheckPrintLevel and OnPrintAll
         // dereference _outputGroup.
         eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnCompetitionTreeSelectionChanged);
         eventAggregator.GetEvent<ProcessPdfEvent>().Subscribe(PdfChanged);

         PrintAllActionEvent = eventAggregator.GetEvent<PrintGroupedActionEvent>();
         _outputGroup = group;

         Type = OutputSectionTypes.OutputGroup;
         // The command's CanExecute is CheckPrintLevel combined with the not-printing flag.
         // PdfChanged clears the flag and then asks WPF to requery.
         Outputs = new List<OutputPrintViewModel>();

         //Commands
         CommandPrintAll = new DelegateCommand(OnPrintAll, () => CheckPrintLevel() && !IsPrintingGroupedOutputs);
      }

      /// <summary>
      /// Caches the latest tree selection. A null value counts as nothing selected at that level in
      /// CheckPrintLevel.
      /// </summary>
      protected void OnCompetitionTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
      {
         _selectedCompetition = args.SelectedCompetition;
         _selectedCategory = args.SelectedCategory;
         _selectedSegment = args.SelectedSegment;
      }

      /// <summary>
      /// Returns false when the group contains an output whose required selection is missing. A
      /// Competition-level output needs a segment, a Segment-level output needs a category, and an
      /// Association-level output needs a competition. Example: with a category but no segment
      /// selected, a group holding a Competition-level output cannot be printed.
      /// </summary>
      private bool CheckPrintLevel()
      {
         if (_selectedSegment == null)
         {
            // prüfen ob CompetitionLevel Output in der OutputGruppe vorhanden ist
            if (_outputGroup.Outputs.Any(o => o.OutputId.OutputLevel() == OutputLevel.Competition))
               return false;
         }

         if (_selectedCategory == null)
         {
            // prüfen ob SegmentLevel Output in der OutputGruppe vorhanden ist
            if (_outputGroup.Outputs.Any(o => o.OutputId.OutputLevel() == OutputLevel.Segment))
               return false;
         }

         if (_selectedCompetition == null)
         {
            // prüfen ob AssociationLevel Output in der OutputGruppe vorhanden ist
            if (_outputGroup.Outputs.Any(o => o.OutputId.OutputLevel() == OutputLevel.Association))
               return false;
         }

         // An empty group passes, and so does a group whose outputs have none of the three checked
         // levels.
         return true;
      }

      /// <summary>
      /// Sets the flag before publishing so the command is disabled until PdfChanged sees the last
      /// PDF. The current selection is sent as it is, nulls included.
      /// </summary>
      private void OnPrintAll()
      {
         IsPrintingGroupedOutputs = true;

         var args = new PrintGroupedEventArgs
         {
            SelectedSegment = _selectedSegment,
            SelectedCategory = _selectedCategory,
            SelectedCompetition = _selectedCompetition,
            OutputGroupId = _outputGroup.Id
         };

         PrintAllActionEvent.Publish(args);
      }

      private void PdfChanged(IList<CreatePdfResponse> pdfList)
      {
         foreach (var pdf in pdfList)
         {
            // Only a response flagged IsLast ends the grouped print. A batch without one leaves
            // the flag set. Each subscribed group section reacts to any such batch, whichever
            // group started it.
            if (!pdf.IsLast)
            {
               continue;
            }

            IsPrintingGroupedOutputs = false;
            // The property setter raises only PropertyChanged, so CanExecute must be re-queried
            // explicitly to re-enable the button.
            CommandManager.InvalidateRequerySuggested();
         }
      }
   }
}
