using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.Extensions.Odf.Interfaces;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Implementations;

/// <summary>
/// State of an ODF document importer: the deserializer it reads documents with, the model of the
/// last document read and the document version.
/// </summary>
public abstract partial class BaseOdfImplementation<TDocumentType, TData>
{
    private readonly IOdfDeserializer _odfSerializer;

    /// <summary>
    /// The model of the last deserialized document.
    /// </summary>
    public TData Data { get; protected set; }

    /// <summary>
    /// The version of the document type; null where the document carries none.
    /// </summary>
    public string Version { get; protected set; }

    /// <summary>
    /// Publishes the content of the given document; each document type implements it.
    /// </summary>
    public abstract IDocumentImportResult ImportDocument(TDocumentType document);
}
