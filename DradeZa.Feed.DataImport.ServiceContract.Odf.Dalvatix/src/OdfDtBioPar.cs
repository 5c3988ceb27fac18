/*
 * Recognises DT_BIO_PAR documents and turns them into an update of the Person whose PersonId is
 * the body's DocumentSubcode. ImportDocument looks at the first Competition item. A
 * ParticipantBIOType leads to mapping the language's social media extended bios into Details, and
 * anything else leads to a mapping that clears Details. Each social media entry is stored under
 * the set SOCIALMEDIA with its Code as item and its Value as value, or removed when that value is
 * blank. One MappingDelegateBuilder collects the mappings and hands them to UpdateOrDelete.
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
using Person = DradeZa.Feed.ServiceContract.Person;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class
    OdfDtBioPar : OdfImplementation<OdfDtBioPar>, IBaseDocumentDeserializer<OdfDtBioPar>
{
    public OdfDtBioPar(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    { }


    public override IBaseDocumentDetectionResult Detect(
        string fileName,
        string header)
        => DetectOdfDocumentType(header, this, "DT_BIO_PAR");

    public OdfDtBioPar Deserialize(
        Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(
        OdfDtBioPar document)
    {
        Ensure.That(document).IsNotNull();
        Ensure.That(document.Data).IsNotNull();
        Ensure.That(document.Data.Root.Competition).IsNotNull();

        var importResult = new DocumentImportResult(document);
        // A first item that is not a ParticipantBIOType, or no item at all, gives null and selects
        // the Delete path.
        var bioType = document.Data.Root.Competition._Items.AsEmptyInsteadOfNull()
            .FirstOrDefault() as ParticipantBIOType;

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
        ParticipantBIOType codeSet,
        BodyType bodyType,
        IDocumentImportResult importResult,
        CrudState crudState)
    {
        // Every mapping recorded below targets the Person identified by this PersonId.
        var mapper = new MappingDelegateBuilder<Person>(Log);
        mapper.MapString(p => p.PersonId, bodyType.DocumentSubcode);

        if (crudState == CrudState.Delete)
        {
            // Clearing Details removes every entry at once, including the SOCIALMEDIA entries that
            // the other branch writes.
            mapper.MapUnchecked(
                p => p.Details.Clear()
            );
        }
        else
        {
            // codeSet is non-null here, because only a found ParticipantBIOType reaches the
            // CreateOrUpdate call.
            var language = codeSet.Language;

            var chighlights = language.CHighlights?.ToArray() ?? [];
            
            foreach (var chighlight in chighlights)
            {
                if (chighlight._TypeSpecified)
                {
                    Enum.GetName(typeof(BioHighlightsTypeType), chighlight.Type);
                }
                
                // Not managed
                var code = chighlight.Value;
            }
            

            // The match is case-insensitive, so "eb_socialmedia" also qualifies. A missing GInterest
            // also yields null here.
            var socialmedias = language.GInterest?.ExtendedBios
                ?.Where(p => p.Type.Equals("EB_SOCIALMEDIA", StringComparison.InvariantCultureIgnoreCase))
                .ToList();

            foreach (var socialmedia in socialmedias ?? [])
            {
                // The set is fixed, so all social media entries share one set and differ only by
                // item, which is taken from Code.
                var extendedBioCode = "SOCIALMEDIA";
                var extendedBioType = socialmedia.Code;
                var extendedBioValue = socialmedia.Value;

                var extendedBioSet = BaseCode.Parse(extendedBioCode);
                var extendedBioItem = BaseType.Parse(extendedBioType);

                // A null, empty or whitespace Value, such as "  " for Code X, removes the
                // (SOCIALMEDIA, X) entry instead of storing a blank. Any other Value is parsed and
                // mapped with a null unit.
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

        // CreateOrUpdate is passed on both paths, so a delete is carried only by the Clear
        // mapping.
        UpdateOrDelete(mapper, importResult, CrudState.CreateOrUpdate);
    }
}
