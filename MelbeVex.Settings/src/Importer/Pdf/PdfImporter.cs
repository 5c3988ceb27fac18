/*
 * Turns a rules PDF, given as a path, stream or byte array, into elements by extracting the text
 * of every page and handing the joined text to one parser from the injected factory. The parser
 * kind is chosen once, from the text read up to the second page, or up to the only page of a
 * one-page document, and the factory disposes it after use.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Collections.Generic;
using System.IO;
using System.Text;
using org.pdfclown.tools;
using File = org.pdfclown.files.File;

namespace MelbeVex.Settings.Importer.Pdf
{
    /// <summary>
    /// Extracts the text of a rules PDF and hands it to a discipline-specific parser chosen from
    /// the first pages. The season defaults to None.
    /// </summary>
    public class PdfImporter : IPdfImporter
    {
        /// <summary>
        /// Creates the chosen parser and is also asked to dispose it once parsing ends.
        /// </summary>
        private readonly IPdfToElementFactory _elementCreatorFactory;

        public PdfImporter(IPdfToElementFactory elementCreatorFactory)
        {
            _elementCreatorFactory = elementCreatorFactory;
        }

        public List<Element> Parse(string pdfFilePath, Season season = Season.None)
        {
            // Opened read-only and closed when parsing returns or throws.
            using (Stream fileStream = new FileStream(pdfFilePath, FileMode.Open, FileAccess.Read))
            {
                return Parse(fileStream, season);
            }
        }

        public List<Element> Parse(Stream pdfFile, Season season = Season.None)
        {
            using (var file = new File(new org.pdfclown.bytes.Stream(pdfFile)))
            {
                return ExtractFiles(file, season);
            }
        }

        public List<Element> ParseContent(byte[] pdfFileContent, Season season = Season.None)
        {
            using (var file = new File(new org.pdfclown.bytes.Buffer(pdfFileContent)))
            {
                return ExtractFiles(file, season);
            }
        }

        private List<Element> ExtractFiles(File file, Season season)
        {
            var contents = new StringBuilder();
            var extractor = new TextExtractor(true, true);
            IPdfToElement elementCreator = null;

            for (var i = 0; i < file.Document.Pages.Count; i++)
            {
                var page = file.Document.Pages[i];
                var pdfPageText = TextExtractor.ToString(extractor.Extract(page));

                // With five pages the choice happens at i == 1 using pages 0 and 1; with one page,
                // i == 0 is also the last index, so that page alone decides.
                if (elementCreator == null && (i == 1 || i == file.Document.Pages.Count - 1))
                {
                    var firstPagesText = contents.ToString() + pdfPageText;
                    // Text containing the singles-and-pairs heading selects that parser; anything
                    // else falls to ice dance.
                    elementCreator = firstPagesText.Contains("SINGLE AND PAIR SKATING") ?
                        _elementCreatorFactory.GetSinglesPairsImporter(season) :
                        _elementCreatorFactory.GetIceDanceImporter(season);
                }

                // Appended after the check so firstPagesText never counts the current page twice.
                contents.Append(pdfPageText);
            }

            // Reached only for a document with no pages.
            if (elementCreator == null) return new List<Element>();
            var listOfElements = elementCreator.GetElementsFrom(contents.ToString());
            _elementCreatorFactory.Dispose(elementCreator);
            return listOfElements;
        }
    }
}
