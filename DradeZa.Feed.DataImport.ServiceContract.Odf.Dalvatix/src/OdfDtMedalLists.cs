/*
 * Turns a deserialized medallists document into one ranking result record plus a relation linking
 * that result to its tournament node. Detect recognises the document from its header, Deserialize
 * fills Data on this instance, and ImportDocument registers mapping steps on a builder that
 * UpdateOrDelete then applies. The steps set the result id, type, status and timestamp, reset
 * every medal, then add one step per medal entry for rank, medal, order, bib and member details. A
 * second builder writes the relation using the same result id.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using static DradeZa.Feed.Extensions.Odf.Dalvatix.Model.SimpleMedalType;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

public class OdfDtMedalLists : OdfImplementation<OdfDtMedalLists>, IBaseDocumentDeserializer<OdfDtMedalLists>
{
    private readonly IOdfTimeBuilder _odfTimeBuilder;
    private readonly IDataHandler _dataHandler;
    /// <summary>
    /// True only when the event context's discipline code is exactly "GEN". A missing context,
    /// discipline or code yields false, so the field is never null after construction.
    /// </summary>
    private readonly bool? _isTest;


    public OdfDtMedalLists(
        IPublisherManager publisherManager,
        IMessageValidator messageValidator,
        IDataHandler dataHandler,
        IOdfTimeBuilder odfTimeBuilder,
        IOdfDeserializer odfDeserializer,
        IEventContext eventContext,
        ILoggingApplicationHandler loggingApplicationHandler)
        : base(publisherManager,
            messageValidator,
            odfDeserializer,
            eventContext,
            loggingApplicationHandler)
    {
        Ensure.That(odfTimeBuilder).IsNotNull();
        Ensure.That(dataHandler).IsNotNull();
        _odfTimeBuilder = odfTimeBuilder;
        _dataHandler = dataHandler;
        _isTest = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? false;
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Recognition relies on the header alone, matched against the single document type
        // "DT_MEDALLISTS"; the file name is not consulted.
        return DetectOdfDocumentType(
            header,
            this,
            new[] { "DT_MEDALLISTS" });
    }

    /// <summary>
    /// Hides the base Deserialize and stores the parsed data on this instance, returning it so the
    /// same object can be passed to ImportDocument.
    /// </summary>
    public new OdfDtMedalLists Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);
        return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtMedalLists document)
    {
        Ensure.That(document).IsNotNull();
        Ensure.That(document.Data).IsNotNull();
        Ensure.That(document.Data.Root.Competition).IsNotNull();
        var result = new DocumentImportResult(document);
        var root = document.Data.Root;
        var competition = root.Competition!;
        var builder = new MappingDelegateBuilder<Result>(Log);
        // Stays UNDEFINED when the document has no result status or when the status's enum name
        // has no counterpart in BaseXOfYStatusKind. Mapping is by name: a ResultStatusType member
        // is converted only if BaseXOfYStatusKind has a member spelled the same.
        var status = BaseXOfYStatusKind.UNDEFINED;
        if (root.ResultStatus != null)
        {
            if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType), root.ResultStatus.Value), out BaseXOfYStatusKind parsedStatus))
            {
                status = parsedStatus;
            }
        }
        // A document code of "ABC" gives "RANKING-ABC". The relation below reuses this id, so both
        // records point at the same result.
        var resultId = $"RANKING-{root.DocumentCode}";
        builder
            .MapString(p => p.ResultId, resultId)
            .MapUnchecked(p => p.Type = ResultTypeKind.RANKING)
            .MapIf(p => p.Status == null, p => p.Status = new BaseXOfY())
            .MapIf(p => status != BaseXOfYStatusKind.UNDEFINED, p => p.Status.Status = status)
            .MapUnchecked(p =>
            {
                // The time is added only when the date converts; a missing date leaves the
                // timestamp null.
                var dateTime = root.Date.ToDateTime();
                var time = _odfTimeBuilder.ParseOfTime(root.Time);
                dateTime = dateTime?.Add(time);
                p.Status.TimeStamp = dateTime?.ToBaseDateTimeTransport();
            });

        builder
            .MapUnchecked(r =>
            {
                // Clears the medal on every existing competitor result before the per-medal steps
                // are registered. A competitor who no longer appears in the medal list therefore
                // ends up UNDEFINED, while their rank and order values are left as they were.
                foreach (var cr in r.Results)
                {
                    cr.Medal = BaseCompleteResultMedalKind.UNDEFINED;
                }
            });

        // RankOrder is the 1-based position in the document's medal list, independent of the medal
        // code. The third listed entry gets 3 even if it is gold.
        var i = 1;
        foreach (var medal in competition.Medal)
        {
            ImportResult(builder, medal, i);
            i++;
        }

        // Writes the result record before the relation that refers to it.
        UpdateOrDelete(builder, result, CrudState.CreateOrUpdate);

        var relBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);
        var tournamentNodeId = new TournamentNodeIdBuilder()
            .ToEnhancedTournamentNodeId(root.DocumentCode, Event, null);
        relBuilder
            .MapString(p => p.TournamentNodeId, tournamentNodeId)
            .MapString(p => p.ResultId, resultId);
        UpdateOrDelete(relBuilder, result, CrudState.CreateOrUpdate);
        return result;
    }

    private void ImportResult(
        MappingDelegateBuilder<Result> builder,
        MedalType medal,
        int rankOrder)
    {
        builder.MapUnchecked(p =>
        {
            // Only the first competitor of each medal entry is used; an entry with no competitors
            // makes First throw.
            var participantId = medal.Competitor.First().Code;
            // Matches existing results case-insensitively by participant id. If the same
            // competitor appears in two medal entries, the later entry overwrites the medal, rank
            // and order set by the earlier one.
            var participant = p.Results.SingleOrDefault(q => q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) ?? false);
            if (participant == null)
            {
                participant = new BaseCompleteResult { ParticipantId = participantId };
                p.Results.Add(participant);
            }
            if (participant.Result == null)
            {
                participant.Result = new BaseResult();
            }
            if (participant.Result.Rank == null)
            {
                participant.Result.Rank = new BaseRank();
            }

            participant.Result.Rank.RankOrder = rankOrder;

            // The rank string follows the medal code, not the list position. An unknown code is
            // logged and leaves the medal as reset to UNDEFINED, and any earlier rank string
            // remains.
            switch (medal.Code)
            {
                case ME_BRONZE:
                    participant.Medal = BaseCompleteResultMedalKind.BRONZE;
                    participant.Result.Rank.Rank = "3";
                    break;
                case ME_SILVER:
                    participant.Medal = BaseCompleteResultMedalKind.SILVER;
                    participant.Result.Rank.Rank = "2";
                    break;
                case ME_GOLD:
                    participant.Medal = BaseCompleteResultMedalKind.GOLD;
                    participant.Result.Rank.Rank = "1";
                    break;
                default:
                    Log.Error($"Invalid medal code: {medal.Code}");
                    break;
            }
            // A missing or non-numeric competitor order becomes 1.
            participant.Result.Order = int.TryParse(medal.Competitor.First().Order, out var order) ? order : 1;
            if (participant.Start == null)
            {
                participant.Start = new BaseStart();
            }
            participant.Start.Bib = medal.Competitor.First().Bib;
            // Officials are merged into the shared Members list by code, so a member already
            // present is updated rather than duplicated. Start and Result objects are created only
            // when missing.
            foreach (var official in medal.Competitor.First().Officials.AsEmptyInsteadOfNull())
            {
                // DT has actual official composition data
                var od = OdfDtRanking.GetOrCreate(participant.Members, official.Code);
                od.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAMOFFICIAL;
                if (od.Start == null)
                {
                    od.Start = new BaseStart();
                }
                if (od.Result == null)
                {
                    od.Result = new BaseResult();
                }
                // A missing or non-numeric official order leaves any previously stored order
                // untouched.
                if (int.TryParse(official.Order ?? string.Empty, out var orderValue))
                {
                    od.Start.Order = orderValue;
                    od.Result.Order = orderValue;
                }
                
                // A FUNCTION detail is added only if none with the same function value exists,
                // compared case-insensitively with null treated as empty. Re-importing therefore
                // does not duplicate it, but a different function value is added next to the
                // existing one.
                if (od.Details.FirstOrDefault(d => d.Code.Equals("FUNCTION", StringComparison.OrdinalIgnoreCase)
                                                   && (d.Value ?? string.Empty).Equals(official.Function ?? string.Empty, StringComparison.OrdinalIgnoreCase)) == null)
                {
                    od.Details.Add(new() { Code = "FUNCTION", Value = official.Function });
                }
                OdfDtRanking.AddTestHintOfOrigin(od, "official", _isTest ?? false);
            }
            // This is the same composition object read again below as compositionT; athletes and
            // teams come from one composition.
            var compositionA = medal.Competitor.First().Composition;
            foreach (var a in compositionA?.Athlete.AsEmptyInsteadOfNull() ?? [])
            {
                // DT has actual athlete composition data
                var ad = OdfDtRanking.GetOrCreate(participant.Members, a.Code);
                ad.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE;
                if (ad.Start == null)
                {
                    ad.Start = new BaseStart();
                }
                if (ad.Result == null)
                {
                    ad.Result = new BaseResult();
                }
                if (int.TryParse(a.Order ?? string.Empty, out var orderValue))
                {
                    ad.Start.Order = orderValue;
                    ad.Result.Order = orderValue;
                }
                ad.Start.Bib = a.Bib;
                OdfDtRanking.AddTestHintOfOrigin(ad, "athlete", _isTest ?? false);
                // Items are processed by their numeric Order, so guides are handled in document
                // sequence. An item with a missing or non-numeric order is handled after the
                // numbered ones.
                foreach (var item in a._Items.AsEmptyInsteadOfNull().OrderBy(x => x.Order.ParseInt(int.MaxValue)))
                {
                    // Only items carrying a guide id are handed on; other items are skipped.
                    if (!string.IsNullOrWhiteSpace(item.GuideID))
                    {
                        OdfDtRanking.HandleGuides(participant.Members, item, _isTest ?? false, Log);
                    }
                }
            }
            var compositionT = medal.Competitor.First().Composition;
            foreach (var t in compositionT?.Team.AsEmptyInsteadOfNull() ?? [])
            {
                // DT has actual team composition data
                var td = OdfDtRanking.GetOrCreate(participant.Members, t.Code);
                td.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAM;
                if (td.Start == null)
                {
                    td.Start = new BaseStart();
                }
                if (td.Result == null)
                {
                    td.Result = new BaseResult();
                }
                // Unlike athletes and officials, a team with a missing or non-numeric order
                // defaults to 1 instead of keeping its previous order.
                if (!int.TryParse(t.Order, out var orderValue))
                {
                    orderValue = 1;
                }
                td.Start.Order = orderValue;
                td.Result.Order = orderValue;
                td.Start.Bib = t.Bib;
                OdfDtRanking.AddTestHintOfOrigin(td, "team", _isTest ?? false);
                // A team's athletes go into the same flat Members list as the team itself, keyed
                // by their own code. An athlete listed both directly and inside a team is
                // therefore one entry, and whichever step runs last sets its order, bib and origin
                // hint.
                foreach (var a in t.Composition.AsEmptyInsteadOfNull())
                {
                    // DT has actual team composition data
                    var d = OdfDtRanking.GetOrCreate(participant.Members, a.Code);
                    d.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE;
                    if (d.Start == null)
                    {
                        d.Start = new BaseStart();
                    }
                    if (d.Result == null)
                    {
                        d.Result = new BaseResult();
                    }
                    if (int.TryParse(a.Order ?? string.Empty, out var orderValueA))
                    {
                        d.Start.Order = orderValueA;
                        d.Result.Order = orderValueA;
                    }
                    d.Start.Bib = a.Bib;
                    OdfDtRanking.AddTestHintOfOrigin(d, "teamAthlete", _isTest ?? false);
                }
            }
        });
    }
}
