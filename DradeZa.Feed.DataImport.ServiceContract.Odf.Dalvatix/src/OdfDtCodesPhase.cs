/*
 * Imports phase code sets as tournament nodes, each with a parent link and category links. Detect
 * checks the header for PHASE, Deserialize fills Data, and ImportDocument feeds every code set to
 * ImportCodeSets. A code set is used when it has an English entry and its discipline fits the
 * event's. For such a code set, ImportCodeSets builds one enhanced node id from the code and
 * Event. That id keys the PHASE node, a HIERARCHY relation to its parent, and three category
 * relations, all added in that order to one DocumentImportResult.
 */
using System;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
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

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCodesPhase : OdfImplementation<OdfDtCodesPhase>, IBaseDocumentDeserializer<OdfDtCodesPhase>
    {
        /// <summary>
        /// Created once in the constructor and used only for the node's own id; the parent id below
        /// uses fresh builders.
        /// </summary>
        private readonly TournamentNodeIdBuilder _nodeIdBuilder;
        /// <summary>
        /// Holds the discipline code of the event context. It is null when the context or its
        /// discipline is absent, which turns off the discipline filter in ImportCodeSets.
        /// </summary>
        private readonly string _discipline;

        public OdfDtCodesPhase(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _discipline = eventContext?.Discipline?.Code;
            _nodeIdBuilder = new TournamentNodeIdBuilder();
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this,
                "PHASE");
        }

        public OdfDtCodesPhase Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesPhase document)
        {
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document, nameof(document)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data, nameof(document.Data)));
            EnsureThat.EnsureThatAnyExtensions.IsNotNull(EnsureThat.Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)));

            var result = new DocumentImportResult(document);

            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportCodeSets(codeSet, result);
            }

            return result;
        }

        private void ImportCodeSets(CodeSetType codeSet,
            IDocumentImportResult importResult)
        {
            var codeSetLanguage = codeSet.Language
                .SingleOrDefault(p => p.Language == "ENG");

            if (codeSetLanguage == null)
            {
                return;
            }

            var discipline = codeSet.Discipline?.Trim();

            // A code set is skipped only when both disciplines are known and differ, ignoring
            // case. Only the code set side is trimmed. With context code ABC, " abc " is kept, XYZ
            // is skipped and a missing discipline is kept.
            if (_discipline != null &&
                discipline != null &&
                !_discipline.Equals(discipline, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var mapping1 = new MappingDelegateBuilder<TournamentNode>(Log);

            // This id keys the node and every relation below, so all records of one phase share
            // it.
            var tournamentNodeId = _nodeIdBuilder.ToEnhancedTournamentNodeId(
                codeSet.Code, Event, null);

            // The code set Code also becomes ResultSystemCode. Schedule is stored as a SCHEDULE
            // detail with null type and unit.
            mapping1.MapString(p => p.TournamentNodeId, tournamentNodeId)
                    .MapUnchecked(p => p.Type = TournamentNodeTypeKind.PHASE)
                    .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                    .MapString(p => p.Name.Name, codeSetLanguage.Description)
                    .MapString(p => p.Name.ShortName, codeSetLanguage.ShortDescription)
                    .MapString(p => p.Name.LongName, codeSetLanguage.LongDescription)
                    .MapString(p => p.ResultSystemCode, codeSet.Code)
                    .MapListBaseExtension(p => p.Details,
                        BaseCode.Parse("SCHEDULE"),
                        BaseType.Null(),
                        BaseUnit.Null(),
                        BaseValue.Parse(codeSet.Schedule));
            UpdateOrDelete(mapping1, importResult);

            var mapping2 = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
            var tournamentNodeType = TournamentNodeTypeKind.PHASE;

            // The parent id is derived from the code and the type text PHASE, then enhanced with
            // Event the same way as the child id.
            var parentTournamentNodeId =
                new TournamentNodeIdBuilder()
                .BuildParentTournamentNodeId(codeSet.Code, tournamentNodeType.ToString(),
                    codeSet.Code);

            var parentEnhancedTournamentNodeId =
                new TournamentNodeIdBuilder()
                .ToEnhancedTournamentNodeId(parentTournamentNodeId, Event, null);

            // Order falls back to 0 when the code set Order is null, empty or not an integer: "3"
            // gives 3, while "3a" gives 0.
            mapping2.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.ParentTournamentNodeId, parentEnhancedTournamentNodeId)
                .MapUnchecked(p => p.Order = int.TryParse(codeSet.Order, out var order) ? order : 0)
                .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);
            UpdateOrDelete(mapping2, importResult);

            // The same builder is mapped and submitted three times, once each for Type,
            // CompetitionFormatType and ProgressionType, and every time with the phase node id.
            var mapping3 = new MappingDelegateBuilder<Rel_TournamentNode_Category>(Log)
                .MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.CategoryId, codeSet.Type);
            UpdateOrDelete(mapping3, importResult);

            mapping3.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.CategoryId, codeSet.CompetitionFormatType);
            UpdateOrDelete(mapping3, importResult);

            mapping3.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.CategoryId, codeSet.ProgressionType);
            UpdateOrDelete(mapping3, importResult);
        }
    }
}
