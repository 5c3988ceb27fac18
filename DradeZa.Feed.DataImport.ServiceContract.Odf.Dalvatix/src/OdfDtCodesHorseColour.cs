/*
 * Imports horse colour codes from an ODF codes document as animal specification records. Detect
 * recognises the document from its header, Deserialize loads the parsed data into this same
 * instance, and ImportDocument passes each code set to ImportCodeSets. ImportCodeSets maps one
 * AnimalSpecification per code and sends it through UpdateOrDelete as create-or-update. Every
 * record from one import is gathered in a single DocumentImportResult.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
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
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesHorseColour : OdfImplementation<OdfDtCodesHorseColour>, IBaseDocumentDeserializer<OdfDtCodesHorseColour>
    {
        public OdfDtCodesHorseColour(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // The file name is ignored. Matching is left to the shared DetectOdfCodes helper,
            // which receives the header and the HORSE_COLOUR code set name.
            return DetectOdfCodes(header, this, "HORSE_COLOUR");
        }

        public OdfDtCodesHorseColour Deserialize(Stream documentData)
        {
            // Data is stored on this instance, and the instance itself is returned, so the object
            // later given to ImportDocument carries its own parsed content.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesHorseColour document)
        {
            // These guards throw when the document, its data or the competition element is null,
            // before any record is written.
            EnsureThat.Ensure.That(document, nameof(document)).IsNotNull();
            EnsureThat.Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            // Processing document start
            DocumentImportResult importResult = new(document);
            // The foreach casts each item to CodeSetType, so an item of another type throws
            // InvalidCastException partway through, after earlier code sets have already been
            // handed on.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, importResult);
            }
            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault gives null when there is no ENG entry and throws when there are two
            // or more, so a code set is skipped without English text and fails on duplicates.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null) return;

            // The species and the category are fixed, so a code set with code B and English
            // description Bay becomes HORSE / COLOR / B / Bay.
            MappingDelegateBuilder<AnimalSpecification> collection = new(Log);
            collection
                .MapUnchecked(p => p.SpecieId = AnimalSpecieKind.HORSE)
                .MapString(p => p.CategoryId, "COLOR")
                .MapString(p => p.CodeId, codeSet.Code)
                .MapString(p => p.Description, lang.Description);
            // This runs once per code set, always with CreateOrUpdate. No delete is requested
            // here.
            UpdateOrDelete(collection, importResult, CrudState.CreateOrUpdate);
        }
    }
}
