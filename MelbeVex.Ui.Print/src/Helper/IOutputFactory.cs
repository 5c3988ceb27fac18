using MelbeVex.Ui.Print.ViewModels;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.Helper
{
   /// <summary>
   /// Creates output view models; each one has to be released through the matching Dispose
   /// overload.
   /// </summary>
   public interface IOutputFactory
   {
      OutputSinglePrintViewModel CreateSingle(PrintTable printTable);

      OutputPrintViewModel Create(PrintTable printTable);

      /// <summary>
      /// Disposes a given output view model (OutputSinglePrintViewModel).
      /// </summary>
      void Dispose(OutputSinglePrintViewModel output);

      /// <summary>
      /// Disposes a given output view model (OutputPrintViewModel).
      /// </summary>
      void Dispose(OutputPrintViewModel output);
   }
}
