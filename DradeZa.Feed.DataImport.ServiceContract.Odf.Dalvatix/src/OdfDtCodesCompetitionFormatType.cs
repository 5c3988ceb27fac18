/*
 * Imports an ODF codes document of competition format types as categories. Detect passes the
 * header and the code name to the shared base detection. Deserialize fills the inherited Data and
 * returns the same instance. ImportDocument first upserts one category type, then one category for
 * each code set that has an English entry, and all writes report into a single import result.
 */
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
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// One instance acts both as the deserializer and as the document it returns, so Data carries
    /// state from Deserialize into ImportDocument.
    /// </summary>
    public class OdfDtCodesCompetitionFormatType : OdfImplementation<OdfDtCodesCompetitionFormatType>, IBaseDocumentDeserializer<OdfDtCodesCompetitionFormatType>
    {
        public OdfDtCodesCompetitionFormatType(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "COMPETITION_FORMAT_TYPE");
        }

        public OdfDtCodesCompetitionFormatType Deserialize(Stream documentData)
        {
            // Each call replaces the Data left by any earlier call.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesCompetitionFormatType document)
        {
            // These guards throw before anything is written, so a document lacking a Competition
            // section imports nothing at all.
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var importResult = new DocumentImportResult(document);

            var mapping = new MappingDelegateBuilder<CategoryType>(Log)
                .MapString(p => p.CategoryTypeId, "GEN_COMP_FORMAT_TYPES")
                // "DESCRIPTION","General Competition Format Types"
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Competition Format Types"));

            // The type is written before the loop, and every category created below uses the same
            // type id.
            UpdateOrDelete(mapping, importResult, CrudState.CreateOrUpdate);
           

            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault throws if a code set lists ENG twice. A code set with no ENG entry
            // is skipped entirely, and its Note is dropped with it.
            var languageData = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");

            if (languageData == null)
                return;

            // The code set's Code becomes the category id, with DESCRIPTION taken from the English
            // text and NOTE taken from the code set.
            var mapping = new MappingDelegateBuilder<Category>(Log)
                .MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "GEN_COMP_FORMAT_TYPES")
                // "DESCRIPTION", languageData.Description
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(languageData.Description))
                // "NOTE", codeSet.Note
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("NOTE"), BaseValue.Parse(codeSet.Note))
            ;
            
            // Each code set is upserted separately, and every call adds to the shared
            // importResult.
            UpdateOrDelete(mapping, importResult, CrudState.CreateOrUpdate);
        }

    }
}
