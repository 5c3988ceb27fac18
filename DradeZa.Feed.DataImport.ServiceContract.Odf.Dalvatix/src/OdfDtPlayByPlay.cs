/*
 * Recognises ODF play-by-play documents, deserialises them into this instance's Data, and imports
 * their actions as PlayByPlay records. Import takes the first Actions block of the competition and
 * groups its actions by period. For each group it builds one tournament node id and maps each
 * action, with its officials, athletes, guides and coaches as actors. Each group is then submitted
 * as an update into one shared result. Deserialize must run before ImportDocument, because import
 * reads the Data that was stored on the document object.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using System.IO;
using System.Linq;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtPlayByPlay : OdfImplementation<OdfDtPlayByPlay>, IBaseDocumentDeserializer<OdfDtPlayByPlay>
    {
        /// <summary>
        /// Builds the tournament node id for each period group from the document code, the event
        /// and either the subcode or the period.
        /// </summary>
        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;

        public OdfDtPlayByPlay(IPublisherManager publisherManager, IMessageValidator messageValidator,
            ITournamentNodeIdBuilder tournamentNodeIdBuilder, IOdfDeserializer odfDeserializer, IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler) : base(
            publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            Ensure.That(tournamentNodeIdBuilder, nameof(tournamentNodeIdBuilder)).IsNotNull();
            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Detection looks only at the header and the document type code; the file name is not
            // used.
            return DetectOdfDocumentType(header, this, "DT_PLAY_BY_PLAY");
        }

        public OdfDtPlayByPlay Deserialize(Stream documentData)
        {
            // The same object acts as both deserialiser and document, so the parsed data stays on
            // this instance and is read later through the document argument.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtPlayByPlay document)
        {
            // These guards throw before any result is built when the document, its data or its
            // competition is null.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var result = new DocumentImportResult(document);

            var source = document.Data.Root;
            var competition = source.Competition;
            var mapper = new MappingDelegateBuilder<PlayByPlay>(Log);

            // When DocumentSubcode is present it replaces the period key in every node id, so all
            // period groups would receive the same id.
            var sportType = "";
            if (!string.IsNullOrEmpty(source.DocumentSubcode))
            {
                sportType = source.DocumentSubcode;
            }

            // Only the first Actions element is imported; with none, the loop is skipped and an
            // empty result is returned.
            var actionsType = competition.Actions.FirstOrDefault();

            if (actionsType != null)
                foreach (var playByPlay in actionsType.Action.GroupBy(a => a.Period))
                {
                    var id = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(source.DocumentCode,
                        Event, sportType != "" ? sportType : playByPlay.Key);
                    // The same mapper instance is reused for every period group, receiving a new
                    // node id and mapping delegate on each pass.
                    mapper.MapString(p => p.TournamentNodeId, id);
                    mapper.MapUnchecked(p =>
                    {
                        // The delegate adds one BaseAction to p.Actions for every action in this
                        // period group.
                        foreach (var action in playByPlay)
                        {
                            // A non-numeric Order falls back to 0 (e.g. "12" gives 12, "" gives
                            // 0); Category is always "ACTION" and both trailing rally flags are
                            // false.
                            var baseAction = new BaseAction {
                                ActionId = action.Id,
                                RelatedActionId = action.PId,
                                Order = int.TryParse(action.Order, out var index) ? index : 0,
                                Category = "ACTION",
                                Type = action.Action,
                                SubType = action.ActionAdd,
                                ActionDesc = action.ActionDesc,
                                Comment = action.Comment,
                                GameTime = action.When,
                                Result = action.Result,
                                Score = new BaseScore(action.ScoreH, action.ScoreA),
                                Lead = new BaseScore(action.LeadH, action.LeadA),
                                ShootOut = new BaseScore(action.SO_H, action.SO_A),
                                Location = new BaseLocation(action.X, action.Y, action.Z, action.Loc),
                                Rally = new BaseRally(action.Rally, action.Line, action.Win, false, false),
                                Speed = action.Speed,
                                TimeStamp = action.TimeStamp?.ToBaseDateTimeTransport()
                            };
                            // The action is added before its actors, which are attached afterwards
                            // through the same baseAction reference.
                            p.Actions.Add(baseAction);
                            
                            // Officials are optional and are recorded with role OFFICIAL and no
                            // team id.
                            if (action.Officials != null)
                            {
                                foreach (var official in action.Officials)
                                {
                                    var officialActor = new BaseActor();
                                    baseAction.Actors.Add(officialActor);
                                    officialActor.ParticipantId = official.Code;
                                    officialActor.Role = "OFFICIAL";
                                    // Order stays unset when the official's order is not a whole
                                    // number.
                                    if (int.TryParse(official.Order, out var order1)) officialActor.Order = order1;
                                }
                            }

                            // Each competitor contributes its athletes, their guides and its
                            // coaches, all tagged with the competitor code as TeamId.
                            foreach (var competitor in action.Competitor)
                            {
                                if (competitor.Composition != null)
                                {
                                    foreach (var composition in competitor.Composition.Athlete)
                                    {
                                        var baseActor = new BaseActor();
                                        baseAction.Actors.Add(baseActor);
                                        baseActor.TeamId = competitor.Code;
                                        baseActor.ParticipantId = composition.Code;
                                        baseActor.Role = composition.Role;
                                        if (int.TryParse(composition.Order, out var order)) baseActor.Order = order;

                                        // A missing item list is treated as empty, so athletes
                                        // without guides add no guide actors.
                                        foreach (var guideType in composition._Items.AsEmptyInsteadOfNull<GuideType>())
                                        {
                                            var guideActors = new BaseActor();
                                            baseAction.Actors.Add(guideActors);
                                            guideActors.TeamId = competitor.Code;
                                            guideActors.ParticipantId = guideType.GuideID;
                                            guideActors.Role = "GUIDE";
                                            // The guide takes its athlete's order, not an order of
                                            // its own, so it is placed alongside that athlete.
                                            if (int.TryParse(composition.Order, out var order2))
                                                guideActors.Order = order2;
                                        }
                                    }
                                }

                                if (competitor.Coaches != null)
                                {
                                    foreach (var composition in competitor.Coaches)
                                    {
                                        var baseActor = new BaseActor();
                                        baseAction.Actors.Add(baseActor);
                                        baseActor.TeamId = competitor.Code;
                                        baseActor.ParticipantId = composition.Code;
                                        // Coaches always get the fixed role COACH, whatever role
                                        // data the source carries.
                                        baseActor.Role = "COACH";
                                        if (int.TryParse(composition.Order, out var order)) baseActor.Order = order;
                                    }
                                }
                            }
                        }
                    });
                    // Each period group is submitted with the Update state into the shared result.
                    UpdateOrDelete(mapper, result, CrudState.Update);
                }

            return result;
        }
    }
}
