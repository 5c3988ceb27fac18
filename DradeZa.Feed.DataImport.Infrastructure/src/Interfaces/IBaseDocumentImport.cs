/*
 * Declares an importer that takes a named stream or a built document, with Initialize and disposal
 * through IDisposable.
 */
using System;
using System.IO;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentImport : IDisposable
    {
        IBaseDocumentImportResult Import(string fileName, Stream documentData);

        IBaseDocumentImportResult Import(IBaseDocumentType documentData);

        void Initialize();
    }
}
