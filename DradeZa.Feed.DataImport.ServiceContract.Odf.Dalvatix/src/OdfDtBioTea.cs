/*
 * Recognises DT_BIO_TEA documents and maps them onto the Team whose TeamId is the body's
 * DocumentSubcode. When the first Competition item is a TeamBIOType, social media extended bios
 * become Details entries under the set SOCIALMEDIA, each with its Code as item. Any other first
 * item, or none, leads to clearing Details. Deserialize stores the parsed document in Data on the
 * instance it returns, and ImportDocument reads that Data. One MappingDelegateBuilder collects the
 * mappings and hands them to UpdateOrDelete.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using Team = DradeZa.Feed.ServiceContract.Team;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class
    OdfDtBioTea : OdfImplementation<OdfDtBioTea>, IBaseDocumentDeserializer<OdfDtBioTea>
{
    public OdfDtBioTea(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    { }

    /// <summary>
    /// Only the header and the DT_BIO_TEA code reach the base detection helper, so fileName is not
    /// used.
    /// </summary>
    public override IBaseDocumentDetectionResult Detect(
        string fileName,
        string header)
        => DetectOdfDocumentType(header, this, "DT_BIO_TEA");

    public OdfDtBioTea Deserialize(
        Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(
        OdfDtBioTea document)
    {
        Ensure.That(document).IsNotNull();
        Ensure.That(document.Data).IsNotNull();
        // Each EnsureThat check throws on null before a result or mapper is created.
        Ensure.That(document.Data.Root.Competition).IsNotNull();

        var importResult = new DocumentImportResult(document);
        // Only the first item is inspected: a different type there, or an empty list, makes the
        // as-cast yield null and selects Delete.
        var bioType = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull()
            .FirstOrDefault() as TeamBIOType;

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

    /// <summary>
    /// codeSet is null exactly when crudState is Delete, and the Delete branch never reads it.
    /// </summary>
    private void ImportOrDeleteBioType(
        TeamBIOType codeSet,
        BodyType bodyType,
        IDocumentImportResult importResult,
        CrudState crudState)
    {
        var mapper = new MappingDelegateBuilder<Team>(Log);
        mapper.MapString(p => p.TeamId, bodyType.DocumentSubcode);

        if (crudState == CrudState.Delete)
        {
            mapper.MapUnchecked(p => p.Details.Clear());
        }
        else
        {
            // Language is dereferenced without a null check; a missing GInterest yields null here.
            // Only entries of type EB_SOCIALMEDIA, in any letter case, are kept.
            var extendedBios = codeSet.Language.GInterest?.ExtendedBios
                ?.Where(p => p.Type.Equals("EB_SOCIALMEDIA", StringComparison.InvariantCultureIgnoreCase))
                .ToList();

            foreach (var extendedBio in extendedBios ?? [])
            {
                // With the set fixed, entries differ only by item: Code "A" with Value "v" maps
                // the (SOCIALMEDIA, A) entry to v.
                var extendedBioCode = "SOCIALMEDIA";
                var extendedBioType = extendedBio.Code;
                var extendedBioValue = extendedBio.Value;

                var extendedBioSet = BaseCode.Parse(extendedBioCode);
                var extendedBioItem = BaseType.Parse(extendedBioType);

                // A null, empty or whitespace Value removes the matching (set, item) entry instead
                // of storing a blank.
                if (!string.IsNullOrWhiteSpace(extendedBioValue))
                {
                    mapper.MapListBaseExtension(p => p.Details,
                        extendedBioSet,
                        extendedBioItem,
                        BaseUnit.Null(),
                        BaseValue.Parse(extendedBioValue));
                }
                else
                {
                    mapper.MapUnchecked(p => p.Details.Remove(extendedBioSet, extendedBioItem));
                }
            }
        }

        // UpdateOrDelete always receives CreateOrUpdate, so a delete is expressed only through the
        // Clear mapping.
        UpdateOrDelete(mapper, importResult, CrudState.CreateOrUpdate);
    }
}
