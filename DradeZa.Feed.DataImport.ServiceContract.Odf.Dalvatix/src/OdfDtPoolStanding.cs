/*
 * Recognises a pool standing document of type "DT_POOL_STANDING", parses it, and maps it onto a
 * Result record and a tournament-node-to-result link. Deserialize stores the parsed data on this
 * instance and returns it; ImportDocument then reads that data from the document it is given.
 * ImportDocument queues mapping steps on a MappingDelegateBuilder for the overall status, the
 * timestamp and one step per competitor row, and passes each builder to UpdateOrDelete.
 * ImportResult finds or inserts the competitor entry and fills its rank, its single "TOT" pool
 * standing and its athlete and team members.
 */
using EnsureThat;
using Omg.Types;
using Renlarex.Types;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.DataImport.ServiceContract.Extensions;
using DradeZa.Feed.DataImport.ServiceContract.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix;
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
using DradeZa.Feed.DataImport.Interfaces;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations;

/// <summary>
/// The class is both the deserializer and the document it produces: Deserialize fills Data on this
/// same object and returns it.
/// </summary>
public class OdfDtPoolStanding : OdfImplementation<OdfDtPoolStanding>, IBaseDocumentDeserializer<Dalvatix.Implementations.OdfDtPoolStanding>
{
    private readonly IOdfTimeBuilder _odfTimeBuilder;
    private readonly IDataHandler _dataHandler;
    private readonly bool? _isTest;

    public OdfDtPoolStanding
    (
        IPublisherManager       publisherManager,
        IMessageValidator       messageValidator,
        IDataHandler            dataHandler,
        IOdfTimeBuilder         odfTimeBuilder,
        IOdfDeserializer        odfDeserializer,
        IEventContext           eventContext,
        ILoggingApplicationHandler loggingApplicationHandler
    )
    : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
    {
        Ensure.That(odfTimeBuilder, nameof(odfTimeBuilder)).IsNotNull();
        Ensure.That(dataHandler, nameof(dataHandler)).IsNotNull();
        _odfTimeBuilder = odfTimeBuilder;
        _dataHandler    = dataHandler;
        // True only when the discipline code is exactly "GEN" (ordinal, case-sensitive). A missing
        // context, discipline or code gives false.
        _isTest         = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? false;
    }

    public override IBaseDocumentDetectionResult Detect(string fileName, string header)
    {
        // Only the header is checked for the document type; fileName is not used.
        return DetectOdfDocumentType(header, this, "DT_POOL_STANDING");
    }

    public OdfDtPoolStanding Deserialize(Stream documentData)
    {
        Data = DeserializeData(documentData);

        return this;
    }

    public override IDocumentImportResult ImportDocument(OdfDtPoolStanding document)
    {
        Ensure.That(document, nameof(document)).IsNotNull();
        Ensure.That(document.Data, nameof(document.Data)).IsNotNull();
        // A missing Competition fails here, before any mapping step is queued.
        Ensure.That(document.Data.Root.Competition, nameof(document.Data.Root.Competition)).IsNotNull();

        var result = new DocumentImportResult(document);
        var root = document.Data.Root;
        var item = root.Competition;

        var resultBuilder = new MappingDelegateBuilder<Result>(Log);

            // Read once so that the MapIf conditions below can test HasValue on these captured
            // values.
            var x = item?.ExtendedInfos?.Progress?.UnitsComplete;
            var y = item?.ExtendedInfos?.Progress?.UnitsTotal;

        BaseXOfYStatusKind status = default;
        if ( root.ResultStatus != null)
        {
            // The status is converted by enum member name. If ResultStatusType's name has no
            // matching BaseXOfYStatusKind member, status stays default, and the MapIf below then
            // leaves Status.Status untouched.
            if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType), root.ResultStatus.Value), out BaseXOfYStatusKind resultStatus))
            {
                status = resultStatus;
            }
        }

        // For example, a document code ABC gives the id "POOLSTANDING-ABC". The same id is reused
        // for the tournament node link below.
        var resultId = $"POOLSTANDING-{root.DocumentCode}";

        // Step order matters: the Status object is created before the steps that write Last, X, Y,
        // Status and TimeStamp into it.
        resultBuilder
            .MapString(       p => p.ResultId,               resultId)
            .MapUnchecked(    p => p.Type = ResultTypeKind.POOLSTANDING)
            .MapIf(           p => p.Status == null,         p => p.Status = new())
            .MapString(       p => p.Status.Last,            item?.ExtendedInfos?.Progress?.LastUnit)
            .MapIf(           p => x.HasValue,               p => p.Status.X = x.Value)
            .MapIf(           p => y.HasValue,               p => p.Status.Y = y.Value)
            .MapIf(           p => status != default,        p => p.Status.Status = status)
            .MapUnchecked(    p => { var timeStamp = root.Date.ToDateTime();
                                     // The parsed time of day is added to the document date. When
                                     // the date converts to null, TimeStamp is set to null rather
                                     // than left as it was.
                                     var tod = _odfTimeBuilder.ParseOfTime(root.Time);
                                     timeStamp = timeStamp?.Add(tod);
                                     p.Status.TimeStamp = timeStamp?.ToBaseDateTimeTransport(); })
            ;

        // Remove results whose competitor is not in the document.
        resultBuilder.ClearListEntriesBeforeMapping(r => r.Results, bcr => item?.Result.AsEmptyInsteadOfNull().None(odfR => odfR?.Competitor?.Code == bcr.ParticipantId) ?? false);
        // Incremented once per row, so a new entry is inserted at the position its row has in the
        // document.
        int resultIndex = 0;

        foreach (var res in item?.Result)
            ImportResult(resultBuilder, res, resultIndex++);

        // Applies the queued Result steps and records the outcome in result.
        UpdateOrDelete(resultBuilder, result);

        // Rel_TournamentNode_Result
        var tnResBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

        // The node id is derived from the document code together with the current Event.
        var tournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(root.DocumentCode, Event);
        tnResBuilder
            .MapString(p => p.TournamentNodeId, tournamentNodeId)
            .MapString(p => p.ResultId,         resultId)
            ;

        // The link record is applied separately, after the Result record.
        UpdateOrDelete(tnResBuilder, result);

        return result;
    }

    private void ImportResult(MappingDelegateBuilder<Result> builder, ResultType result, int resultIndex)
    {
        builder.MapUnchecked(p => 
        {
            var participantId = result.Competitor?.Code;

            // Codes are compared ignoring case. SingleOrDefault throws if two existing entries
            // share the participant code.
            var bcr = p.Results.SingleOrDefault(q => q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) ?? false);
            if (bcr == null)
            {
                bcr = new BaseCompleteResult { ParticipantId = participantId };
                // resultIndex must not exceed the list's current count, or Insert throws.
                p.Results.Insert(resultIndex, bcr);
            }

            // Containers are created only when missing, so values the import does not set are
            // kept.
            bcr.Start  ??= new();
            bcr.Result ??= new();
            bcr.Result.Rank ??= new();

            bcr.Start.Bib          = result.Competitor.Bib;
            bcr.Result.Rank.Rank   = result.Rank;
            // The raw rank text is always stored. RankOrder and Order change only when it parses
            // as an integer: "3" sets both to 3, while empty or non-numeric text leaves them as
            // they were.
            if (int.TryParse(result.Rank ?? string.Empty, out int rank))
            {
                bcr.Result.Rank.RankOrder = rank;
                bcr.Result.Order          = rank;
            }
            // IsEqual is touched only when RankEqual is present: Y gives true, any other value
            // false.
            if (result.RankEqual != null)
                bcr.Result.Rank.IsEqual  = result.RankEqual == RankEqualType.Y;

            bcr.Result.Result           = result.Result;
            bcr.Result.Difference       = result.Diff;

            // Replaced on every import with one "TOT" pool, so earlier pool entries are not
            // merged.
            bcr.Result.PoolStanding = new Sequence<BasePool>()
            {
                new BasePool
                {
                    Type = "TOT",
                    Played = result.Played,
                    Won = result.Won,
                    Lost = result.Lost,
                    Tied = result.Tied,
                    For = result.For,
                    Against = result.Against,
                    Ratio = result.Ratio,
                    Difference = result.Diff
                }
            };

            bcr.Result.IRM               = result.IRM;
            bcr.Result.QualificationMark = result.QualificationMark;
            bcr.Start.Bib                = result.Competitor.Bib;

            // Collects athlete codes, team codes and each team's member codes. Union drops
            // duplicates, so a code listed both directly and inside a team appears once.
            var members = result.Competitor?.Composition?.Athlete?.AsEmptyInsteadOfNull().Select(x => x.Code)
                            .Union(result.Competitor?.Composition?.Team?.AsEmptyInsteadOfNull().SelectMany(x => new List<String> { x.Code }
                                .Union(x.Composition?.AsEmptyInsteadOfNull().Select(c => c.Code))));

            // Receives the codes collected above, the Members list and its ParticipantId key,
            // before those members are updated below.
            bcr.CleanTargetListList(x => x.Members, x => x.ParticipantId, members, x => x);

            // Without a composition, member entries are not created or updated.
            if (result.Competitor?.Composition is not null)
            {
                // Athletes
                foreach (var member in result.Competitor?.Composition?.Athlete.AsEmptyInsteadOfNull())
                {
                    // Reuses the member entry with this code, or creates one, so repeated imports
                    // do not duplicate members.
                    var mcr = OdfDtRanking.GetOrCreate(bcr.Members, member.Code);
                    mcr.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE;
                    mcr.Start  ??= new();
                    mcr.Result ??= new();

                    // An order that does not parse leaves the previous Start and Result order
                    // unchanged.
                    if (int.TryParse(member.Order, out int memberOrder))
                    {
                        mcr.Start.Order  = memberOrder;
                        mcr.Result.Order = memberOrder;
                    }
                    mcr.Start.Bib = member.Bib;
                }

                // Teams
                foreach (var member in result.Competitor?.Composition?.Team.AsEmptyInsteadOfNull())
                {
                    var mcr = OdfDtRanking.GetOrCreate(bcr.Members, member.Code);
                    mcr.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAM;
                    mcr.Start  ??= new();
                    mcr.Result ??= new();

                    if (int.TryParse(member.Order, out int memberOrder))
                    {
                        mcr.Start.Order  = memberOrder;
                        mcr.Result.Order = memberOrder;
                    }
                    mcr.Start.Bib = member.Bib;

                    // The team's own members are nested under the team entry's Members, not under
                    // the competitor's.
                    foreach (var athleteMember in member.Composition)
                    {
                        var amcr = OdfDtRanking.GetOrCreate(mcr.Members, athleteMember.Code);
                        // Nested athletes use BaseDetailedResultParticipantTypeKind, while
                        // top-level members use the team-members kind.
                        amcr.ParticipantType = BaseDetailedResultParticipantTypeKind.ATHLETE;
                        amcr.Start  ??= new();
                        amcr.Result ??= new();

                        if (int.TryParse(athleteMember.Order, out int athleteOrder))
                        {
                            amcr.Start.Order  = athleteOrder;
                            amcr.Result.Order = athleteOrder;
                        }
                        amcr.Start.Bib = athleteMember.Bib;
                    }
                }
            }
        });
    }
}
