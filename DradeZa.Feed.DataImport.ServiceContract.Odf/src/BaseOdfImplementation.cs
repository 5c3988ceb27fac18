/*
 * Base for importers whose documents are read by an Odf deserializer: a stream is turned into a
 * typed model that is kept in Data, and every import entry point is routed to one ImportDocument
 * method. Subclasses supply the document and model types.
 */
using System.IO;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Implementations;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Implementations;

public abstract partial class BaseOdfImplementation<TDocumentType, TData>
    : BaseImplementation<TDocumentType>, IDocumentImporter<TDocumentType>, IBaseDocumentType
    where TDocumentType : IDocumentType
    where TData : IOdfModel
{
    protected BaseOdfImplementation(IPublisherManager publisherManager, IMessageValidator validator,
        IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, validator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        // The same deserializer goes to the base class and is also kept here, so DeserializeData
        // can call it directly.
        _odfSerializer = odfDeserializer;
    }

    protected virtual TData DeserializeData(Stream documentData)
    {
        // The cast throws InvalidCastException when the deserializer returns an object that is not
        // a TData.
        Data = (TData)_odfSerializer.Deserialize(documentData);
        return Data;
    }

    /// <summary>
    /// The base-class override and both interface methods below end in the same ImportDocument
    /// call.
    /// </summary>
    public override IBaseDocumentImportResult ImportBaseDocument(TDocumentType document)
    {
        return ImportDocument(document);
    }

    IDocumentImportResult IDocumentImporter<TDocumentType>.ImportDocument(TDocumentType document)
    {
        return ImportDocument(document);
    }

    IBaseDocumentImportResult IBaseDocumentImporter<TDocumentType>.ImportDocument(TDocumentType document)
    {
        return ImportDocument(document);
    }

    /// <summary>
    /// Explicit implementations expose Version and the stored model, typed as IOdfModel, to callers
    /// that hold only an IBaseDocumentType.
    /// </summary>
    string IBaseDocumentType.Version => Version;
    IOdfModel  IBaseDocumentType.Data => Data;
}
