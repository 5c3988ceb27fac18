// Stand-in for the DevExpress PDF viewer (DevExpress.Xpf.PdfViewer, DevExpress.Xpf.DocumentViewer) and
// its printer settings (DevExpress.Pdf). The viewer takes its document source and zoom through
// bindings, as views bind them; it draws no document. Printing hands the document's bytes to the
// print queue stand-in (stubs/RawPrint), once for each copy, under the print file's name.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/pdf", "DevExpress.Xpf.PdfViewer")]

namespace DevExpress.Xpf.DocumentViewer
{
    public enum ZoomMode
    {
        Custom,
        ActualSize,
        FitToWidth,
        FitToVisible,
        PageLevel
    }
}

namespace DevExpress.Pdf
{
    public enum PdfPrintScaleMode
    {
        ActualSize,
        Fit,
        CustomScale
    }

    public class PdfPrinterSettings
    {
        public PdfPrinterSettings()
            : this(new System.Drawing.Printing.PrinterSettings())
        {
        }

        public PdfPrinterSettings(System.Drawing.Printing.PrinterSettings settings)
        {
            Settings = settings;
        }

        public System.Drawing.Printing.PrinterSettings Settings { get; }

        public PdfPrintScaleMode ScaleMode { get; set; }
    }
}

namespace DevExpress.Xpf.PdfViewer
{
    public class DXScrollViewer : ScrollViewer
    {
    }

    public class PdfViewerControl : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty =
            DependencyProperty.Register(nameof(DocumentSource), typeof(object), typeof(PdfViewerControl),
                new PropertyMetadata(null, (d, e) => ((PdfViewerControl)d).OnDocumentSourceChanged(e.NewValue)));

        public static readonly DependencyProperty ZoomModeProperty =
            DependencyProperty.Register(nameof(ZoomMode), typeof(DevExpress.Xpf.DocumentViewer.ZoomMode), typeof(PdfViewerControl), null);

        public static readonly DependencyProperty ZoomFactorProperty =
            DependencyProperty.Register(nameof(ZoomFactor), typeof(double), typeof(PdfViewerControl), new PropertyMetadata(1d));

        /// <summary>
        /// AsyncDocumentLoad has no effect here: DocumentLoaded fires synchronously as soon as a
        /// non-null DocumentSource is set.
        /// </summary>
        public bool AsyncDocumentLoad { get; set; } = true;

        public DevExpress.Xpf.DocumentViewer.ZoomMode ZoomMode
        {
            get => (DevExpress.Xpf.DocumentViewer.ZoomMode)GetValue(ZoomModeProperty);
            set => SetValue(ZoomModeProperty, value);
        }

        public double ZoomFactor
        {
            get => (double)GetValue(ZoomFactorProperty);
            set => SetValue(ZoomFactorProperty, value);
        }

        /// <summary>Raised once a document source is set.</summary>
        public event RoutedEventHandler DocumentLoaded;

        public object DocumentSource
        {
            get => GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        private void OnDocumentSourceChanged(object value)
        {
            if (value != null)
                DocumentLoaded?.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Ignores showPrintStatus and the ScaleMode setting and sends the raw bytes, whereas
        /// DevExpress renders the pages and scales them for the printer.
        /// </summary>
        public void Print(DevExpress.Pdf.PdfPrinterSettings printerSettings, bool showPrintStatus)
        {
            var settings = printerSettings.Settings;
            // Only a Stream source works here; a file path, Uri or byte array source, which
            // DevExpress accepts, fails this cast.
            var stream = (System.IO.Stream)DocumentSource;
            for (var copy = 0; copy < Math.Max((int)settings.Copies, 1); copy++)
                new RawPrint.Printer().PrintRawStream(settings.PrinterName, stream, settings.PrintFileName, false);
        }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        public static T FindParentObject<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null && !(child is T))
                child = System.Windows.Media.VisualTreeHelper.GetParent(child);
            return (T)child;
        }
    }
}
