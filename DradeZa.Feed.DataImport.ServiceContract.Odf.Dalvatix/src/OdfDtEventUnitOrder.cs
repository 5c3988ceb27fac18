/*
 * Applies the ordering from an ODF event unit order codes document to existing hierarchy relations
 * between tournament nodes. ImportDocument loads every Rel_TournamentNode_TournamentNode instance
 * from the data handler once. For each code set, it turns the event unit code into a tournament
 * node id with TournamentNodeIdBuilder and the inherited Event. Every HIERARCHY relation whose
 * TournamentNodeId matches that id gets the set's Order through UpdateOrDelete with
 * CrudState.Update, so this import never creates relations. Detect and Deserialize follow the
 * other code documents: header code EVENT_UNIT_ORDER, with Data kept on the instance.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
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
    using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
    using DradeZa.Feed.ServiceContract;
    using DradeZa.Feed.Validator.Infrastructure.Interfaces;
    using DradeZa.Calvilia.Base.Logging.Interface;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Implementation for handling the funcitionality of deserializing and interpreting a Dt_EventUnitOrder document.
    /// </summary>
    public class OdfDtEventUnitOrder : OdfImplementation<OdfDtEventUnitOrder>, IBaseDocumentDeserializer<OdfDtEventUnitOrder>
    {
        /// <summary>
        /// The handler is set once in the constructor, and ImportDocument uses it only to read
        /// existing relations.
        /// </summary>
        private IDataHandler _dataHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="OdfDtEventUnitOrder"/> class.
        /// </summary>
        /// <param name="publisherManager"></param>
        /// <param name="dataHandler"></param>
        /// <param name="messageValidator"></param>
        /// <param name="odfDeserializer"></param>
        /// <param name="eventContext"></param>
        /// <param name="loggingApplicationHandler"></param>
        public OdfDtEventUnitOrder(IPublisherManager publisherManager,
                                   IDataHandler dataHandler,
                                   IMessageValidator messageValidator,
                                   IOdfDeserializer odfDeserializer,
                                   IEventContext eventContext,
                                   ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // The data handler is the only dependency this class keeps itself; the rest go to the
            // base class.
            _dataHandler = dataHandler;
        }

        /// <summary>
        /// Detects the this instance.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="header">The header.</param>
        /// <returns></returns>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // The shared helper checks the header against the single code EVENT_UNIT_ORDER.
            return this.DetectOdfCodes(header, this, new[] { "EVENT_UNIT_ORDER" });
        }

        /// <summary>
        /// Deserializes the document access.
        /// </summary>
        /// <param name="documentData"></param>
        /// <returns></returns>
        public OdfDtEventUnitOrder Deserialize(Stream documentData)
        {
            // Data is stored on this instance, which ImportDocument then receives as its document.
            this.Data = this.DeserializeData(documentData);
            return this;
        }

        /// <summary>
        /// Import Olympic Extensions RelEventUnitOrder
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        public override IDocumentImportResult ImportDocument(OdfDtEventUnitOrder document)
        {
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            // These guards throw before any relation is read or updated.
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var documentImportResult = new DocumentImportResult(document);
            // Relations are read once per document and materialised as a list, so every code set
            // filters this same list instead of querying the handler again.
            var relTournamentNodes = _dataHandler.GetInstances<Rel_TournamentNode_TournamentNode>().ToList();

            // A missing item list gives an empty loop and an empty result.
            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, documentImportResult, relTournamentNodes);
            }

            return documentImportResult;
        }

        /// <summary>
        /// For one code set, finds the matching hierarchy relations and sends an order update for
        /// each of them.
        /// </summary>
        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult,
            List<Rel_TournamentNode_TournamentNode> relTournamentNodes)
        {
            var eventUnitCode = codeSet.Code;
            // The id is built from the code and the inherited Event, and it must equal the stored
            // TournamentNodeId exactly for a relation to match.
            var eventUnitId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(eventUnitCode, Event);
            // Where is lazy and runs when the foreach below enumerates it. A node with several
            // hierarchy relations gets one update per relation, and a node with none gets no
            // update at all.
            var relations = relTournamentNodes.Where(r =>
                r.TournamentNodeId == eventUnitId &&
                r.Type == Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);
            foreach (var relation in relations)
            {
                var mappingDelegate = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
                // The Order text is parsed once per relation, so a missing or non-numeric value
                // skips every relation of that code set. Example: "3" gives order 3, while "",
                // null or "3a" make TryParse return false.
                if (!int.TryParse(codeSet.Order, out var order))
                {
                    continue;
                }

                // The two node ids are copied from the matched relation; Order is the only value
                // taken from the document.
                mappingDelegate
                    .MapUnchecked(p => p.Order = order)
                    .MapUnchecked(p => p.TournamentNodeId = relation.TournamentNodeId)
                    .MapUnchecked(p => p.ParentTournamentNodeId = relation.ParentTournamentNodeId);

                // Update is used rather than CreateOrUpdate, matching the rule that only relations
                // already found in the data handler are touched.
                UpdateOrDelete(mappingDelegate, importResult, CrudState.Update);
            }
        }
    }
}
