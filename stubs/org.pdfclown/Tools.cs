// Stand-in for org.pdfclown.tools.TextExtractor (org.pdfclown is not served): a page's text,
// line by line in reading order, through PdfPig's content-order extractor.
using System.Collections.Generic;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace org.pdfclown.tools
{
    public class TextExtractor
    {
        public TextExtractor(bool sort, bool dehyphenate)
        {
        }

        public IList<string> Extract(documents.Page page)
        {
            return ContentOrderTextExtractor.GetText(page.Content, true).Split('\n');
        }

        public static string ToString(IList<string> textStrings)
        {
            return string.Join("\n", textStrings) + "\n";
        }
    }
}
