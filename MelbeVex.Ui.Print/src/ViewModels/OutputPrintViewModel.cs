using DevExpress.Mvvm;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Print.ViewModels
{
    /// <summary>
    /// One output of a section: the report table it prints. The single print view model adds the
    /// selection, version and print commands.
    /// </summary>
    public class OutputPrintViewModel : ViewModelBase
    {
        public OutputPrintViewModel(PrintTable printTable)
        {
            Type = printTable;
        }

        public PrintTable Type { get; }
    }
}
