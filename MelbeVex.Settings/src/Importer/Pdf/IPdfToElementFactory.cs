/*
 * Factory contract that hands out IPdfToElement importers for ice dance or for singles and pairs,
 * each with or without a Season, plus Dispose for returning one.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Settings.Importer.Pdf
{
    public interface IPdfToElementFactory
    {
        IPdfToElement GetIceDanceImporter(Season season);
        IPdfToElement GetIceDanceImporter();
        IPdfToElement GetSinglesPairsImporter(Season season);
        IPdfToElement GetSinglesPairsImporter();
        void Dispose(IPdfToElement importer);
    }
}
