/*
 * Imports a code document whose header is tagged PROGRESSION_TYPE, writing one general category
 * type and one category for each code set that has an English description. Detection is delegated
 * to the shared DetectOdfCodes check, and Deserialize stores the parsed stream in the inherited
 * Data before returning the same instance for ImportDocument. Each record is built with a
 * MappingDelegateBuilder and sent through the inherited UpdateOrDelete, with every write collected
 * in one DocumentImportResult.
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
    public class OdfDtCodesProgressionType : OdfImplementation<OdfDtCodesProgressionType>, IBaseDocumentDeserializer<OdfDtCodesProgressionType>
    {
        #region Constructors

        public OdfDtCodesProgressionType(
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
            return DetectOdfCodes(header, this, "PROGRESSION_TYPE");
        }

        /// <summary>
        /// The instance itself becomes the document, so ImportDocument reads the Data set here.
        /// </summary>
        public OdfDtCodesProgressionType Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }
        #endregion

        #region Implementation

        public override IDocumentImportResult ImportDocument(OdfDtCodesProgressionType document)
        {
            EnsureArg.IsNotNull(document, nameof(document));
            EnsureArg.IsNotNull(document.Data, nameof(document.Data));
            // Guards the Competition node whose item list drives the loop below.
            EnsureArg.IsNotNull(document.Data.Root.Competition, nameof(document.Data.Root.Competition));

            var importResult = new DocumentImportResult(document);

            var categoryType = new MappingDelegateBuilder<CategoryType>(Log);
            // GEN_PROGRESSION_TYPES is repeated as CategoryTypeId in ImportCodeSets; both strings
            // must match for categories to point at this type.
            categoryType.MapString(p => p.CategoryTypeId, "GEN_PROGRESSION_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("General PROGRESSION Types"));

            UpdateOrDelete(categoryType, importResult, CrudState.CreateOrUpdate);

            // A null item list is treated as empty, so only the category type is written.
            foreach (CodeSetType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(item, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // Code sets without an ENG entry are skipped; more than one ENG entry makes
            // SingleOrDefault throw.
            var codeSetLanguage = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (codeSetLanguage == null)
                return;

            var category = new MappingDelegateBuilder<Category>(Log);
            category.MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "GEN_PROGRESSION_TYPES")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(codeSetLanguage.Description))
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("NOTE"), BaseValue.Parse(codeSet.Note));

            UpdateOrDelete(category, importResult, CrudState.CreateOrUpdate);
        }
        #endregion
    }
}
