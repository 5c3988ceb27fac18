/*
 * Imports participant type codes as categories under one category type. Detect checks the header
 * for PARTICIPANT_TYPE, and Deserialize fills Data and returns the same instance for
 * ImportDocument. ImportDocument first submits the CategoryType record keyed by LanguageGet. It
 * then passes every code set to ImportCodeSets, which submits one Category for each code set that
 * has an English entry. Each Category points back to that same type id, and all records go into
 * one DocumentImportResult.
 */
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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
    public class OdfDtCodesParticipantType : OdfImplementation<OdfDtCodesParticipantType>, IBaseDocumentDeserializer<OdfDtCodesParticipantType>
    {
        /// <summary>
        /// Serves both as the CategoryType id and as the CategoryTypeId of every Category, which
        /// keeps the two sides linked.
        /// </summary>
        private const string LanguageGet = "GEN_PARTIC_TYPES";

        public OdfDtCodesParticipantType(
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
            return DetectOdfCodes(header, this,
                "PARTICIPANT_TYPE");
        }

        public OdfDtCodesParticipantType Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesParticipantType document)
        {
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document, nameof(document)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data, nameof(document.Data)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)));

            var result = new DocumentImportResult(document);

            // The category type is submitted once per document, ahead of the categories that
            // reference it. It is written even when the document holds no code sets.
            var mapping1 = new MappingDelegateBuilder<CategoryType>(Log)
                .MapString(p => p.CategoryTypeId, LanguageGet)
                .MapListBaseCodeValue(p => p.Codes,
                    BaseCode.Parse("DESCRIPTION"),
                    BaseValue.Parse("General Participant Types"));
            UpdateOrDelete(mapping1, result);

            // No Type filter applies here, unlike the organisation import, so only the ENG check
            // below can drop a code set.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, result);
            }

            return result;
        }

        private void ImportCodeSets(CodeSetType codeSet,
            IDocumentImportResult importResult)
        {
            // Code sets without an ENG entry are skipped, and two ENG entries make SingleOrDefault
            // throw.
            var codeSetLanguage = codeSet.Language
                .SingleOrDefault(p => p.Language == "ENG");

            if (codeSetLanguage == null)
            {
                return;
            }

            // Each category is keyed by the code set Code and gets two Codes entries: DESCRIPTION
            // from the English description and NOTE from the code set's Note.
            var mapping1 = new MappingDelegateBuilder<Category>(Log)
                .MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, LanguageGet)
                .MapListBaseCodeValue(p => p.Codes,
                    BaseCode.Parse("DESCRIPTION"),
                    BaseValue.Parse(codeSetLanguage.Description))
                .MapListBaseCodeValue(p => p.Codes,
                    BaseCode.Parse("NOTE"),
                    BaseValue.Parse(codeSet.Note));
            UpdateOrDelete(mapping1, importResult);
        }
    }
}
