// Stand-in for org.pdfclown.files.File and org.pdfclown.documents (org.pdfclown is not served):
// a PDF opened from bytes, its document and its pages, read through PdfPig.
using System;
using UglyToad.PdfPig;

namespace org.pdfclown.files
{
    public sealed class File : IDisposable
    {
        private readonly PdfDocument _pdf;

        public File(bytes.IInputStream stream)
        {
            _pdf = PdfDocument.Open(stream.ToByteArray());
            Document = new documents.Document(_pdf);
        }

        public documents.Document Document { get; }

        public void Dispose()
        {
            _pdf.Dispose();
        }
    }
}

namespace org.pdfclown.documents
{
    public class Document
    {
        internal Document(PdfDocument pdf)
        {
            Pages = new Pages(pdf);
        }

        public Pages Pages { get; }
    }

    public class Pages
    {
        private readonly PdfDocument _pdf;

        internal Pages(PdfDocument pdf)
        {
            _pdf = pdf;
        }

        public int Count => _pdf.NumberOfPages;

        /// <summary>Zero-based, as org.pdfclown counts pages.</summary>
        public Page this[int index] => new Page(_pdf.GetPage(index + 1));
    }

    public class Page
    {
        internal Page(UglyToad.PdfPig.Content.Page content)
        {
            Content = content;
        }

        internal UglyToad.PdfPig.Content.Page Content { get; }
    }
}
