using System.Windows;

namespace MelbeVex.Ui.Print.PreviewWindow
{
    public partial class PrintWindow : Window, IPrintView
    {
        public PrintWindow()
        {
            InitializeComponent();
        }
        public string PdfName { get; set; }

        public void ShowPdfView()
        {
            Title = PdfName;
            Show();
        }

        /// <summary>
        /// Explicit implementation that exposes the window's own loaded state to PrintListener.
        /// </summary>
        bool IPrintView.IsLoaded => IsLoaded;
    }
}
