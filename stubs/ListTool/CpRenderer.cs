// Stand-in list tool: lays a CP document out as plain text pages. The real tool places the values
// by the format file the [Print] section names; here every filled section is printed as a block
// of rows, headers and titles first, so the document's data shows on the pages.
using System.Data;
using System.Text;
using CPDocument.Next.Operations;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ListTool;

public static class CpRenderer
{
    private const double Margin = 40;
    private const double LineHeight = 13;
    private const int MaxLineLength = 110;
    private static readonly string[] LeadingSections = { "header", "title" };
    private static readonly string[] SkippedSections = { "Print", "config", "printinfo", "__CP_Encoding" };

    public static void Render(string cpFile, string pdfFile)
    {
        var document = DocumentLoader.Load(cpFile, Encoding.UTF8);
        var lines = new List<(string Text, bool Bold)>();
        var sections = document.SectionNames
            .OrderBy(name => Array.IndexOf(LeadingSections, name) is var index && index >= 0 ? index : LeadingSections.Length)
            .Where(name => !SkippedSections.Contains(name, StringComparer.OrdinalIgnoreCase));
        foreach (var sectionName in sections)
        {
            var table = document.GetSection(sectionName, true);
            if (table == null || table.Rows.Count == 0) continue;
            lines.Add((sectionName, true));
            foreach (DataRow row in table.Rows)
            {
                var values = table.Columns.Cast<DataColumn>()
                    .Select(column => row[column]?.ToString())
                    .Where(value => !string.IsNullOrWhiteSpace(value));
                foreach (var line in Wrap(string.Join("  |  ", values)))
                {
                    lines.Add((line, false));
                }
            }
            lines.Add((string.Empty, false));
        }
        var info = document.GetSection("printinfo", true);
        var footer = info != null && info.Rows.Count > 0 && info.Columns.Contains("p_ORIS_Code")
            ? info.Rows[0]["p_ORIS_Code"] + " " + (info.Columns.Contains("p_RSC_Code") ? info.Rows[0]["p_RSC_Code"] : string.Empty)
            : Path.GetFileNameWithoutExtension(cpFile);
        Write(lines, footer, pdfFile);
    }

    private static IEnumerable<string> Wrap(string text)
    {
        for (var start = 0; start < text.Length; start += MaxLineLength)
        {
            yield return text.Substring(start, Math.Min(MaxLineLength, text.Length - start));
        }
    }

    private static void Write(List<(string Text, bool Bold)> lines, string footer, string pdfFile)
    {
        using var pdf = new PdfDocument();
        var regular = new XFont("Arial", 8);
        var bold = new XFont("Arial", 9, XFontStyleEx.Bold);
        var index = 0;
        do
        {
            var page = pdf.AddPage();
            using var graphics = XGraphics.FromPdfPage(page);
            var y = Margin;
            while (index < lines.Count && y < page.Height.Point - Margin - LineHeight)
            {
                var (text, isBold) = lines[index++];
                graphics.DrawString(text, isBold ? bold : regular, XBrushes.Black, new XPoint(Margin, y));
                y += LineHeight;
            }
            graphics.DrawString($"{footer}  page {pdf.PageCount}", regular, XBrushes.Black,
                new XPoint(Margin, page.Height.Point - Margin / 2));
        } while (index < lines.Count);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(pdfFile))!);
        pdf.Save(pdfFile);
    }
}
