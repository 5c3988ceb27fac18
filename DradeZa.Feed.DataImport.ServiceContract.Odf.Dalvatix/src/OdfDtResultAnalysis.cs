/*
 * Imports an ODF document of type DT_RESULT_ANALYSIS into the feed model. Detect recognises the
 * document from its header, Deserialize stores the parsed body in Data, and ImportDocument then
 * needs that Data to be set. ImportDocument builds mapping delegates for the main Result, for its
 * link to the unit's tournament node and, for each intermediate extended info, for an intermediate
 * TournamentNode, its hierarchy link, its own Result and that Result's link. Each builder is
 * handed to UpdateOrDelete with the shared import result. The test flag computed in the
 * constructor is passed to every member handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EnsureThat;
using Omg.Types;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Definitions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

/// <summary>
/// Handles DT_RESULT_ANALYSIS documents. The same instance acts as detector, deserializer and
/// importer, and the parsed document lives in the inherited Data property.
/// </summary>
public class OdfDtResultAnalysis : OdfImplementation<OdfDtResultAnalysis>,
                                   IBaseDocumentDeserializer<OdfDtResultAnalysis>
{
    /// <summary>
    /// Combines the ODF time string with the document date to build result timestamps.
    /// </summary>
    private readonly IOdfTimeBuilder _odfTimeBuilder;
    private readonly IDataHandler    _dataHandler;
    /// <summary>
    /// Computed once in the constructor and never null after it. It is true only when the event's
    /// discipline code is exactly "GEN", and it is forwarded to every member handler.
    /// </summary>
    private readonly bool?           _isTest;

    /// <summary>
    /// The event context may be null, which turns the test flag off. The other dependencies are
    /// passed to the base class or checked here.
    /// </summary>
    public OdfDtResultAnalysis(IPublisherManager       publisherManager,
                               IMessageValidator       messageValidator,
                               IDataHandler            dataHandler,
                               IOdfTimeBuilder         odfTimeBuilder,
                               IOdfDeserializer        odfDeserializer,
                               IEventContext?          eventContext,
                               ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager: publisherManager,
               validator: messageValidator,
               odfDeserializer: odfDeserializer,
               eventContext: eventContext,
               loggingApplicationHandler: loggingApplicationHandler)
    {
        // Ensure throws at once on a null dependency, so the instance is never built in a
        // half-usable state.
        Ensure.That(odfTimeBuilder)
              .IsNotNull();

        Ensure.That(dataHandler)
              .IsNotNull();

        _odfTimeBuilder                    = odfTimeBuilder;
        _dataHandler                       = dataHandler;
        // Ordinal comparison, so "gen" does not count. A null context, discipline or code at any
        // step yields false through the ?? fallback.
        _isTest = eventContext?.Discipline?.Code?.Equals("GEN",
                                                         StringComparison.Ordinal) ?? false;
    }

    /// <summary>
    /// The file name is not used; detection depends only on the header and the ODF document type
    /// name passed on.
    /// </summary>
    public override IBaseDocumentDetectionResult Detect(string fileName,
                                                        string header)
    {
        // Passes this instance, so a match hands back the same object that will later deserialize
        // and import the document.
        return DetectOdfDocumentType(header,
                                     this,
                                     "DT_RESULT_ANALYSIS");
    }

    /// <summary>
    /// Stores the parsed body on the instance and returns it, so the returned object is itself the
    /// document for ImportDocument.
    /// </summary>
    public OdfDtResultAnalysis Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);
        return this;
    }

    /// <summary>
    /// The three Ensure checks stop a document that has not been deserialized, or has no
    /// Competition, before any builder is created.
    /// </summary>
    public override IDocumentImportResult ImportDocument(OdfDtResultAnalysis document)
    {
        Ensure.That(document)
              .IsNotNull();

        Ensure.That(document.Data)
              .IsNotNull();

        Ensure.That(document.Data.Root.Competition)
              .IsNotNull();

        var                    importResult = new DocumentImportResult(document);
        BodyType? root         = document.Data.Root;

        // All three steps add their builders to the same import result, in this order.
        CreateResultTopics(root,
                           importResult);

        CreateRelTournamentNodeResult(root,
                                      importResult);

        CreateExtendedInfos(root,
                            importResult);

        return importResult;
    }

    /// <summary>
    /// Gives the main result key, for example DocumentCode "ABC" becomes "RESULT-ABC". Intermediate
    /// result ids extend the same pattern with "-INT" and the position.
    /// </summary>
    private string GetResultId(BodyType root)
    {
        return $"RESULT-{root.DocumentCode}";
    }

    /// <summary>
    /// Builds one Result mapping that sets the id, the type, the status and the timestamp, then the
    /// periods and then one delegate per competitor result. Existing entries for participants that
    /// are no longer in the document are removed first, and the builder goes to UpdateOrDelete.
    /// </summary>
    private void CreateResultTopics(BodyType? root,
                                    IDocumentImportResult importResult)
    {
        // The ODF status is matched by enum member name. A ResultStatusType member whose name has
        // no match in BaseXOfYStatusKind, or a value with no name, leaves the status UNDEFINED.
        var status = BaseXOfYStatusKind.UNDEFINED;
        if (root.ResultStatus.HasValue)
        {
            if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType),
                                           root.ResultStatus.Value),
                              out BaseXOfYStatusKind parsedStatus))
            {
                status = parsedStatus;
            }
        }

        var builder = new MappingDelegateBuilder<Result>(Log);

        builder.MapString(p => p.ResultId,
                          GetResultId(root))
               .MapUnchecked(p =>
                {
                    p.Type = ResultTypeKind.RESULT;
                })
               .MapIf(p => p.Status is null,
                      p =>
                {
                    // A Status object is created only when missing, so the delegates that follow
                    // can write into it without null checks.
                    p.Status = new BaseXOfY();
                })
               .MapUnchecked(p => p.Status.Status = status)
               .MapUnchecked(p =>
                {
                    // Date and time are added as nullable values, so when the date conversion
                    // yields null the sum is null and the timestamp is cleared rather than set.
                    DateTime? dt = root.Date.ToDateTime() + _odfTimeBuilder.ParseOfTime(root.Time);
                    p.Status.TimeStamp = dt?.ToBaseDateTimeTransport();
                 });

        AddPeriods(builder,
                   root.Competition.Periods);

        // Marks for removal every existing BaseCompleteResult whose ParticipantId equals no
        // competitor code in the document, so competitors dropped from the document disappear from
        // the stored result.
        builder.ClearListEntriesBeforeMapping(r => r.Results,
                                              bcr => !root.Competition.Result.AsEmptyInsteadOfNull()
                                                          .Any(odfR => odfR.Competitor.Code == bcr.ParticipantId));

        var resultCount = 0;

        foreach (var result in root.Competition.Result)
        {
            // Copies the counter for each delegate, so every delegate keeps the index of its own
            // entry. Capturing resultCount itself would give every delegate the value the counter
            // holds when the delegate runs.
            var resultI = resultCount++;

            builder.MapUnchecked(p =>
            {
                var participantId = result.Competitor?.Code;

                // SingleOrDefault throws if two stored entries share the participant code
                // (ignoring case). One match is updated in place and no match creates a new entry.
                var baseCompleteResult = p.Results
                                          .SingleOrDefault(q => q.ParticipantId?.Equals(participantId,
                                                                                        StringComparison.OrdinalIgnoreCase) ?? false);

                if (baseCompleteResult is null)
                {
                    baseCompleteResult = new BaseCompleteResult
                    {
                        ParticipantId = participantId,
                    };
                    // A new entry is inserted at its position in the document, so new competitors
                    // appear in document order among the kept ones.
                    p.Results
                     .Insert(resultI,
                             baseCompleteResult);
                }

                // Creates any missing sub-objects before the field writes below.
                baseCompleteResult.Start  ??= new BaseStart();
                baseCompleteResult.Result ??= new BaseResult();
                baseCompleteResult.Result.Rank ??= new BaseRank();

                baseCompleteResult.Start.Bib = result.Competitor.Bib;
                // For example, SortOrder "3" sets both RankOrder and Order to 3. A missing or
                // non-numeric value leaves the previous values untouched.
                if (int.TryParse(result.SortOrder ?? string.Empty,
                                 out int sortOrder))
                {
                    baseCompleteResult.Result.Rank.RankOrder = sortOrder;
                    baseCompleteResult.Result.Order          = sortOrder;
                }
                if (int.TryParse(result.StartSortOrder ?? string.Empty,
                                 out int startSortOrder))
                {
                    baseCompleteResult.Start.Order = startSortOrder;
                }
                baseCompleteResult.Start.Position = result.StartOrder;
                baseCompleteResult.Result.Rank.Rank = result.Rank ?? ""; //Rank should be "" and not null
                // Only an explicit Y counts as equal or pending; any other value, or none, gives
                // false.
                baseCompleteResult.Result.Rank.IsEqual  = result.RankEqual is RankEqualType.Y;
                baseCompleteResult.Result.Result        = result.Result;
                baseCompleteResult.Result.Difference    = result.Diff;
                baseCompleteResult.Result.IRM           = result.IRM;
                baseCompleteResult.Result.Penalty       = result.Pty;
                baseCompleteResult.Result.WLT           = result.WLT;
                baseCompleteResult.Result.IsPending     = result.Unchecked is UncheckedType.Y;
                baseCompleteResult.Result.QualificationMark = result.QualificationMark ?? null;
                baseCompleteResult.Result.Value = result.PhotoFinish?.ToString() ?? null;

                // Each record indicator is looked up or created by record type and code, so a
                // repeated indicator updates the same entry.
                foreach (var recordVisual in result.RecordIndicators.AsEmptyInsteadOfNull())
                {
                    var recordIndicator = OdfDtResult.GetOrCreate(baseCompleteResult.Result.RecordIndicators,
                                                                  recordVisual.RecordType,
                                                                  recordVisual.Code);

                    if (int.TryParse(recordVisual.Order ?? string.Empty,
                                     out int outOrder))
                    {
                        recordIndicator.Order = outOrder;
                    }

                    // Equalled "Y" in any case sets true. Any other value, including "N", sets
                    // null rather than false.
                    if (!string.IsNullOrEmpty(recordVisual.Equalled) && "Y".Equals(recordVisual.Equalled,
                                           StringComparison.OrdinalIgnoreCase))
                    {
                        recordIndicator.IsEqualled = true;
                    }
                    else
                    {
                        recordIndicator.IsEqualled = null;
                    }
                }

                // Passes the member codes listed in the document to the member list cleanup, keyed
                // by ParticipantId. For a team T1 with athletes A1 and A2 the team part yields T1,
                // A1 and A2. Union drops codes that appear twice.
                baseCompleteResult.CleanTargetListList<BaseCompleteResult, ISequence<BaseTeamMembersDetailedResult>, BaseTeamMembersDetailedResult, IEnumerable<string>, string, string>(
                    x => x.Members,
                    x => x.ParticipantId,
                    result.Competitor?.Composition?.Athlete?.Select(x => x.Code)
                          .Union(result.Competitor?.Composition?.Team?.SelectMany(x =>
                          {
                              var codes = new List<string>
                              {
                                  x.Code
                              };
                              codes.AddRange(x.Composition?.Select(c => c.Code) ?? Array.Empty<string>());
                              return codes;
                          })),
                    x => x);

                // Members are handled in a fixed order: coaches first, then each athlete followed
                // by its guides, then each team followed by its athletes.
                if (result.Competitor?.Coaches != null)
                {
                    foreach (CoachType? coach in result.Competitor.Coaches)
                    {
                        OdfDtRanking.HandleCoaches(list: baseCompleteResult.Members,
                                                   coach: coach,
                                                   isTest: _isTest ?? false,
                                                   log: Log);
                    }
                }

                if (result.Competitor?.Composition?.Athlete != null)
                {
                    foreach (AthleteResultsType? athlete in result.Competitor.Composition.Athlete)
                    {
                        OdfDtRanking.HandleAthletes(list: baseCompleteResult.Members,
                                                    athlete: athlete,
                                                    isTest: _isTest ?? false,
                                                    log: Log);

                        // Guides are handled in ascending Order. A guide whose Order is missing or
                        // not numeric is handled after the numbered ones.
                        foreach (GuideType? guide in athlete._Items.AsEmptyInsteadOfNull().OrderBy(x => x.Order.ParseInt(int.MaxValue)))
                        {
                            OdfDtRanking.HandleGuides(list: baseCompleteResult.Members,
                                                      guide: guide,
                                                      isTest: _isTest ?? false,
                                                      log: Log);
                        }
                    }
                }

                if (result.Competitor?.Composition?.Team != null)
                {
                    foreach (TeamofteamscompositionType? team in result.Competitor.Composition.Team)
                    {
                        OdfDtRanking.HandleTeams(list: baseCompleteResult.Members,
                                                 team: team,
                                                 isTest: _isTest ?? false,
                                                 log: Log);

                        // A team with no composition contributes no team athletes because of the
                        // empty fallback.
                        foreach (TeamofteamsathleteResultsType? teamAthlete in team.Composition.AsEmptyInsteadOfNull())
                        {
                            OdfDtRanking.HandleTeamAthletes(list: baseCompleteResult.Members,
                                                            athlete: teamAthlete,
                                                            isTest: _isTest ?? false,
                                                            log: Log);
                        }
                    }
                }
            });
        }

        // Runs only after all delegates for the periods and the competitors have been added to the
        // builder.
        UpdateOrDelete(builder,
                       importResult);
    }

    /// <summary>
    /// Links the unit's tournament node, whose id is built from the document code and the event, to
    /// the main result id, so the link uses the same keys as CreateResultTopics.
    /// </summary>
    private void CreateRelTournamentNodeResult(BodyType root,
                                               IDocumentImportResult importResult)
    {
        var builder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

        string tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(root.DocumentCode,
                                                                                           Event);

        builder.MapString(p => p.TournamentNodeId,
                          tournamentNodeId)
               .MapString(p => p.ResultId,
                          GetResultId(root));

        UpdateOrDelete(builder,
                       importResult);
    }

    /// <summary>
    /// Does nothing when the competition has no extended infos. Otherwise it checks the stored
    /// child intermediates and then builds four builders for each UI/INTERMEDIATE entry.
    /// </summary>
    private void CreateExtendedInfos(BodyType root,
                            IDocumentImportResult importResult)
    {
        if (root.Competition.ExtendedInfos is null)
        {
            return;
        }

        // This id must be built the same way as in CreateRelTournamentNodeResult, because it is
        // the parent of every intermediate node and the key for the check below.
        string parentTournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(root.DocumentCode,
                                                                                                 Event);

        // For a parent id P and Pos "2" this gives "P;INT2", the same id the loop below assigns to
        // that intermediate node.
        var intermediates = root.Competition.ExtendedInfos.ExtendedInfo.Where(ei => ei.Type == "UI" && ei.Code == "INTERMEDIATE")
                                .Select(i => parentTournamentNodeId + $";INT{i.Pos}")
                                .ToList();

        // The check only logs stored intermediates that the document no longer lists; it removes
        // nothing.
        CheckAndNotifyIntermediates(intermediates,
                                    parentTournamentNodeId,
                                    importResult);

        // A copy of the document results, or an empty list, so the filtering below works even when
        // Result is null.
        List<ResultType>? results = root.Competition.Result?.ToList() ?? new List<ResultType>();

        foreach (ExtendedDataType extendedInfo in root.Competition.ExtendedInfos.ExtendedInfo.AsEmptyInsteadOfNull().Where(p => p.Type.Equals("UI",
                                                                                                                       StringComparison.OrdinalIgnoreCase)
                                                                                                          && p.Code.Equals("INTERMEDIATE",
                                                                                                                           StringComparison.OrdinalIgnoreCase)))
        {
            // Stays null when Pos is not numeric, and the hierarchy link then gets no Order.
            int? order = null;

            string id = parentTournamentNodeId + $";INT{extendedInfo.Pos}";
            // For DocumentCode "ABC" and Pos "2" this gives "RESULT-ABC-INT2".
            string resultId = $"RESULT-{root.DocumentCode}-INT{extendedInfo.Pos}";

            var tournamentNodeBuilder = new MappingDelegateBuilder<TournamentNode>(Log);

            // The node's names come from the extended info value, for example Value "500" gives
            // ShortName "500", Name "500m" and LongName "Intermediate 500m".
            tournamentNodeBuilder.MapString(p => p.TournamentNodeId,
                                            id)
                                 .MapUnchecked(p => p.Type = TournamentNodeTypeKind.INTERMEDIATE)
                                 .MapUnchecked(p => p.Status = TournamentNodeStatusKind.FINISHED)
                                 .MapString(p => p.Code,
                                            extendedInfo.Pos)
                                 .MapString(p => p.ResultSystemCode,
                                            $"INT{extendedInfo.Pos}")
                                 .MapIf(p => p.Name is null,
                                        p => p.Name = new BaseFormattedName())
                                 .MapString(p => p.Name.ShortName,
                                            extendedInfo.Value)
                                 .MapString(p => p.Name.Name,
                                            extendedInfo.Value + "m")
                                 .MapString(p => p.Name.LongName,
                                            "Intermediate " + extendedInfo.Value + "m");

            // A non-numeric Pos is only logged; the node is still imported, just without an order
            // on its hierarchy link.
            if (int.TryParse(extendedInfo.Pos,
                             out int parsedOrder))
            {
                order = parsedOrder;
            }
            else
            {
                Log.Warn($"ExtendedInfo {id} has unparsable attribute Pos");
            }

            // Places the intermediate node under the unit node as a HIERARCHY child.
            var rTnTnBuilder = new MappingDelegateBuilder<Rel_TournamentNode_TournamentNode>(Log);

            rTnTnBuilder.MapString(p => p.ParentTournamentNodeId,
                                   parentTournamentNodeId)
                        .MapString(p => p.TournamentNodeId,
                                   id)
                        .MapUnchecked(p => p.Type = Rel_TournamentNode_TournamentNodeTypeKind.HIERARCHY)
                        .MapIf(p => order is not null,
                               p =>
                        {
                            p.Order = order.Value;
                        });

            // Uses the same name-based status mapping as the main result, so each intermediate
            // result gets the document's overall status.
            var resultStatus = BaseXOfYStatusKind.UNDEFINED;

            if (root.ResultStatus.HasValue)
            {
                if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType),
                                               root.ResultStatus.Value),
                                  out BaseXOfYStatusKind parsedResultStatus))
                {
                    resultStatus = parsedResultStatus;
                }
            }

            // Picks the ER/INTERMEDIATE extended result at this intermediate's Pos, with
            // case-sensitive string comparison.
            System.Predicate<ExtendedResultsDataType> extendedResultPredicate =
                er => er.Code == "INTERMEDIATE" && er.Type == "ER" && er.Pos == extendedInfo.Pos;

            // Keeps only competitors that have a result at this intermediate and sorts them by
            // that result's SortOrder. int.Parse throws on a missing or non-numeric SortOrder. The
            // query is lazy, so it is evaluated again by each Count and ElementAt call below.
            var intermediateSortedResults
                = results.Where(r => r.ExtendedResults?.Any(er => extendedResultPredicate(er)) == true)
                         .OrderBy(r => int.Parse(r.ExtendedResults.First(er => extendedResultPredicate(er)).SortOrder));

            var resultBuilder = new MappingDelegateBuilder<Result>(Log);

            // Removes stored entries for participants with no result at this intermediate, so the
            // intermediate result lists exactly the competitors who reached it.
            resultBuilder.ClearListEntriesBeforeMapping(r => r.Results,
                                                        bcr => !intermediateSortedResults
                                                                    .Any(r => r.Competitor.Code == bcr.ParticipantId));

            resultBuilder.MapString(p => p.ResultId,
                                    resultId)
                         .MapUnchecked(p => p.Type = ResultTypeKind.RESULT)
                         .MapIf(p => p.Status is null,
                                p => p.Status = new BaseXOfY())
                         .MapUnchecked(p => p.Status.Status = resultStatus)
                         .MapIf(p => p.Status.TimeStamp is null,
                                p => p.Status.TimeStamp = new BaseDateTime());

            resultBuilder.MapUnchecked(p =>
            {
                DateTime? dt = root.Date.ToDateTime() + _odfTimeBuilder.ParseOfTime(root.Time);
                p.Status.TimeStamp = dt?.ToBaseDateTimeTransport();

                // resultI is the competitor's rank position at this intermediate. New entries are
                // inserted at that index, so they follow the intermediate order rather than the
                // document order.
                for (int resultI = 0;
                     resultI < intermediateSortedResults.Count();
                     resultI++)
                {
                    ResultType? intermediateSortedResult = intermediateSortedResults.ElementAt(resultI);

                    // Matches the stored entry by exact participant code. The first match is used,
                    // so duplicates do not throw here as they do in the main result.
                    BaseCompleteResult baseCompleteResult = p.Results
                                                             .FirstOrDefault(x => x.ParticipantId ==
                                                                                  intermediateSortedResult.Competitor.Code);

                    if (baseCompleteResult is null)
                    {
                        baseCompleteResult = new BaseCompleteResult
                        {
                            ParticipantId = intermediateSortedResult.Competitor.Code,
                        };
                        p.Results
                         .Insert(resultI,
                                 baseCompleteResult);
                    }

                    baseCompleteResult.Start.Bib = intermediateSortedResult.Competitor.Bib;
                    // Unlike the main result, a non-numeric StartSortOrder or SortOrder sets 0
                    // here instead of keeping the previous value.
                    baseCompleteResult.Start.Order = int.TryParse(intermediateSortedResult.StartSortOrder,
                                                                  out int startOrder)
                                                         ? startOrder
                                                         : 0;
                    baseCompleteResult.Start.Position = intermediateSortedResult.StartOrder;
                    baseCompleteResult.Result.Order = int.TryParse(intermediateSortedResult.SortOrder,
                                                                   out int sortOrder)
                                                          ? sortOrder
                                                          : 0;

                    // Rank, result values and flags come from the competitor's extended result at
                    // this intermediate, not from its overall result.
                    EnrichResult(baseCompleteResult,
                                 intermediateSortedResult.ExtendedResults.First(
                                     er => extendedResultPredicate(er)));

                    // Uses the same member cleanup as the main result. No coaches or guides are
                    // handled for intermediates, only athletes and teams.
                    baseCompleteResult.CleanTargetListList<BaseCompleteResult, ISequence<BaseTeamMembersDetailedResult>, BaseTeamMembersDetailedResult, IEnumerable<string>, string, string>(
                        x => x.Members,
                        x => x.ParticipantId,
                        intermediateSortedResult.Competitor?.Composition?.Athlete?.Select(x => x.Code)
                                                .Union(intermediateSortedResult.Competitor?.Composition?.Team?.SelectMany(x =>
                                                {
                                                    var codes = new List<string>
                                                    {
                                                        x.Code
                                                    };
                                                    codes.AddRange(x.Composition?.Select(c => c.Code) ?? Array.Empty<string>());
                                                    return codes;
                                                })),
                        x => x);

                    if (intermediateSortedResult.Competitor?.Composition?.Athlete != null)
                    {
                        foreach (AthleteResultsType? athlete in intermediateSortedResult.Competitor.Composition.Athlete)
                        {
                            OdfDtRanking.HandleAthletes(list: baseCompleteResult.Members,
                                                        athlete: athlete,
                                                        isTest: _isTest ?? false,
                                                        log: Log);
                        }
                    }

                    if (intermediateSortedResult.Competitor?.Composition?.Team != null)
                    {
                        foreach (TeamofteamscompositionType? team in intermediateSortedResult.Competitor.Composition.Team)
                        {
                            OdfDtRanking.HandleTeams(list: baseCompleteResult.Members,
                                                     team: team,
                                                     isTest: _isTest ?? false,
                                                     log: Log);

                            foreach (TeamofteamsathleteResultsType? teamAthlete in team.Composition.AsEmptyInsteadOfNull())
                            {
                                OdfDtRanking.HandleTeamAthletes(list: baseCompleteResult.Members,
                                                                athlete: teamAthlete,
                                                                isTest: _isTest ?? false,
                                                                log: Log);
                            }
                        }
                    }
                }
            });

            // Links the intermediate node to its own result, mirroring the main result's link.
            var rTnRBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

            rTnRBuilder.MapString(p => p.TournamentNodeId,
                                  id)
                       .MapString(p => p.ResultId,
                                  resultId);

            // The node comes first, then its hierarchy link, its result and the link between node
            // and result. The links use the node and result ids set above.
            UpdateOrDelete(tournamentNodeBuilder,
                           importResult);

            UpdateOrDelete(rTnTnBuilder,
                           importResult);

            UpdateOrDelete(resultBuilder,
                           importResult);

            UpdateOrDelete(rTnRBuilder,
                           importResult);
        }
    }

    /// <summary>
    /// Copies one intermediate extended result into the entry. Rank is always overwritten, even
    /// with null, while RankOrder changes only when SortOrder is numeric.
    /// </summary>
    private void EnrichResult(BaseCompleteResult baseCompleteResult,
                              ExtendedResultsDataType extendedResult)
    {
        baseCompleteResult.Result.Rank ??= new BaseRank();
        baseCompleteResult.Result.Rank.Rank = extendedResult.Rank;

        if (int.TryParse(extendedResult.SortOrder,
                         out int rankOrder))
        {
            baseCompleteResult.Result.Rank.RankOrder = rankOrder;
        }

        // A RankEqual with no value gives null, not false, so "not given" stays apart from "not
        // equal".
        baseCompleteResult.Result.Rank.IsEqual = extendedResult.RankEqual.HasValue
                                                     ? extendedResult.RankEqual.Value == RankEqualType.Y
                                                     : null;
        // The extended result's Value becomes the result and its Value2 becomes the result value.
        baseCompleteResult.Result.Result = extendedResult.Value;
        baseCompleteResult.Result.Value = extendedResult.Value2;
        baseCompleteResult.Result.Difference = extendedResult.Diff;
        baseCompleteResult.Result.IRM = extendedResult.IRM;
        baseCompleteResult.Result.Penalty = extendedResult.Pty;
        baseCompleteResult.Result.IsPending = extendedResult.Unchecked.HasValue &&
                                              extendedResult.Unchecked == UncheckedType.Y;
        baseCompleteResult.Result.Speed = extendedResult.Speed;
        baseCompleteResult.Result.Move = extendedResult.Move;
        baseCompleteResult.Result.Arrive = extendedResult.Arrive;
        // "Y" in any case means discarded; a missing flag gives false.
        baseCompleteResult.Result.IsDiscarded = extendedResult.Discard?.Equals("Y",
                                                                               StringComparison.OrdinalIgnoreCase) ?? false;
    }

    /// <summary>
    /// Reads the stored child relations of the unit node and logs an error for each child of type
    /// INTERMEDIATE whose id is not among the ids built from the current document. Children of
    /// other types and missing nodes are skipped.
    /// </summary>
    private void CheckAndNotifyIntermediates(IList<string> intermediatesList,
                                             string tnUnitNodeId,
                                             IDocumentImportResult importResult)
    {
        var childRelations = PublisherManager.QueryHandler
                                    .Where<Rel_TournamentNode_TournamentNode>(rTnTn =>
                                                                                  rTnTn.ParentTournamentNodeId ==
                                                                                  tnUnitNodeId);

        foreach (Rel_TournamentNode_TournamentNode? rnTnTn in childRelations)
        {
            // Loads the child node by its id; a relation whose node cannot be found is ignored.
            TournamentNode? childTn = PublisherManager.DataHandler.GetInstance<TournamentNode>(
                                                          new TournamentNodeKeyFilter
                                                              { TournamentNodeId = rnTnTn.TournamentNodeId });

            if (childTn is not null
                && childTn.Type == TournamentNodeTypeKind.INTERMEDIATE
                && intermediatesList.None(i => i == childTn.TournamentNodeId))
            {
                Log.Error(
                    $"An intermediate with id {childTn} exists in TSF as child of {tnUnitNodeId} that should not be present according to the DT_RESULT_ANALYSIS.");
            }
        }
    }

    /// <summary>
    /// Adds period mappings to the main Result builder. Nothing happens when the competition has no
    /// Periods element, so stored periods are then kept unchanged.
    /// </summary>
    private void AddPeriods(MappingDelegateBuilder<Result> builder,
                            PeriodsType? periods)
    {
        if (periods is not null)
        {
            // Removes stored periods whose code matches no period in the document exactly.
            builder.ClearListEntriesBeforeMapping(r => r.Periods,
                                                  bp => !periods.Period.AsEmptyInsteadOfNull()
                                                                .Any(odfp => odfp.Code == bp.Code));

            var periodCount = 0;

            foreach (var period in periods.Period.AsEmptyInsteadOfNull())
            {
                // Copies the counter for each delegate, just as with results, so that each new
                // period is inserted at its own document index.
                var periodI = periodCount++;

                builder.MapUnchecked(p =>
                {
                    // Case-insensitive lookup by code; SingleOrDefault throws if two stored
                    // periods match.
                    var basePeriod = p.Periods.SingleOrDefault(q => q.Code.Equals(period.Code,
                                                                                  StringComparison.OrdinalIgnoreCase));

                    if (basePeriod is null)
                    {
                        basePeriod = new BasePeriod
                        {
                            Code = period.Code,
                        };
                        p.Periods.Insert(periodI,
                                         basePeriod);
                    }

                    basePeriod.Score ??= new BaseScore();
                    basePeriod.TotalScore ??= new BaseScore();

                    // Score holds the score within the period and TotalScore holds the running
                    // totals from the document.
                    basePeriod.Score.Home = period.HomePeriodScore;
                    basePeriod.Score.Away = period.AwayPeriodScore;
                    basePeriod.TotalScore.Home = period.HomeScore;
                    basePeriod.TotalScore.Away = period.AwayScore;

                    // There is one DURATION detail per period. It is created on first import and
                    // its value is overwritten afterwards, even with null.
                    BaseExtension? duration =
                        basePeriod.Details.SingleOrDefault(q => q.Code == "DURATION");

                    if (duration is null)
                    {
                        duration = new BaseExtension
                        {
                            Code = "DURATION",
                        };
                        basePeriod.Details.Add(duration);
                    }

                    duration.Value = period.Duration;
                });
            }
        }
    }
}
