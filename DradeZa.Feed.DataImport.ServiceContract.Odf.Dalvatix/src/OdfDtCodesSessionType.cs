/*
 * Imports session types from an ODF codes document as one session category type plus one category
 * per code set. Detect recognises the document by its SESSION_TYPE key, and Deserialize keeps the
 * parsed content in Data on this instance. ImportDocument then writes the SESSION category type,
 * followed by a Category for each English code set, all linked through the SESSION identifier.
 * Unlike the record-type importer, it applies no discipline filter.
 */
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using EnsureThat;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.DataImport.Infrastructure.Models;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesSessionType : OdfImplementation<OdfDtCodesSessionType>, IBaseDocumentDeserializer<OdfDtCodesSessionType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OdfDtCodesSessionType"/> class.
        /// </summary>
        /// <param name="publisherManager">An instance of <see cref="IPublisherManager"/>.</param>
        /// <param name="messageValidator">An instance of <see cref="IMessageValidator"/>.</param>
        /// <param name="odfDeserializer">An instance of <see cref="IOdfDeserializer"/>.</param>
        /// <param name="eventContext">An instance of <see cref="IEventContext"/>.</param>
        /// <param name="loggingApplicationHandler">An instance of <see cref="ILoggingApplicationHandler"/>.</param>
        public OdfDtCodesSessionType(IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        /// <inheritdoc/>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "SESSION_TYPE");
        }

        /// <inheritdoc/>
        public OdfDtCodesSessionType Deserialize(Stream documentData)
        {
            // Returning this makes the deserialized instance the document later passed to
            // ImportDocument, which reads its Data.
            Data = DeserializeData(documentData);

            return this;
        }

        /// <inheritdoc/>
        public override IDocumentImportResult ImportDocument(OdfDtCodesSessionType document)
        {
            // Each guard throws before anything is written, so a document without Data or a
            // competition writes nothing.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var documentImportResult = new DocumentImportResult(document);

            // The parent category type is written before any code set, so it is updated even when
            // the document holds no code sets. Its description is the fixed text 'session
            // categories'.
            var builder = new MappingDelegateBuilder<CategoryType>(Log);
            builder
                .MapString(p => p.CategoryTypeId, "SESSION")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse("session categories"));

            UpdateOrDelete(builder, documentImportResult, CrudState.Update);

            // The explicit CodeSetType cast throws on an item of another type, after earlier code
            // sets were already passed to UpdateOrDelete.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, documentImportResult);
            }

            return documentImportResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // A code set with no English entry is skipped, and more than one ENG entry makes
            // SingleOrDefault throw.
            var language = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (language == null) return;

            var sessionBuilder = new MappingDelegateBuilder<Category>(Log);

            // CategoryTypeId must match the SESSION identifier written in ImportDocument so each
            // category attaches to that type. The English description becomes the category's
            // DESCRIPTION code value.
            sessionBuilder
                .MapString(p => p.CategoryId, codeSet.Code)
                .MapString(p => p.CategoryTypeId, "SESSION")
                .MapListBaseCodeValue(p => p.Codes, BaseCode.Parse("DESCRIPTION"), BaseValue.Parse(language.Description));

            UpdateOrDelete(sessionBuilder, importResult, CrudState.Update);
        }
    }
}
