/*
 * Imports an ODF document of type "DT_CUMULATIVE_RESULT" into feed records. Detect recognises the
 * document from its header. Deserialize stores the parsed data on this instance and returns the
 * instance, so ImportDocument gets it back as its document argument. ImportDocument builds three
 * kinds of mapping, each sent to UpdateOrDelete with CreateOrUpdate: a cumulative Result keyed by
 * the competition's last unit, a Rel_TournamentNode_Result linking that unit's tournament node to
 * it, and Rel_Result_Result rows linking per-unit results to it as their parent. ImportResult adds
 * one deferred delegate per competitor that fills that competitor's entry and its members.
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
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class OdfDtCumulativeResult(
    IPublisherManager publisherManager,
    IMessageValidator messageValidator,
    IDataHandler dataHandler,
    IOdfTimeBuilder odfTimeBuilder,
    IOdfDeserializer odfDeserializer,
    IEventContext eventContext,
    ILoggingApplicationHandler loggingApplicationHandler) : OdfImplementation<OdfDtCumulativeResult>(
    publisherManager,
    messageValidator,
    odfDeserializer,
    eventContext,
    loggingApplicationHandler),
    IBaseDocumentDeserializer<OdfDtCumulativeResult>
{
    private readonly IOdfTimeBuilder _odfTimeBuilder = Ensure.That(odfTimeBuilder, nameof(odfTimeBuilder)).IsNotNull().Value;
    private readonly IDataHandler _dataHandler = Ensure.That(dataHandler, nameof(dataHandler)).IsNotNull().Value;
    /// <summary>
    /// True only when the event's discipline code is exactly "GEN" (ordinal, case-sensitive). A
    /// missing context, discipline or code gives false, so the value is never null and the later
    /// `?? false` never applies.
    /// </summary>
    private readonly bool? _isTest = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? false;
    public override IBaseDocumentDetectionResult Detect(string fileName, string header) =>
        DetectOdfDocumentType(header, this, "DT_CUMULATIVE_RESULT");

    /// <summary>
    /// Data is instance state that ImportDocument reads, so Deserialize must run before the
    /// instance is imported.
    /// </summary>
    public OdfDtCumulativeResult Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtCumulativeResult document)
    {
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var documentImportResult = new DocumentImportResult(document);
        var root = document.Data.Root;
        var item = root.Competition;
        var resultBuilder = new MappingDelegateBuilder<Result>(Log);

        // Status
        int? x = item?.ExtendedInfos?.Progress?.UnitsComplete;
        int? y = item?.ExtendedInfos?.Progress?.UnitsTotal;
        // Status is converted by enum member name, not by numeric value: the ResultStatusType name
        // must exist in BaseXOfYStatusKind, matched case-sensitively. If it does not exist, or
        // ResultStatus is null, status stays at default. The MapIf below then skips it, as it also
        // skips a match whose value equals default.
        BaseXOfYStatusKind status = default;
        if (root.ResultStatus.HasValue
            && Enum.TryParse(Enum.GetName(typeof(ResultStatusType), root.ResultStatus.Value), out BaseXOfYStatusKind st))
        {
            status = st;
        }

        // For example, LastUnit "U7" gives "CUMRESULT-U7". The same id becomes the relation's
        // ResultId and the ParentResultId of every child link below.
        var resultId = $"CUMRESULT-{root.Competition.ExtendedInfos.Progress.LastUnit}";
        resultBuilder
            .MapString(p => p.ResultId, resultId)
            .MapUnchecked(p => p.Type = ResultTypeKind.CUMULATIVE)
            .MapIf(p => p.Status == null, p => p.Status = new BaseXOfY())

            // Status properties
            .MapString(p => p.Status.Last, item?.ExtendedInfos?.Progress?.LastUnit)
            .MapIf(p => x.HasValue, p => p.Status.X = x.Value)
            .MapIf(p => y.HasValue, p => p.Status.Y = y.Value)
            .MapIf(p => status != default, p => p.Status.Status = status)
            .MapUnchecked(p =>
            {
                // ToBaseDateTimeTransport is reached through `?.`, so the sum is nullable. A null
                // date or time leaves TimeStamp null instead of throwing.
                p.Status.TimeStamp = (root.Date.ToDateTime() + _odfTimeBuilder.ParseOfTime(root.Time))
                    ?.ToBaseDateTimeTransport();
            });

        // Clear relevant lists before mapping
        resultBuilder
            .ClearListEntriesBeforeMapping(r => r.Results,
                bcr => item?.Result.AsEmptyInsteadOfNull()
                    .None(odfr => odfr.Competitor.Code == bcr.ParticipantId) ?? false);

        // Results
        int resultIndex = 0;

        // The clear predicate just above marks existing entries whose ParticipantId equals no
        // competitor code in this document, using case-sensitive ==, unlike ImportResult's
        // case-insensitive lookup. resultIndex counts competitors in document order, so newly
        // created entries take their document position.
        foreach (var result in item?.Result)
        {
            ImportResult(resultBuilder, result, resultIndex++);
        }

        UpdateOrDelete(resultBuilder, documentImportResult, CrudState.CreateOrUpdate);

        var builder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

        new TournamentNodeIdBuilder()
            .ToEnhancedTournamentNodeId(
                root.DocumentCode,
                Event);

        // Built from the same LastUnit as resultId, so the relation ties the cumulative result to
        // the node of its latest unit.
        var unitTournamentNodeId = new TournamentNodeIdBuilder()
            .ToEnhancedTournamentNodeId(
                root.Competition.ExtendedInfos.Progress.LastUnit,
                Event);
        builder.MapString(p => p.TournamentNodeId, unitTournamentNodeId)
            .MapString(p => p.ResultId, resultId);
        UpdateOrDelete(builder, documentImportResult, CrudState.CreateOrUpdate);

        // Child links come only from the first competitor's ResultItems. With no competitors, no
        // Rel_Result_Result rows are written.
        var itemResult = item?.Result.FirstOrDefault();

        // One builder instance is reused across all items, and UpdateOrDelete is called after each
        // item's three mappings are added.
        var finalResult = new MappingDelegateBuilder<Rel_Result_Result>(Log);

        if (itemResult != null)
        {
            foreach (var resultItem in itemResult.ResultItems)
            {
                int order = 0;
                // TryParse sets order to 0 on failure, so a missing or non-numeric Order such as
                // "" maps as 0, while "3" maps as 3.
                int.TryParse(resultItem.Order, out order);

                finalResult.MapString(p => p.ResultId, $"RESULT-{resultItem.Unit}")
                    .MapString(p => p.ParentResultId, $"{resultId}")
                    .MapUnchecked(p => p.Order = order);

                UpdateOrDelete(finalResult, documentImportResult, CrudState.CreateOrUpdate);
            }
        }

        return documentImportResult;
    }

    // Helper

    private void ImportResult(MappingDelegateBuilder<Result> builder, ResultType result, int resultIndex)
    {
        // All work runs inside the delegate, so it reads and edits the target Result p when the
        // builder applies it, not when ImportResult is called.
        builder.MapUnchecked(p =>
        {
            string participantId = result.Competitor?.Code;
            // The lookup ignores case, so "abc" and "ABC" address the same entry. Two existing
            // entries that match one code would make SingleOrDefault throw.
            var bcr = p.Results.SingleOrDefault(q =>
                q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) == true);
            if (bcr == null)
            {
                bcr = new BaseCompleteResult { ParticipantId = participantId };
                // A new entry is inserted at its document position: the third competitor, with
                // index 2, goes before whatever is currently at position 2.
                p.Results.Insert(resultIndex, bcr);
            }

            if (bcr.Start == null)
            {
                bcr.Start = new BaseStart();
            }

            bcr.Start.Bib = result.Competitor.Bib;

            // Result
            if (bcr.Result == null)
            {
                bcr.Result = new BaseResult();
            }

            // Rank
            if (bcr.Result.Rank == null)
            {
                bcr.Result.Rank = new BaseRank();
            }

            bcr.Result.Rank.Rank = result.Rank;
            // Only an explicit Y counts as a tie; a null RankEqual gives false.
            bcr.Result.Rank.IsEqual = result.RankEqual.HasValue && result.RankEqual.Value == RankEqualType.Y;
            // For example, SortOrder "5" sets both RankOrder and Order to 5. A null or non-numeric
            // SortOrder leaves both unchanged from earlier imports.
            if (int.TryParse(result.SortOrder ?? string.Empty, out int order))
            {
                bcr.Result.Rank.RankOrder = order;
                bcr.Result.Order = order;
            }

            bcr.Result.Result = result.Result;
            bcr.Result.Difference = result.Diff;
            bcr.Result.IRM = result.IRM;
            bcr.Result.QualificationMark = result.QualificationMark;

            // Record Indicators
            foreach (var recordIndicatorType in result.RecordIndicators.AsEmptyInsteadOfNull())
            {
                // Indicators are only added or updated here, keyed by record type and code.
                // Existing indicators absent from the document are kept.
                var ri = GetOrCreate(bcr.Result.RecordIndicators, recordIndicatorType.RecordType,
                    recordIndicatorType.Code);
                if (int.TryParse(recordIndicatorType.Order ?? string.Empty, out int riorder))
                {
                    ri.Order = riorder;
                }

                // "Y" or "y" sets IsEqualled to true; any other value, including empty, sets null
                // rather than false.
                if (!string.IsNullOrEmpty(recordIndicatorType.Equalled) &&
                    "Y".Equals(recordIndicatorType.Equalled, StringComparison.OrdinalIgnoreCase))
                {
                    ri.IsEqualled = true;
                }
                else
                {
                    ri.IsEqualled = null;
                }
            }

            // Members
            var participantCodes =
                result.Competitor?.Composition?.Athlete?.AsEmptyInsteadOfNull()
                    .Select(x => x.Code)
                    .Union(result.Competitor?.Composition?.Team.AsEmptyInsteadOfNull()
                        .SelectMany(x =>
                        {
                            // Each team contributes its own code followed by its members' codes.
                            // Union then drops duplicates, so a code listed both as an athlete and
                            // in a team appears once.
                            var codes = new List<string> { x.Code };
                            codes.AddRange(x.Composition.AsEmptyInsteadOfNull()
                                .Select(c => c.Code));
                            return codes;
                        }));

            // Members are matched against the collected codes through their ParticipantId before
            // the Handle* calls below refresh them.
            bcr.CleanTargetListList(x => x.Members, r => r.ParticipantId, participantCodes, x => x);

            if (result.Competitor?.Composition?.Athlete != null)
            {
                foreach (var a in result.Competitor.Composition.Athlete)
                {
                    OdfDtRanking.HandleAthletes(bcr.Members, a, _isTest ?? false, Log);

                    // Guides are handled in ascending numeric Order; a guide with a missing or
                    // non-numeric Order is handled after the numbered ones.
                    foreach (var g in a._Items.AsEmptyInsteadOfNull().OrderBy(x => x.Order.ParseInt(int.MaxValue)))
                    {
                        OdfDtRanking.HandleGuides(bcr.Members, g, _isTest ?? false, Log);
                    }
                }
            }

            if (result.Competitor?.Composition?.Team != null)
            {
                foreach (var t in result.Competitor.Composition.Team)
                {
                    // Each team entry is handled before its own athletes, and team athletes go
                    // through a separate handler from individual athletes.
                    OdfDtRanking.HandleTeams(bcr.Members, t, _isTest ?? false, Log);

                    foreach (var a in t.Composition.AsEmptyInsteadOfNull())
                    {
                        OdfDtRanking.HandleTeamAthletes(bcr.Members, a, _isTest ?? false, Log);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Finds the record whose type and category ids both match, ignoring case, or else appends a
    /// new one. More than one match makes SingleOrDefault throw.
    /// </summary>
    private BaseRecord GetOrCreate(IList<BaseRecord> list, string recordTypeId, string recordCategoryId)
    {
        var result = list.SingleOrDefault(p =>
            p.RecordTypeId.Equals(recordTypeId, StringComparison.OrdinalIgnoreCase) &&
            p.RecordCategoryId.Equals(recordCategoryId, StringComparison.OrdinalIgnoreCase)
        );

        if (result != null)
        {
            return result;
        }

        result = new BaseRecord
        {
            RecordTypeId = recordTypeId,
            RecordCategoryId = recordCategoryId
        };

        list.Add(result);

        return result;
    }
}
