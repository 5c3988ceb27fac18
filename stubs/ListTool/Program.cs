// Stand-in for the outside list tool: renders a CP report document into a PDF, or binds the PDFs
// a Resultbook.xml lists into one result book.
//   ListTool /D:"report.cp" [/PDF:"report.pdf"] [/P:"printer"] [/S:OFF] [/C:n]
//   ListTool /BOOK:"Resultbook.xml" [/PDF:"Resultbook.pdf"]
// Printing (/P:) is not possible here: the document is rendered into the PDF in any case.
using System.Text;
using PdfSharp.Fonts;

namespace ListTool;

public static class Program
{
    public static int Main(string[] args)
    {
        var options = ParseArguments(args);
        try
        {
            GlobalFontSettings.FontResolver = new SystemFontResolver();
            if (options.TryGetValue("BOOK", out var book))
            {
                var output = options.TryGetValue("PDF", out var bookPdf) ? bookPdf : Path.ChangeExtension(book, ".pdf");
                ResultBookBinder.Bind(book, output);
                Console.WriteLine("Result book written: " + output);
                return 0;
            }
            if (!options.TryGetValue("D", out var document))
            {
                Console.Error.WriteLine("usage: ListTool /D:\"document.cp\" [/PDF:\"file.pdf\"] | /BOOK:\"Resultbook.xml\" [/PDF:\"file.pdf\"]");
                return 2;
            }
            var pdf = options.TryGetValue("PDF", out var pdfPath) ? pdfPath : Path.ChangeExtension(document, ".pdf");
            CpRenderer.Render(document, pdf);
            Console.WriteLine("PDF written: " + pdf);
            return 0;
        }
        catch (Exception exception)
        {
            Console.Error.WriteLine(exception);
            return 1;
        }
    }

    /// <summary>Switches of the form /NAME:value, the value optionally in quotes.</summary>
    private static Dictionary<string, string> ParseArguments(string[] args)
    {
        var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var argument in args)
        {
            if (!argument.StartsWith('/')) continue;
            var colon = argument.IndexOf(':');
            var name = colon < 0 ? argument.Substring(1) : argument.Substring(1, colon - 1);
            var value = colon < 0 ? string.Empty : argument.Substring(colon + 1).Trim('"');
            options[name] = value;
        }
        return options;
    }
}
