/*
 * A WPF window that shows the preview view model. ShowPdfView uses PdfName as the title and then
 * shows the window.
 */
using System.Windows;
using MelbeVex.Ui.Print.ViewModels;

namespace MelbeVex.Ui.Print.PreviewWindow
{
    public partial class PrintWindow : Window, IPrintView
    {
        public PrintWindow(PrintPreviewPdfViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
        public string PdfName { get; set; }

        public void ShowPdfView()
        {
            Title = PdfName;
            Show();
        }

        /// <summary>
        /// Exposes WPF's IsLoaded so PrintListener can tell when the window has been closed.
        /// </summary>
        bool IPrintView.IsLoaded => IsLoaded;
    }
}
