/*
 * Imports record-type code sets from an ODF codes document as RecordType updates. Detect
 * recognises the document by its header and the RECORD_TYPE key, Deserialize keeps the parsed
 * content in Data on this same instance, and ImportDocument walks the competition's code-set
 * items, mapping each English entry. ImportDocument reads document.Data, so Deserialize must run
 * first. The discipline captured at construction limits which code sets are written.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesRecordType : OdfImplementation<OdfDtCodesRecordType>, IBaseDocumentDeserializer<OdfDtCodesRecordType>
    {
        /// <summary>
        /// Null when the event context or its discipline is missing, which turns off the discipline
        /// filter in ImportCodeSets.
        /// </summary>
        private readonly string _discipline;
        /// <summary>
        /// Initializes a new instance of the <see cref="OdfDtCodesRecordType"/> class.
        /// </summary>
        /// <param name="publisherManager">An instance of <see cref="IPublisherManager"/>.</param>
        /// <param name="messageValidator">An instance of <see cref="IMessageValidator"/>.</param>
        /// <param name="odfDeserializer">An instance of <see cref="IOdfDeserializer"/>.</param>
        /// <param name="eventContext">An instance of <see cref="IEventContext"/>.</param>
        /// <param name="loggingApplicationHandler">An instance of <see cref="ILoggingApplicationHandler"/>.</param>
        public OdfDtCodesRecordType(IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _discipline = eventContext?.Discipline?.Code;
        }

        /// <inheritdoc/>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "RECORD_TYPE");
        }

        /// <inheritdoc/>
        public OdfDtCodesRecordType Deserialize(Stream documentData)
        {
            // Returning this makes the deserialized instance the document that is later given to
            // ImportDocument.
            Data = DeserializeData(documentData);

            return this;
        }

        /// <inheritdoc/>
        public override IDocumentImportResult ImportDocument(OdfDtCodesRecordType document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var documentImportResult = new DocumentImportResult(document);

            // The explicit CodeSetType cast throws on an item of another type. Earlier code sets
            // have already been passed to UpdateOrDelete by then.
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

            var discipline = codeSet.Discipline?.Trim();

            // A code set is skipped only when both disciplines are known and differ ignoring case.
            // For example, context SWM and code set ' swm ' match after trimming, and a missing
            // value on either side lets the code set through.
            if (_discipline != null && discipline != null &&
                !_discipline.Equals(discipline, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            // The identifier, the order parsed from text and the English description are mapped,
            // then handed to the base with the Update state.
            var entityBuilder = new MappingDelegateBuilder<RecordType>(Log);

            entityBuilder
                .MapString(p => p.RecordTypeId, codeSet.Code)
                .MapUnchecked(p => p.Order = codeSet.Order.ParseInt())
                .MapString(p => p.Name, language.Description);

            UpdateOrDelete(entityBuilder, importResult, CrudState.Update);
        }
    }
}
