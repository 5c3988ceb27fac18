/*
 * Imports ODF cluster code lists as venue locations of type CLUSTER, following the same path as
 * the city import. Detect passes the "CLUSTER" tag to DetectOdfCodes, and Deserialize keeps the
 * parsed data on this instance. ImportDocument validates the document and loops over the
 * Competition items. ImportCodeSets turns each code set with an English entry into one
 * create-or-update of a VenueLocation keyed by OdfDtCodesVenue.AddCluster.
 */
using EnsureThat;
using System;
using System.IO;
using System.Linq;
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
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesCluster : OdfImplementation<OdfDtCodesCluster>, IBaseDocumentDeserializer<OdfDtCodesCluster>
    {
        public OdfDtCodesCluster(IPublisherManager publisherManager, IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }




        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "CLUSTER");
        }

        public OdfDtCodesCluster Deserialize(Stream documentData)
        {
            // Data is set on this instance before it is returned, so the caller gets back the
            // object whose Data ImportDocument will read.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesCluster document)
        {
            // Document, Data and Competition are checked before the result is created, so a
            // missing one ends the import with an exception and no partial result.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var result = new DocumentImportResult(document);

            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, result);
            }

            return result;
        }




        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // A code set with no "ENG" entry is skipped without any record, while two or more
            // "ENG" entries make SingleOrDefault throw.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null)
            {
                return;
            }


            var builder = new MappingDelegateBuilder<VenueLocation>(Log);
            // MapIf runs before the three Name mappings so that Name exists when they write to it.
            // All three name variants carry the one English description.
            builder.MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddCluster(codeSet.Code))
                .MapUnchecked(p => p.Type = VenueLocationTypeKind.CLUSTER)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name!.ShortName, lang.Description)
                .MapString(p => p.Name!.Name, lang.Description)
                .MapString(p => p.Name!.LongName, lang.Description);

            // CreateOrUpdate is the only state passed, so clusters absent from a later file are
            // left as they are.
            UpdateOrDelete(builder, importResult, CrudState.CreateOrUpdate);
        }
    }
}
