/*
 * Recognises DT_BIO_NOC documents and maps them onto the Organization whose OrganizationId is the
 * body's DocumentSubcode. Deserialize fills Data on the instance it returns, and ImportDocument
 * then reads that Data. A first Competition item of type NOCBIOType selects the create-or-update
 * path, which maps only the identifier. Anything else records a mapping that clears Biographies.
 * One MappingDelegateBuilder collects the mappings and hands them to UpdateOrDelete.
 */
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using Organization = DradeZa.Feed.ServiceContract.Organization;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class
    OdfDtBioNoc : OdfImplementation<OdfDtBioNoc>, IBaseDocumentDeserializer<OdfDtBioNoc>
{
    public OdfDtBioNoc(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    { }

    /// <summary>
    /// Only the header and the DT_BIO_NOC code reach the base detection helper, so fileName plays
    /// no part in detection.
    /// </summary>
    public override IBaseDocumentDetectionResult Detect(
        string fileName,
        string header)
        => DetectOdfDocumentType(header, this, "DT_BIO_NOC");

    public OdfDtBioNoc Deserialize(
        Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(
        OdfDtBioNoc document)
    {
        // These EnsureThat checks throw on a null document, Data or Competition before any mapping
        // is built.
        Ensure.That(document).IsNotNull();
        Ensure.That(document.Data).IsNotNull();
        Ensure.That(document.Data.Root.Competition).IsNotNull();

        var importResult = new DocumentImportResult(document);
        // Only the first item counts: an empty list, or a first item of another type, makes the
        // as-cast yield null and selects Delete.
        var bioType = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull()
            .FirstOrDefault() as NOCBIOType;

        if (bioType is not null)
        {
            ImportOrDeleteBioType(bioType, document.Data.Root, importResult, CrudState.CreateOrUpdate);
        }
        else
        {
            ImportOrDeleteBioType(bioType, document.Data.Root, importResult, CrudState.Delete);
        }

        return importResult;
    }

    private void ImportOrDeleteBioType(
        NOCBIOType codeSet,
        BodyType bodyType,
        IDocumentImportResult importResult,
        CrudState crudState)
    {
        var mapper = new MappingDelegateBuilder<Organization>(Log);
        mapper.MapString(p => p.OrganizationId, bodyType.DocumentSubcode);

        // codeSet is null only on this Delete path, and this path never reads it.
        if (crudState == CrudState.Delete)
        {
            mapper.MapUnchecked(
                p => p.Biographies.Clear()
            );
        }
        else
        {
            _ = codeSet.Language;
        }

        // Both paths pass CreateOrUpdate, so a delete is carried only by the Clear mapping
        // recorded above.
        UpdateOrDelete(mapper, importResult, CrudState.CreateOrUpdate);
    }
}
