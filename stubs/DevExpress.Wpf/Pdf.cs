// Stand-in for the DevExpress PDF viewer (DevExpress.Xpf.PdfViewer, DevExpress.Xpf.DocumentViewer) and
// its printer settings (DevExpress.Pdf). The viewer loads no document and cannot print here.
using System;
using System.Windows;
using System.Windows.Controls;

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
        private object documentSource;

        public bool AsyncDocumentLoad { get; set; } = true;

        public DevExpress.Xpf.DocumentViewer.ZoomMode ZoomMode { get; set; }

        public double ZoomFactor { get; set; } = 1;

        /// <summary>Raised once a document source is set.</summary>
        public event RoutedEventHandler DocumentLoaded;

        public object DocumentSource
        {
            get => documentSource;
            set
            {
                documentSource = value;
                if (value != null)
                    DocumentLoaded?.Invoke(this, new RoutedEventArgs());
            }
        }

        public void Print(DevExpress.Pdf.PdfPrinterSettings printerSettings, bool showPrintStatus)
        {
            throw new NotSupportedException("This viewer stand-in cannot print.");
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
