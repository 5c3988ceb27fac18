/*
 * Imports ODF city code lists as venue locations of type CITY. Detect hands the header and the
 * "CITY" tag to the shared DetectOdfCodes helper. Deserialize stores the parsed stream in Data on
 * this same instance. ImportDocument then passes each Competition item to ImportCodeSets, which
 * turns every code set that has an English entry into one create-or-update of a VenueLocation.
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
    public class OdfDtCodesCity : OdfImplementation<OdfDtCodesCity>, IBaseDocumentDeserializer<OdfDtCodesCity>
    {
        public OdfDtCodesCity(IPublisherManager publisherManager, IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }



        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "CITY");
        }

        public OdfDtCodesCity Deserialize(Stream documentData)
        {
            // The parsed content stays on this object and the object itself is returned, so
            // ImportDocument later reads this instance's Data.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesCity document)
        {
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
            // SingleOrDefault gives null when no "ENG" entry exists, and it throws when there are
            // two or more, so duplicate English entries abort the whole import.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null)
            {
                return;
            }


            var builder = new MappingDelegateBuilder<VenueLocation>(Log);
            // The id comes from OdfDtCodesVenue.AddCity applied to the raw code. MapIf creates
            // Name only while it is null and sits before the Name mappings so they have an object
            // to write into. ShortName, Name and LongName all get the same English description.
            builder.MapString(p => p.VenueLocationId, OdfDtCodesVenue.AddCity(codeSet.Code))
                .MapUnchecked(p => p.Type = VenueLocationTypeKind.CITY)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name!.ShortName, lang.Description)
                .MapString(p => p.Name!.Name, lang.Description)
                .MapString(p => p.Name!.LongName, lang.Description);

            // Only CreateOrUpdate is requested, so this import never removes a city.
            UpdateOrDelete(builder, importResult, CrudState.CreateOrUpdate);
        }
    }
}
