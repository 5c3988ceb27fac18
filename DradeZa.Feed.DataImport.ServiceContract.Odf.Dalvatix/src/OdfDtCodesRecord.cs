/*
 * Imports a code document tagged RECORD into record categories, and records each code in a
 * tournament node's details. Unlike the phase and progression imports, it writes no category type.
 * Each code set with an English description and a matching discipline prefix produces one
 * RecordCategory upsert and one TournamentNode update. The discipline is read from the event
 * context at construction. The tournament node id comes from the injected ITournamentNodeIdBuilder
 * combined with the inherited Event.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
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
    public class OdfDtCodesRecord : OdfImplementation<OdfDtCodesRecord>, IBaseDocumentDeserializer<OdfDtCodesRecord>
    {
        /// <summary>
        /// Holds the event discipline code, or null when the context or its discipline is absent;
        /// null switches off the prefix filter in ImportCodeSets.
        /// </summary>
        private readonly string _discipline;
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;
        
        /// <summary>
        /// Type and Code of the tournament node detail entries that this import both looks up and
        /// writes.
        /// </summary>
        private const string RECORDS = "RECORDS";
        private const string CODES = "CODES";
    
        #region Constructors

        public OdfDtCodesRecord(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _discipline = eventContext?.Discipline?.Code;
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }
        #endregion

        #region Interface Implementation

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "RECORD");
        }

        public OdfDtCodesRecord Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }
        #endregion

        #region Implementation

        public override IDocumentImportResult ImportDocument(OdfDtCodesRecord document)
        {
            EnsureArg.IsNotNull(document, nameof(document));
            EnsureArg.IsNotNull(document.Data, nameof(document.Data));
            EnsureArg.IsNotNull(document.Data.Root.Competition, nameof(document.Data.Root.Competition));

            var importResult = new DocumentImportResult(document);

            foreach (CodeSetType item in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(item, importResult);
            }

            return importResult;
        }

        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            var codeSetLanguage = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (codeSetLanguage == null)
                return;

            // The first three characters serve as a discipline prefix; for example, Code ABC0123
            // gives ABC. A null Code or one shorter than three characters yields null, and the
            // code set is skipped.
            var code = codeSet.Code?.Length >= 3 ? codeSet.Code.Substring(0, 3) : null;

            if (code == null)
                return;

            // With a known discipline, only codes whose prefix matches it ignoring case are
            // imported, so ABC0123 passes for discipline abc and is dropped for XYZ.
            if (_discipline != null)
            {
                if (code != null && !_discipline.Equals(code, System.StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
            }

            var recordCategory = new MappingDelegateBuilder<RecordCategory>(Log);
            recordCategory.MapString(p => p.RecordCategoryId, codeSet.Code)
                .MapUnchecked(p => p.Order = codeSet.Order.ParseInt())
                .MapString(p => p.Name, codeSetLanguage.Description);

            UpdateOrDelete(recordCategory, importResult, CrudState.CreateOrUpdate);

            // The node id is derived from the full code, not the three-character prefix, together
            // with the inherited Event.
            var tournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(codeSet.Code, Event);

            var tournamentNodes = new MappingDelegateBuilder<TournamentNode>(Log);
            tournamentNodes.MapString(x => x.TournamentNodeId, tournamentNodeId);
            // Adds a RECORDS/CODES detail at position Order only when none exists there, so
            // repeated imports do not stack duplicate entries.
            tournamentNodes.MapIf(
                p => !p.Details.Any(d => d.Type == RECORDS && d.Code == CODES && d.Pos == codeSet.Order),
                p => p.Details.Add(new BaseExtension
                {
                    Type = RECORDS,
                    Code = CODES,
                    Pos = codeSet.Order,
                    Value = codeSet.Code
                }));

            // When an entry at that position exists, its Value is overwritten with the current
            // code, so a new code at the same Order replaces the old one.
            tournamentNodes.MapIf(
                p => p.Details.Any(d=>d.Type == RECORDS && d.Code == CODES && d.Pos == codeSet.Order),
                p => p.Details.First(d => d.Type == RECORDS && d.Code == CODES && d.Pos == codeSet.Order).Value = codeSet.Code);

            // The node is passed with CrudState.Update, while the record category above uses
            // CreateOrUpdate.
            UpdateOrDelete(tournamentNodes, importResult, CrudState.Update);
        }
        #endregion
    }
}
