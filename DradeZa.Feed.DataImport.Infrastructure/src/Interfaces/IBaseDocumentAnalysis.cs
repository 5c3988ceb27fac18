/*
 * Contract for choosing the document type of an incoming file from its name and its content
 * stream.
 */
using System.IO;
using EnsureThat;
using DradeZa.Feed.DataImport.Infrastructure.Exceptions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;

namespace DradeZa.Feed.DataImport.Infrastructure.Interfaces
{
    public interface IBaseDocumentAnalysis
    {
        IBaseDocumentType DetectDocumentType(string fileName, Stream documentData);
    }
}
