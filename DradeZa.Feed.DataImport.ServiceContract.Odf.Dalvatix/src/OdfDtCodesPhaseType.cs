/*
 * Imports a code document whose header is tagged PHASE_TYPE, writing one general category type and
 * one category for each code set. Detect hands the header to the shared DetectOdfCodes check.
 * Deserialize fills the inherited Data and returns the same instance, and ImportDocument then
 * reads that instance. Each record is described by a MappingDelegateBuilder and passed to the
 * inherited UpdateOrDelete with one shared DocumentImportResult, so every write from a document
 * accumulates in a single result.
 */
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
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.IO;
using System.Linq;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesPhaseType : OdfImplementation<OdfDtCodesPhaseType>, IBaseDocumentDeserializer<OdfDtCodesPhaseType>
    {
        #region Constructors

        public OdfDtCodesPhaseType(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        { }
        #endregion

        #region Interface Implementation

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "PHASE_TYPE");
        }

        /// <summary>
        /// Returns this rather than a new object, so the instance that fills Data from the stream
        /// is the document later handed to ImportDocument.
        /// </summary>
        public OdfDtCodesPhaseType Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }
        #endregion

        #region Implementation

        public override IDocumentImportResult ImportDocument(OdfDtCodesPhaseType document)
        {
            // Competition is dereferenced below for its item list, so it is checked here together
            // with the document and its data.
            EnsureArg.IsNotNull(document, nameof(document));
            EnsureArg.IsNotNull(document.Data, nameof(document.Data));
            EnsureArg.IsNotNull(document.Data.Root.Competition, nameof(document.Data.Root.Competition));

            var importResult = new DocumentImportResult(document);
            var categoryType = new MappingDelegateBuilder<CategoryType>(Log);
            // GEN_PHASE_TYPES must stay identical to the CategoryTypeId that ImportCodeSets sets
            // on every category, because that shared string links categories to this type.
            categoryType.MapString(p => p.CategoryTypeId, "GEN_PHASE_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General Phase Types"));

            UpdateOrDelete(categoryType, importResult, CrudState.CreateOrUpdate);

            // AsEmptyInsteadOfNull means a missing item list still writes the category type but no
            // categories.
            foreach (CodeSetType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(item, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // SingleOrDefault yields null when no ENG entry exists, and that code set is skipped;
            // two ENG entries make it throw.
            var codeSetLanguage = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (codeSetLanguage == null)
                return;

            var category = new MappingDelegateBuilder<Category>(Log);
            category.MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "GEN_PHASE_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(codeSetLanguage.Description))
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("SCHEDULE"), BaseValue.Parse(codeSet.Type));

            UpdateOrDelete(category, importResult, CrudState.CreateOrUpdate);
        }
        #endregion
    }
}
