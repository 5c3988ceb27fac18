/*
 * Reads person-gender code sets from a deserialized document and turns each into a gender record
 * keyed by its code. Detect recognises the document from its header, and Deserialize fills Data
 * from a stream and returns the same instance. ImportDocument then walks the code sets of the
 * document it is given and hands each to ImportCodeSets, which adds a gender record to the shared
 * import result. Since ImportDocument reads that document's Data, it must be deserialized first.
 */
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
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
    /// <summary>
    /// Imports person genders, storing each code with its English description.
    /// </summary>
    public class OdfDtCodesPersonGender : OdfImplementation<OdfDtCodesPersonGender>, IBaseDocumentDeserializer<OdfDtCodesPersonGender>
    {
        public OdfDtCodesPersonGender(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        /// <summary>
        /// Matching uses the header alone against the code set name, and the file name plays no
        /// part.
        /// </summary>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this,
                "PERSON_GENDER");
        }

        /// <summary>
        /// Returning this lets the filled instance go straight to ImportDocument, and a second call
        /// replaces the earlier Data.
        /// </summary>
        public OdfDtCodesPersonGender Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesPersonGender document)
        {
            // These checks stop the import on a null document, data or competition before any
            // record is built.
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document, nameof(document)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data, nameof(document.Data)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)));

            var result = new DocumentImportResult(document);

            // A missing item list counts as empty, so nothing is imported.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // Unlike the organisation import, no code set type filter applies here, so every
                // entry with an English description becomes a gender.
                ImportCodeSets(codeSet, result);
            }

            return result;
        }

        private void ImportCodeSets(CodeSetType codeSet,
            IDocumentImportResult importResult)
        {
            // With no "ENG" entry the gender is skipped; duplicate "ENG" entries make
            // SingleOrDefault throw.
            var codeSetLanguage = codeSet.Language
                .SingleOrDefault(p => p.Language == "ENG");

            if (codeSetLanguage == null)
            {
                return;
            }

            // Only Description is mapped, so the short and long descriptions are dropped.
            var model = new MappingDelegateBuilder<Gender>(Log)
                .MapString(p => p.GenderId, codeSet.Code)
                .MapString(p => p.Description, codeSetLanguage.Description);

            // With no CrudState given, the default state of UpdateOrDelete applies.
            UpdateOrDelete(model, importResult);
        }
    }
}
