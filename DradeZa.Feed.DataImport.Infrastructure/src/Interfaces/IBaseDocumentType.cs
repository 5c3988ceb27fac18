/*
 * Declares a document as a version string plus its IOdfModel data.
 */
using DradeZa.Feed.Extensions.Odf.Interfaces;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentType
    {
        string Version { get; }

        IOdfModel Data { get; }
    }
}
