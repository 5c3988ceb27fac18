/*
 * Builds a three-level tournament tree from ODF competition code lists. Detect uses the
 * "COMPETITION_CODE" tag, and Deserialize keeps the parsed data on this instance. For each code
 * set without a hyphen that has an English entry, ImportCodeSets writes a TOURNAMENT node, a
 * SEASON node and a COMPETITION node. It links them with two HIERARCHY relations, season under
 * tournament and competition under season. Node ids and most names come from the current Event,
 * and the code set supplies only the tournament code prefix and the competition description.
 */
using EnsureThat;
using System;
using System.IO;
using System.Linq;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Models;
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
    public class OdfDtCodesCompetitionCode : OdfImplementation<OdfDtCodesCompetitionCode>, IBaseDocumentDeserializer<OdfDtCodesCompetitionCode>
    {
        /// <summary>
        /// Created once in the constructor and reused for every code set, it turns Event into the
        /// tournament, season and competition node ids.
        /// </summary>
        private readonly TournamentNodeIdBuilder _tournamentNodeIdBuilder;

        public OdfDtCodesCompetitionCode(IPublisherManager publisherManager, IMessageValidator messageValidator,
            IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            _tournamentNodeIdBuilder = new TournamentNodeIdBuilder();
        }




        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfCodes(header, this, "COMPETITION_CODE");
        }

        public OdfDtCodesCompetitionCode Deserialize(Stream documentData)
        {
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCodesCompetitionCode document)
        {
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var result = new DocumentImportResult(document);

            foreach (CodeSetType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                // Only codes without a "-" are imported, so a code set whose code contains a
                // hyphen adds nothing to the result.
                if (!codeSet.Code.Contains("-"))
                {
                    ImportCodeSets(codeSet, result);
                }
            }

            return result;
        }



        private void ImportCodeSets(CodeSetType codeSet, IDocumentImportResult importResult)
        {
            // No English entry means no nodes and no relations for this code set. More than one
            // English entry throws.
            CodeSetLanguageType lang = codeSet.Language.SingleOrDefault(p => p.Language == "ENG");
            if (lang == null)
            {
                return;
            }

            // The id is derived from Event rather than the code set, so every imported code set
            // maps to the same tournament id.
            string tournamentNodeId = _tournamentNodeIdBuilder.GetTournamentId(Event);
            // The tournament name is looked up case-insensitively in ExcelInfo.CompetitionCodes,
            // with Event.Tournament passed as the fallback argument.
            string tournament = ExcelInfo.CompetitionCodes.GetOrDefault(Event.Tournament, StringComparison.InvariantCultureIgnoreCase, Event.Tournament);
            var builder = new MappingDelegateBuilder<TournamentNode>(Log);

            // Keeps the leading run of non-digit characters: "ABC123" gives "ABC", "AB1C" gives
            // "AB", and a code starting with a digit gives an empty string.
            string code = new string(codeSet.Code.TakeWhile(p => !char.IsDigit(p)).ToArray());
            builder.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapUnchecked(p => p.Type = TournamentNodeTypeKind.TOURNAMENT)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, tournament)
                .MapString(p => p.Name.ShortName, tournament)
                .MapString(p => p.Name.LongName, tournament)
                .MapString(p => p.Code, code);

            UpdateOrDelete(builder, importResult, CrudState.CreateOrUpdate);


            // The tournament id is saved before tournamentNodeId is reused for the season, because
            // the first relation needs it as the parent.
            string parentTournamentNodeId = tournamentNodeId;

            tournamentNodeId = _tournamentNodeIdBuilder.GetSeasonId(Event);

            builder = new MappingDelegateBuilder<TournamentNode>(Log);
            // The season node uses Event.Season as text for its code and for all three names.
            builder.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapUnchecked(p => p.Type = TournamentNodeTypeKind.SEASON)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Code, Event.Season.ToString())
                .MapString(p => p.Name.Name, Event.Season.ToString())
                .MapString(p => p.Name.ShortName, Event.Season.ToString())
                .MapString(p => p.Name.LongName, Event.Season.ToString());

            UpdateOrDelete(builder, importResult, CrudState.CreateOrUpdate);


            // Links the season (child) to the tournament (parent). It is sent after both nodes
            // have been submitted.
            var relationtBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
            relationtBuilder.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.ParentTournamentNodeId, parentTournamentNodeId)
                .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

            UpdateOrDelete(relationtBuilder, importResult, CrudState.CreateOrUpdate);



            // Shifts down one level: the season becomes the parent and the competition id becomes
            // the child for the second relation.
            parentTournamentNodeId = tournamentNodeId;
            tournamentNodeId = _tournamentNodeIdBuilder.GetCompetitionId(Event);

            builder = new MappingDelegateBuilder<TournamentNode>(Log);

            // Unlike the upper levels, the competition takes its names from the code set's English
            // description and its code from Event.CompetitionCode.
            builder.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapUnchecked(p => p.Type = TournamentNodeTypeKind.COMPETITION)
                .MapIf(p => p.Name == null, p => p.Name = new BaseFormattedName())
                .MapString(p => p.Name.Name, lang.Description)
                .MapString(p => p.Name.ShortName, lang.Description)
                .MapString(p => p.Name.LongName, lang.Description)
                .MapString(p => p.Code, Event.CompetitionCode);

            UpdateOrDelete(builder, importResult, CrudState.CreateOrUpdate);


            relationtBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);
            relationtBuilder.MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.ParentTournamentNodeId, parentTournamentNodeId)
                .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY);

            // Every submission in this method uses CreateOrUpdate, so a repeated import rewrites
            // the same ids and nothing is deleted.
            UpdateOrDelete(relationtBuilder, importResult, CrudState.CreateOrUpdate);
        }
    }
}
