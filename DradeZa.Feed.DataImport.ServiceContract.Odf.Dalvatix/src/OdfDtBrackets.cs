/*
 * Imports ODF bracket documents of type DT_BRACKETS into the feed's tournament-node and result
 * model. Detect recognises the document from its header and Deserialize fills the instance's Data.
 * ImportDocument then reads that Data, so the two calls must come in that order. ImportDocument
 * maps an overall RANKING result with its progress status, then for each bracket loads the stored
 * UNIT nodes of the same bracket and event and passes each bracket item to ImportResult.
 * ImportResult maps the unit's bracket position and competitors (through FillBracketCompetitor),
 * its result link and a start-list result. Units the document no longer names are republished with
 * their bracket cleared, and every change goes through UpdateOrDelete into one
 * DocumentImportResult.
 */
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Odf.Implementations;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Services.Extensions;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using DradeZa.Feed.Infrastructure.Extensions;
using TournamentNodeType = DradeZa.Feed.ServiceContract.TournamentNodeTypeKind;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// One instance holds both the deserialized document in Data and the import logic: Deserialize
    /// returns the same object, which is then passed to ImportDocument.
    /// </summary>
    public class OdfDtBrackets : OdfImplementation<OdfDtBrackets>, IBaseDocumentDeserializer<OdfDtBrackets>
    {
        private static readonly string[] NO_COMPETITOR_CODES = { "BYE", "TBD", "NOCOMP" };

        private readonly ITournamentNodeIdBuilder _tournamentNodeIdBuilder;
        private readonly IOdfTimeBuilder _odfTimeBuilder;
        private readonly IDataHandler _dataHandler;
        private readonly bool? _isTest;

        /// <summary>
        /// Fetched lazily by EnsureIndex and kept for the life of the instance, so the query
        /// handler is asked for the specification only once.
        /// </summary>
        private IIndexSpecification<TournamentNode> _tournamentNodeIndex;

        public OdfDtBrackets(IPublisherManager publisherManager, IMessageValidator messageValidator, IDataHandler dataHandler, ITournamentNodeIdBuilder tournamentNodeIdBuilder, IOdfTimeBuilder odfTimeBuilder, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // Each check throws when its dependency is null, so the instance is never built with a
            // missing builder or data handler.
            Ensure.That(tournamentNodeIdBuilder, "tournamentNodeIdBuilder").IsNotNull();
            Ensure.That(odfTimeBuilder, "odfTimeBuilder").IsNotNull();
            Ensure.That(dataHandler, "dataHandler").IsNotNull();

            _tournamentNodeIdBuilder = tournamentNodeIdBuilder;
            _odfTimeBuilder = odfTimeBuilder;
            _dataHandler = dataHandler;
            // True only when the event context's discipline code is exactly "GEN" under ordinal
            // comparison; a missing context, discipline or code gives false.
            _isTest = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? false;
        }

        /// <summary>
        /// Ensure that an index exists for the different properties in <see cref="TournamentNode"/>.
        /// </summary>
        private void EnsureIndex()
        {
            // Once the specification is cached, later imports skip both the lookup and the index
            // check.
            if (_tournamentNodeIndex != null)
            {
                return;
            }

            // Add TournamentNode.Type to the indexed fields.
            _tournamentNodeIndex = PublisherManager.QueryHandler.GetIndexSpecification<TournamentNode>();

            // Only add new indexes if the type isn't indexed yet...
            if (!_tournamentNodeIndex.IndexedProperties.Contains(nameof(TournamentNode.Type)))
            {
                // Add the indexed properties...
                _tournamentNodeIndex.Add<TournamentNodeType>(t => t.Type);

                // ... and apply the specification
                PublisherManager.QueryHandler.ApplyIndexSpecification(_tournamentNodeIndex);
            }
        }

        /// <summary>
        /// Translates an ODF bracket code into the code stored on TournamentNode.Bracket: "FNL"
        /// gives "FINAL" and "BRN" gives "BRONZE". Any other code, including null, gives an empty
        /// string, which then matches only nodes whose bracket code is also empty.
        /// </summary>
        private string GetTnBracketCode(string bracketCode)
        {
            switch (bracketCode)
            {
                case "FNL":
                    return "FINAL";
                case "BRN":
                    return "BRONZE";
                default:
                    return "";
            }
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Recognition depends only on the document type found in the header; the file name
            // plays no part.
            return DetectOdfDocumentType(header, this, new[] { "DT_BRACKETS" });
        }

        public OdfDtBrackets Deserialize(Stream documentData)
        {
            // Data is stored on this instance, so ImportDocument must be called with the returned
            // object after Deserialize.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtBrackets document)
        {
            // These checks throw before anything is published, so a document without Data or
            // without a Competition yields no partial import.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
            Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

            var result = new DocumentImportResult(document);

            var odfBrackets = document.Data.Root;
            var comp = odfBrackets.Competition;

            // Builds the overall ranking result for the whole document; UpdateOrDelete applies it
            // only after all brackets are processed.
            var mappingResult = new MappingDelegateBuilder<DradeZa.Feed.ServiceContract.Result>(Log);

            // Result Status
            var x = comp?.ExtendedInfos?.Progress?.UnitsComplete;
            // Both progress counts are nullable and are mapped onto Status.X and Status.Y only
            // when present, so a missing count is not written.
            var y = comp?.ExtendedInfos?.Progress?.UnitsTotal;

            var status = BaseXOfYStatusKind.UNDEFINED;
            // The ODF status is converted by member name into a BaseXOfYStatusKind. When no member
            // of that name exists, the status stays UNDEFINED and Status.Status is not mapped.
            if (odfBrackets.ResultStatus.HasValue
                && Enum.TryParse(Enum.GetName(typeof (ResultStatusType), odfBrackets.ResultStatus.Value), out BaseXOfYStatusKind resultStatus))
            {
                status = resultStatus;
            }

            // The index on TournamentNode.Type has to exist before the Where queries on Type
            // further down.
            EnsureIndex();

            // Date and time are combined into one value; when the result is null, the status
            // timestamp is mapped as null.
            var dateTime = odfBrackets.Date.ToDateTime() + _odfTimeBuilder.ParseOfTime(odfBrackets.Time);
            var timeStamp = dateTime?.ToBaseDateTimeTransport();
        
            // The ranking id is the document code with a RANKING- prefix, so "ABC1" becomes
            // "RANKING-ABC1"; the event-phase link below uses the same id.
            var resultId = $"RANKING-{odfBrackets.DocumentCode}";
            mappingResult.MapString(p => p.ResultId, resultId).MapUnchecked(p => p.Type = ResultTypeKind.RANKING).MapIf(p => p.Status == null, p => p.Status = new BaseXOfY())
                .MapString(p => p.Status.Last, comp?.ExtendedInfos?.Progress?.LastUnit)
                .MapIf(p => x.HasValue, p => p.Status.X = x.Value)
                .MapIf(p => y.HasValue, p => p.Status.Y = y.Value)
                .MapIf(p => status != BaseXOfYStatusKind.UNDEFINED, p => p.Status.Status = status)
            .MapUnchecked(p => p.Status.TimeStamp = timeStamp);

            // EventPhase | Bracket
            if (comp != null)
            {
                // Trailing dashes are removed so the code works as a prefix of unit result system
                // codes: "ABC1----" gives "ABC1", which matches a unit such as "ABC1XYZ".
                var eventRscPart = odfBrackets.DocumentCode.TrimEnd('-');

                foreach (var bracket in comp.Bracket)
                {
                    String bracketCode = GetTnBracketCode(bracket.Code);
                    // Loads every stored UNIT node of this bracket and event, once per bracket.
                    // ToList gives a mutable list, and ImportResult removes from it each unit that
                    // the document still contains.
                    var unitsInBracket =
                        PublisherManager.QueryHandler.Where<TournamentNode>(tn => tn.Type == TournamentNodeType.UNIT).Where(
                            tn => tn.Bracket?.Code == bracketCode && tn.ResultSystemCode != null && tn.ResultSystemCode.StartsWith(eventRscPart))
                            .ToList();

                    // Bracket
                    foreach (var bracketItems in bracket.BracketItems)
                    {
                        foreach (var bracketItem in bracketItems.BracketItem)
                        {
                            // The raw ODF bracket code is passed here, not the translated one;
                            // ImportResult translates it itself.
                            ImportResult(timeStamp, bracketItem, bracket.Code, bracketItems.Code, result, unitsInBracket);
                        }
                    }

                    // Delete phantom units
                    if (unitsInBracket.Any())
                    {
                        // Any unit still in the list was not named by a bracket item. Its bracket
                        // data is cleared and the node is republished, while the node itself is
                        // kept.
                        foreach (var tournamentNode in unitsInBracket)
                        {
                            tournamentNode.Bracket = null;
                            PublisherManager.PublishHandler.Publish(tournamentNode);
                        }
                    }
                }
            }

            // The ranking result is written only after every bracket item has been imported.
            UpdateOrDelete<Result>(mappingResult, result);

            var mappingRelResultTn = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

            // result <-> eventPhase rel
            var tournamentNodeResultId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(odfBrackets.DocumentCode, Event);
            // Links the ranking result to the event-phase node, whose id is derived from the
            // document code and Event.
            mappingRelResultTn.MapString(p => p.TournamentNodeId, tournamentNodeResultId)
                              .MapString(p => p.ResultId, resultId);
            
            UpdateOrDelete(mappingRelResultTn, result);

            return result;
        }

        /// <summary>
        /// Maps one bracket item onto three records: the unit's TournamentNode with bracket code,
        /// phase, position and competitors; the link from RESULT-{unit} to that node; and a
        /// start-list Result for the unit.
        /// </summary>
        private void ImportResult(BaseDateTime dateTime, BracketItemType bracketItem, string bracketCode, string bracketItemCode, DocumentImportResult documentImportResult, IList<TournamentNode> unitsInBracket)
        {
            var bracketMapping = new MappingDelegateBuilder<TournamentNode>(Log);
            var tournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(bracketItem.Unit, Event);

            // Remove TN from unit list
            var tournamentNode = unitsInBracket.FirstOrDefault(tn => tn.TournamentNodeId == tournamentNodeId);
            // Removing the unit from the shared list marks it as still present, so ImportDocument
            // does not clear its bracket afterwards.
            if (tournamentNode != null)
            {
                unitsInBracket.Remove(tournamentNode);
            }

            var bracketOdfCode = GetTnBracketCode(bracketCode);

            // The bracket item code gives the round counted back from the final: "SFNL" gives 2
            // and "R32-" gives 5, and any unknown code gives 0.
            var phase = 0;
            switch (bracketItemCode)
            {
                case "FNL":
                case "FNL-":
                    phase = 1;
                    break;
                case "SFL":
                case "SFNL":
                    phase = 2;
                    break;
                case "QFL":
                case "QFNL":
                    phase = 3;
                    break;
                case "8FL":
                case "8FNL":
                    phase = 4;
                    break;
                case "R32-":
                    phase = 5;
                    break;
                case "R64-":
                    phase = 6;
                    break;
                case "R128":
                    phase = 7;
                    break;
                default:
                    // 0 is for the default case.
                    phase = 0;
                    break;
            }


            var pos = bracketItem.Position;

            // Bracket is replaced by a new BaseBracket on every import, so competitors from
            // earlier imports are dropped before the current ones are added. ResultSystemCode is
            // set to the unit code only when the node has none yet.
            bracketMapping.MapString(p => p.TournamentNodeId, tournamentNodeId)
                    .MapUnchecked(p => p.Bracket = new BaseBracket())
                    .MapIf(p => p.ResultSystemCode == null, p => p.ResultSystemCode = bracketItem.Unit)
                    .MapString(p => p.Bracket.Code, bracketOdfCode)
                    .MapUnchecked(p => p.Bracket.Phase = phase)
                    .MapUnchecked(p => p.Bracket.Pos = pos);

            // Competitors are added to the bracket in document order.
            foreach (var bracketCompetitorPlaceType in bracketItem.CompetitorPlace)
            {
                var baseCompetitor = FillBracketCompetitor(bracketCompetitorPlaceType, bracketMapping);
                bracketMapping.MapUnchecked(t => t.Bracket.Competitors.Add(baseCompetitor));
            }

            UpdateOrDelete(bracketMapping, documentImportResult);


            // The result id of each unit is its unit code with a RESULT- prefix.
            var resultId = $"RESULT-{bracketItem.Unit}";
            var mappingRelResultTn = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

            // result <-> unit rel
            mappingRelResultTn.MapString(x => x.ResultId, resultId)
                              .MapString(x => x.TournamentNodeId, tournamentNodeId);

            var mappingResult = new MappingDelegateBuilder<Result>(Log);
            UpdateOrDelete(mappingRelResultTn, documentImportResult);

            // The result is changed only while its status is UNDEFINED or STARTLIST, so a result
            // that has moved on to a later status keeps its entries and timestamp.
            mappingResult.MapString(x => x.ResultId, resultId)
                         .MapIf(x => x.Type == ResultTypeKind.UNDEFINED, x => x.Type = ResultTypeKind.RANKING)
                         .MapIf(x => x.Status.Status.In(new[] { BaseXOfYStatusKind.UNDEFINED, BaseXOfYStatusKind.STARTLIST }), res =>
                         {

                             res.Status.Status = BaseXOfYStatusKind.STARTLIST;
                             res.Status.TimeStamp = dateTime;
                             
                             // Results whose participant no longer appears among this item's
                             // competitors are collected first and removed afterwards, because a
                             // list cannot be changed while it is being enumerated.
                             var toRemove = new List<BaseCompleteResult>();
                             foreach (var result in res.Results)
                             {
                                 // A result with a null ParticipantId matches a competitor place
                                 // that has no competitor, so such a result is kept.
                                 var competitor = bracketItem.CompetitorPlace.FirstOrDefault(x => x.Competitor?.Code == result.ParticipantId);
                                 if (competitor == null)
                                 {
                                     toRemove.Add(result);
                                 }
                             }
                             
                             foreach (var remove in toRemove)
                                 res.Results.Remove(remove);
                             
                             foreach (var competitorPlace in bracketItem.CompetitorPlace)
                             {
                                 // A place without a competitor adds no result entry.
                                 if (competitorPlace.Competitor != null)
                                 {
                                     var resultComp = res.Results.FirstOrDefault(r => r.ParticipantId == competitorPlace.Competitor.Code);
                                     if (resultComp == null)
                                     {
                                         resultComp = new BaseCompleteResult() { ParticipantId = competitorPlace.Competitor?.Code };
                                         res.Results.Add(resultComp);
                                     }
                                     // Start order comes from StartOrder, or from Pos when
                                     // StartOrder is empty, and falls back to 0 when the text is
                                     // not an integer: StartOrder "" with Pos "3" gives 3, while
                                     // StartOrder "A" gives 0.
                                     resultComp.Start.Order = int.TryParse(string.IsNullOrEmpty(competitorPlace.StartOrder) ? competitorPlace.Pos : competitorPlace.StartOrder, out var startOrder) ?
                                         startOrder : 0;
                                     resultComp.Start.Position = competitorPlace.Pos;
                                     resultComp.Start.Bib = competitorPlace.Competitor?.Bib;
                                 }
                             }
                         });

            UpdateOrDelete(mappingResult, documentImportResult);
        }


        /// <summary>
        /// Copies one ODF competitor place into a BaseBracketCompetitor. Pos is parsed to an
        /// integer and becomes 0 when it is missing or not numeric, while StartOrder stays text.
        /// </summary>
        private BaseBracketCompetitor FillBracketCompetitor(BracketCompetitorPlaceType bracketCompetitor, MappingDelegateBuilder<TournamentNode> tournamentNodeBuilder)
        {
            // The place's own Code becomes Status. A previous unit, when given, is turned into an
            // enhanced node id, and its Value defaults to an empty string.
            var competitor = new BaseBracketCompetitor()
            {
                Pos = int.TryParse(bracketCompetitor.Pos, out var baseCompetitorPos) ? baseCompetitorPos : 0,
                StartOrder = bracketCompetitor.StartOrder,
                Code = bracketCompetitor.Competitor?.Code,
                Status = bracketCompetitor.Code,
                WLT = bracketCompetitor.WLT,
                Rank = bracketCompetitor.Rank,
                Result = bracketCompetitor.Result,
                Diff = bracketCompetitor.Diff,
                QualificationMark = bracketCompetitor.QualificationMark,
                IRM = bracketCompetitor.IRM,
                Previous = bracketCompetitor.PreviousUnit != null
                    ? new BasePrevious
                    {
                        TournamentNodeId = _tournamentNodeIdBuilder.ToEnhancedTournamentNodeId(bracketCompetitor.PreviousUnit.Unit, Event),
                        WinnerLooserFlag = bracketCompetitor.PreviousUnit.WLT,
                        Value = bracketCompetitor.PreviousUnit.Value ?? ""
                    }
                    : null,
            };

            // Strike-out and photo-finish values are kept as extension details; a blank or
            // whitespace strike-out is not added.
            if (!string.IsNullOrWhiteSpace(bracketCompetitor.StrikeOut))
            {
                competitor.Details.Add(new BaseExtension { Code = "STRIKEOUT", Value = bracketCompetitor.StrikeOut });
            }

            if (bracketCompetitor.PhotoFinish != null)
            {
                competitor.Details.Add(new BaseExtension { Code = "PHOTOFINISH", Value = bracketCompetitor.PhotoFinish.ToString() });
            }

            return competitor;
        }

    }
}
