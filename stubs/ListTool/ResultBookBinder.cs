// Stand-in for the tool that binds a result book: takes the PDFs that a Resultbook.xml
// (<merge><file><path/><pages/><bookmark/><level/></file>...</merge>) lists, in its order, into
// one PDF with a bookmark for each file. Listed files that do not exist are left out.
using System.Xml.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace ListTool;

public static class ResultBookBinder
{
    public static void Bind(string resultBookXml, string pdfFile)
    {
        var files = XDocument.Load(resultBookXml).Root!.Elements("file");
        using var book = new PdfDocument();
        foreach (var file in files)
        {
            var path = (string)file.Element("path");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Console.Error.WriteLine("not found, left out: " + path);
                continue;
            }
            using var part = PdfReader.Open(path, PdfDocumentOpenMode.Import);
            PdfPage first = null;
            foreach (var page in part.Pages)
            {
                var added = book.AddPage(page);
                first ??= added;
            }
            if (first != null) book.Outlines.Add((string)file.Element("bookmark") ?? Path.GetFileName(path), first);
        }
        if (book.PageCount == 0) throw new InvalidOperationException("None of the listed PDFs exists.");
        book.Save(pdfFile);
    }
}
