/*
 * Imports an ODF codes document for event unit types as category records. Detect recognises the
 * document from its header, and Deserialize stores the parsed Data on the same instance that
 * ImportDocument later reads. The import first writes one fixed category type, GEN_COMP_TYPES. It
 * then writes one Category per code set that has an English description, each tied to that type.
 * Every write goes through the inherited UpdateOrDelete with CreateOrUpdate, and all results
 * collect into one DocumentImportResult.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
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
    using System.IO;
    using System.Linq;

    public class OdfDtCodesEventUnitType : OdfImplementation<OdfDtCodesEventUnitType>, IBaseDocumentDeserializer<OdfDtCodesEventUnitType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OdfDtCodesEventUnitType"/> class.
        /// </summary>
        /// <param name="publisherManager"></param>
        /// <param name="messageValidator"></param>
        /// <param name="odfDeserializer"></param>
        /// <param name="eventContext"></param>
        /// <param name="loggingApplicationHandler"></param>
        public OdfDtCodesEventUnitType(IPublisherManager publisherManager,
                                       IMessageValidator messageValidator,
                                       IOdfDeserializer odfDeserializer,
                                       IEventContext eventContext,
                                       ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        /// <summary>
        /// Detects the this instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="header">The header.</param>
        /// <returns></returns>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // The shared DetectOdfCodes helper receives this instance and a single code,
            // EVENT_UNIT_TYPE, to check against the header; the matching rules live in that
            // helper.
            return this.DetectOdfCodes(header, this, new[] { "EVENT_UNIT_TYPE" });
        }

        /// <summary>
        /// Deserializes the document access.
        /// </summary>
        /// <param name="documentData"></param>
        /// <returns></returns>
        public OdfDtCodesEventUnitType Deserialize(Stream documentData)
        {
            // The parsed tree is kept on this instance, and the instance itself is returned for
            // ImportDocument. Importing an instance that was never deserialized fails the Data
            // guard below.
            this.Data = this.DeserializeData(documentData);
            return this;
        }

        /// <summary>
        /// Import Olympic Extensions Category Type
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        public override IDocumentImportResult ImportDocument(OdfDtCodesEventUnitType document)
        {
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            // These guards throw before anything is written, so a document without a Competition
            // element produces no partial import.
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var documentImportResult = new DocumentImportResult(document);

            // The category type is written before any category that names it. It is written even
            // when the document holds no code sets.
            var unitType = new MappingDelegateBuilder<CategoryType>(Log);
            unitType
                .MapString(p => p.CategoryTypeId, "GEN_COMP_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Competition Types"));
            UpdateOrDelete(unitType, documentImportResult, CrudState.CreateOrUpdate);

            // AsEmptyInsteadOfNull turns a missing item list into an empty loop instead of an
            // exception. The explicit CodeSetType in the foreach casts each item, so an item of
            // another type throws InvalidCastException.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, documentImportResult);
            }

            return documentImportResult;
        }

        /// <summary>
        /// Builds and writes one Category for a single code set, or nothing when the set has no
        /// English text.
        /// </summary>
        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // A set with no ENG entry is skipped without a log entry. SingleOrDefault throws if a
            // set carries more than one ENG entry.
            var descriptionFromCodes = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (descriptionFromCodes == null) return;

            // Example: Code "U1" with ENG description "Final" gives a Category with CategoryId
            // "U1", CategoryTypeId GEN_COMP_TYPES and a DESCRIPTION code whose value is "Final".
            var mappingDelegate = new MappingDelegateBuilder<Category>(Log);
            mappingDelegate
                .MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "GEN_COMP_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(descriptionFromCodes.Description));

            // This uses the same CreateOrUpdate state as the category type above, and its result
            // is added to the shared import result.
            UpdateOrDelete(mappingDelegate, importResult, CrudState.CreateOrUpdate);
        }
    }
}
