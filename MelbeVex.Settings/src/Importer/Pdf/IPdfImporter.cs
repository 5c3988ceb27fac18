/*
 * Contract that parses a PDF into a list of Element for a Season, accepting the PDF as a file
 * path, a stream or a byte array.
 */
using System.Collections.Generic;
using System.IO;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Settings.Importer.Pdf
{
    public interface IPdfImporter
    {
        List<Element> Parse(string pdfFilePath, Season season);
        List<Element> Parse(Stream pdfFile, Season season);
        List<Element> ParseContent(byte[] pdfFileContent, Season season);
    }
}
