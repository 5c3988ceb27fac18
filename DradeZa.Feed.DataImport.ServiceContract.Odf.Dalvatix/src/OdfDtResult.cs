/*
 * Turns a deserialized ODF DT_RESULT document into a Result record, a Rel_TournamentNode_Result
 * link and official Registration records, and publishes each of them. Deserialize stores the
 * parsed data on this same instance, so the object works as both deserializer and document.
 * ImportDocument then reads it back. Each change is registered as a delegate on a
 * MappingDelegateBuilder and handed to UpdateOrDelete with CreateOrUpdate. Per-competitor entries
 * are built in ImportResult, and member handling is delegated to the static helpers on
 * OdfDtRanking.
 */
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Implementations;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class OdfDtResult : OdfImplementation<OdfDtResult>, IBaseDocumentDeserializer<OdfDtResult>
{
    private readonly IOdfTimeBuilder _odfTimeBuilder;
    private readonly IDataHandler _dataHandler;
    /// <summary>
    /// Null when the event context, discipline or discipline code is missing; each use collapses
    /// null to false before passing it to the OdfDtRanking helpers.
    /// </summary>
    private readonly bool? _isTest;

    /// <summary>
    /// Extension hook invoked after every result mapping is registered but before the Result is
    /// published, so callers can append their own mappings; defaults to a no-op.
    /// </summary>
    public Action<MappingDelegateBuilder<Result>, DocumentImportResult> AfterProcessResult { get; set; } = (builder, result) => { };

    public OdfDtResult(IPublisherManager publisherManager, IMessageValidator messageValidator, IDataHandler dataHandler, IOdfTimeBuilder odfTimeBuilder, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        Ensure.That(odfTimeBuilder, nameof(odfTimeBuilder)).IsNotNull();
        Ensure.That(dataHandler, nameof(dataHandler)).IsNotNull();

        _odfTimeBuilder = odfTimeBuilder;
        _dataHandler = dataHandler;

        // True only for the exact, case-sensitive discipline code "GEN"; the trailing default is
        // null for bool?, so a missing context leaves the field null rather than false.
        _isTest = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? default;

        // Indexes Registration on TournamentNodeId and Type, the two fields filtered on when stale
        // official registrations are looked up in ImportDocument.
        var registrationIndexSpecification = PublisherManager.QueryHandler.GetIndexSpecification<Registration>();
        registrationIndexSpecification.Add<string>(r => r.TournamentNodeId);
        registrationIndexSpecification.Add<RegistrationTypeKind>(r => r.Type);
        PublisherManager.QueryHandler.ApplyIndexSpecification(registrationIndexSpecification);
    }

    /// <summary>
    /// Detection looks only at the header and the "DT_RESULT" type; the file name is not used.
    /// </summary>
    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        return base.DetectOdfDocumentType(header, this, "DT_RESULT");
    }

    /// <summary>
    /// Returns this instance, so the value passed later to ImportDocument is normally the same
    /// object carrying the parsed Data.
    /// </summary>
    public OdfDtResult Deserialize(Stream documentData)
    {
        Data = base.DeserializeData(documentData);

        return this;
    }

    /// <summary>
    /// Publishes in a fixed order: the Result first, then the link from the tournament node to that
    /// result, then official registrations for the same node.
    /// </summary>
    public override IDocumentImportResult ImportDocument(OdfDtResult document)
    {
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var documentImportResult = new DocumentImportResult(document);

        var root = document.Data.Root;
        var item = root.Competition;

        var documentCode = root.DocumentCode;

        // --- Transformation START ---
        MappingDelegateBuilder<Result> resultMappingDelegateBuilder = new(Log);

        // Stays UNDEFINED when the document has no status or its ResultStatusType name has no
        // counterpart in BaseXOfYStatusKind; the MapIf below then leaves the stored status
        // untouched.
        var status = BaseXOfYStatusKind.UNDEFINED;
        if (root.ResultStatus is not null)
        {
            // The two enums are matched by member name, not by numeric value.
            if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType), root.ResultStatus.Value), out BaseXOfYStatusKind s))
            {
                status = s;
            }
        }

        // The id comes from the document code alone, e.g. code "X1" gives "RESULT-X1", so
        // re-importing the same document updates the same Result.
        var resultId = $"RESULT-{documentCode}";
        resultMappingDelegateBuilder
            .MapString(p => p.ResultId, resultId)
            .MapUnchecked(p => p.Type = ResultTypeKind.RESULT)

            // Status
            .MapIf(p => p.Status == null, p => p.Status = new BaseXOfY())
            .MapString(p => p.Status.Last, item.ExtendedInfos?.Progress?.LastUnit)
            .MapIf(_ => status != BaseXOfYStatusKind.UNDEFINED, p => p.Status.Status = status)
            .MapUnchecked(p =>
            {
                var date = root.Date.ToDateTime();
                var time = _odfTimeBuilder.ParseOfTime(root.Time);
                // When either the date or the time part is null, lifted addition yields null and
                // TimeStamp is cleared.
                var mergedDateTime = date + time;

                p.Status.TimeStamp = mergedDateTime?.ToBaseDateTimeTransport();
            });

        if (item.Periods != null)
        {
            foreach (var period in item.Periods.Period.AsEmptyInsteadOfNull())
            {
                resultMappingDelegateBuilder.MapUnchecked(p =>
                {
                    // Periods are matched case-insensitively by code; SingleOrDefault throws if
                    // two stored periods share a code.
                    var periodInfo = p.Periods.SingleOrDefault(q => q.Code.Equals(period.Code, StringComparison.OrdinalIgnoreCase));
                    if (periodInfo is null)
                    {
                        periodInfo = new BasePeriod { Code = period.Code };
                        p.Periods.Add(periodInfo);
                    }

                    if (periodInfo.Score is null)
                    {
                        periodInfo.Score = new BaseScore();
                    }
                    if (periodInfo.TotalScore is null)
                    {
                        periodInfo.TotalScore = new BaseScore();
                    }

                    // Score holds the points of this period alone, while TotalScore below holds
                    // the document's running home and away score.
                    periodInfo.Score.Home = period.HomePeriodScore;
                    periodInfo.Score.Away = period.AwayPeriodScore;

                    periodInfo.TotalScore.Home = period.HomeScore;
                    periodInfo.TotalScore.Away = period.AwayScore;

                    periodInfo.Duration = period.Duration;
                });
            }
        }

        // Results
        resultMappingDelegateBuilder.ClearListEntriesBeforeMapping(p => p.Results, bcr => item != null && item.Result.AsEmptyInsteadOfNull().None(x => x.Competitor.Code == bcr.ParticipantId));

        // Passed as the insert position, so competitors not yet stored are placed in the order
        // they appear in the document.
        var resultIndex = 0;
        foreach (var result in item.Result ?? Array.Empty<ResultType>())
        {
            ImportResult(resultMappingDelegateBuilder, result, resultIndex++);
        }

        // Runs before UpdateOrDelete so any mappings the hook adds are applied in the same
        // publish.
        AfterProcessResult.Invoke(resultMappingDelegateBuilder, documentImportResult);

        UpdateOrDelete(resultMappingDelegateBuilder, documentImportResult, CrudState.CreateOrUpdate);

        MappingDelegateBuilder<Rel_TournamentNode_Result> rtnrMappingDelegateBuilder = new(Log);

        // The node id is derived from the document code and the current event; both the link and
        // the official registrations use it.
        var tournamentNodeId = new TournamentNodeIdBuilder()
            .ToEnhancedTournamentNodeId(root.DocumentCode, Event);

        rtnrMappingDelegateBuilder
            .MapString(p => p.TournamentNodeId!, tournamentNodeId)
            .MapString(p => p.ResultId, resultId);

        UpdateOrDelete(rtnrMappingDelegateBuilder, documentImportResult, CrudState.CreateOrUpdate);

        MappingDelegateBuilder<Registration> registrationMappingDelegateBuilder = new(Log);

        if (item.Officials?.Official is not null)
        {
            // Only runs when the document lists officials; officials registered for this node but
            // absent from the list are removed. Without an Officials element, existing
            // registrations are kept.
            var existingRegistrations = PublisherManager.QueryHandler.Where<Registration>(r => r.TournamentNodeId == tournamentNodeId
                                                                                               && r.Type == RegistrationTypeKind.OFFICIAL).Where(r => item.Officials.Official.None(o => o.Code == r.ParticipantId));
            foreach (var registration in existingRegistrations)
            {
                var result = PublisherManager.PublishHandler.Remove(registration);
                documentImportResult.ImportResults.Add(new ValidationResult(result, Enumerable.Empty<IMessageValidationResult>()));
            }

            foreach (var official in item.Officials.Official)
            {
                registrationMappingDelegateBuilder
                    .MapString(p => p.ParticipantId, official.Code)
                    .MapString(p => p.TournamentNodeId!, tournamentNodeId)
                    .MapUnchecked(p => p.Type = RegistrationTypeKind.OFFICIAL)
                    .MapString(p => p.RegistrationRoleId, official.Function);
                // Order is mapped only when the text parses as an integer; otherwise any stored
                // order is left as is.
                if (int.TryParse(official.Order ?? string.Empty, out var order))
                {
                    registrationMappingDelegateBuilder.MapUnchecked(p => p.Order = order);
                }
                registrationMappingDelegateBuilder.MapUnchecked(p => p.Status = RegistrationStatusKind.ACTIVE);

                // Called once per official, each time on the shared registration builder.
                UpdateOrDelete(registrationMappingDelegateBuilder, documentImportResult, CrudState.CreateOrUpdate);
            }
        }

        return documentImportResult;
    }

    /// <summary>
    /// Registers one delegate that finds or creates the entry for this competitor and overwrites
    /// its start, result, record and member data.
    /// </summary>
    private void ImportResult(MappingDelegateBuilder<Result> builder, ResultType result, int resultIndex)
    {
        builder.MapUnchecked(p =>
        {
            var participantId = result.Competitor?.Code;
            // Matching ignores case; when the competitor has no code the comparison is always
            // false, so a new entry is inserted on each import.
            var bcr = p.Results.SingleOrDefault(q => q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) ?? false);
            if (bcr is null)
            {
                bcr = new BaseCompleteResult { ParticipantId = participantId };
                p.Results.Insert(resultIndex, bcr);
            }

            // Start
            if (bcr.Start is null)
            {
                bcr.Start = new BaseStart();
            }

            // A team competitor without its own bib takes the bib of its first listed athlete.
            if (string.IsNullOrWhiteSpace(result.Competitor?.Bib) && result.Competitor?.Type == CompetitorTypeType.T)
            {
                bcr.Start.Bib = result.Competitor?.Composition?.Athlete?.FirstOrDefault()?.Bib;
            }
            else
            {
                bcr.Start.Bib = result.Competitor?.Bib;
            }

            if (int.TryParse(result.StartSortOrder ?? string.Empty, out var startOrder))
            {
                bcr.Start.Order = startOrder;
            }

            bcr.Start.Position = result.StartOrder;

            // Result
            if (bcr.Result is null)
            {
                bcr.Result = new BaseResult();
            }

            if (bcr.Result.Rank is null)
            {
                bcr.Result.Rank = new BaseRank();
            }

            // A missing rank is stored as an empty string, not null.
            bcr.Result.Rank.Rank = result.Rank ?? "";
            bcr.Result.Rank.IsEqual = result.RankEqual is not null && result.RankEqual.Value == RankEqualType.Y;

            // One sort order feeds both the rank order and the result order; an unparsable value
            // leaves both unchanged.
            if (int.TryParse(result.SortOrder ?? string.Empty, out var rankOrder))
            {
                bcr.Result.Rank.RankOrder = rankOrder;
                bcr.Result.Order = rankOrder;
            }

            bcr.Result.Result = result.Result;
            bcr.Result.Difference = result.Diff;

            bcr.Result.IRM = result.IRM;

            bcr.Result.Penalty = result.Pty;
            bcr.Result.WLT = result.WLT;

            // Only an explicit Y marks the result as pending; null or any other value gives false.
            bcr.Result.IsPending = result.Unchecked is not null && result.Unchecked.Value == UncheckedType.Y;

            bcr.Result.QualificationMark = result.QualificationMark;

            // Photo finish is stored as text in Value, or null when absent.
            bcr.Result.Value = result.PhotoFinish?.ToString();

            foreach (var recordIndicator in result.RecordIndicators.AsEmptyInsteadOfNull())
            {
                // Records are keyed by record type plus record code, so a repeated indicator
                // updates the same BaseRecord.
                var record = GetOrCreate(bcr.Result.RecordIndicators, recordIndicator.RecordType, recordIndicator.Code);

                if (int.TryParse(recordIndicator.Order ?? string.Empty, out var recordOrder))
                {
                    record.Order = recordOrder;
                }

                // Only "Y", in any case, sets true; anything else sets null rather than false.
                if (!string.IsNullOrEmpty(recordIndicator.Equalled) && "Y".Equals(recordIndicator.Equalled, StringComparison.OrdinalIgnoreCase))
                {
                    record.IsEqualled = true;
                }
                else
                {
                    record.IsEqualled = null;
                }
            }

            // Involved resulting entries
            var includedParticipantIds = result.Competitor?.Composition?.Athlete?.Select(x => x.Code).Union(result.Competitor?.Composition?.Team?.SelectMany(x =>
            {
                // Each team contributes its own code followed by the codes of its members.
                var list = new List<string> { x.Code };
                list.AddRange(x.Composition?.Select(c => c.Code));
                return list;
            }));
            // Passes the Members list, its ParticipantId key and the collected ids; Union drops
            // duplicate codes, and the set is null when the competitor has no athlete list.
            bcr.CleanTargetListList(x => x.Members, x => x.ParticipantId, includedParticipantIds, x => x);

            if (result.Competitor?.Coaches != null)
            {
                foreach (var coach in result.Competitor.Coaches)
                {
                    // Coaches, athletes, guides, teams and team athletes all go through
                    // OdfDtRanking helpers, so member handling is shared with ranking imports.
                    OdfDtRanking.HandleCoaches(bcr.Members, coach, _isTest ?? default, Log);
                }
            }

            if (result.Competitor?.Composition?.Athlete != null)
            {
                foreach (var athlete in result.Competitor.Composition.Athlete)
                {
                    OdfDtRanking.HandleAthletes(bcr.Members, athlete, _isTest ?? default, Log);

                    // Guides are read from each athlete's _Items, which may be null and is then
                    // treated as empty.
                    foreach (var guide in athlete._Items.AsEmptyInsteadOfNull())
                    {
                        OdfDtRanking.HandleGuides(bcr.Members, guide, _isTest ?? default, Log);
                    }
                }
            }

            if (result.Competitor?.Composition?.Team != null)
            {
                foreach (var team in result.Competitor.Composition.Team)
                {
                    OdfDtRanking.HandleTeams(bcr.Members, team, _isTest ?? default, Log);

                    foreach (var teamAthlete in team.Composition.AsEmptyInsteadOfNull())
                    {
                        OdfDtRanking.HandleTeamAthletes(bcr.Members, teamAthlete, _isTest ?? default, Log);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Looks up a record case-insensitively on both keys and appends a new one when none matches;
    /// SingleOrDefault throws if the list already holds two matches.
    /// </summary>
    internal static BaseRecord GetOrCreate(IList<BaseRecord> list, string recordTypeId, string recordCategoryId)
    {
        var existing = list.SingleOrDefault(p => p.RecordTypeId.Equals(recordTypeId, StringComparison.OrdinalIgnoreCase) &&
                                                 p.RecordCategoryId.Equals(recordCategoryId, StringComparison.OrdinalIgnoreCase));
        if (existing != null)
        {
            return existing;
        }

        var o = new BaseRecord
        {
            RecordTypeId = recordTypeId,
            RecordCategoryId = recordCategoryId
        };

        list.Add(o);

        return o;
    }
}
