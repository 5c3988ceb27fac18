/*
 * Imports a DT_RANKING ODF document into one ranking result and a relation linking that result to
 * a tournament node. Detect accepts the document by its header, Deserialize keeps the parsed data
 * on this same instance, and ImportDocument reads it back. ImportDocument maps progress and status
 * onto the result, drops competitors that are missing from the ranking, and then ImportResult
 * fills one entry per ranked competitor. Athletes, guides, teams and team athletes are merged into
 * each entry's members through GetOrCreate, keyed by code. When the event's discipline code is
 * exactly GEN, each handled member also gets a TEST/ORIGIN detail naming the handler that touched
 * it.
 */
using EnsureThat;
using Omg.Types;
using Renlarex.Types;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Extensions;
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
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using CompetitionType = DradeZa.Feed.Extensions.Odf.Dalvatix.Model.CompetitionType;
using ResultType = DradeZa.Feed.Extensions.Odf.Dalvatix.Model.ResultType;
using ResultTypeKind = DradeZa.Feed.ServiceContract.ResultTypeKind;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    /// <summary>
    /// Serves as both the detector/deserializer for DT_RANKING and the importer of the result, so
    /// the instance returned by Deserialize is the one later passed to ImportDocument.
    /// </summary>
    public class OdfDtRanking : OdfImplementation<OdfDtRanking>, IBaseDocumentDeserializer<OdfDtRanking>
    {
        /// <summary>
        /// Turns the document's Time string into a TimeSpan that is added to the document date to
        /// form the status timestamp.
        /// </summary>
        private readonly IOdfTimeBuilder _odfTimeBuilder;
        private readonly IDataHandler _dataHandler;
        /// <summary>
        /// Declared nullable, but the constructor always assigns true or false, so
        /// GetValueOrDefault in the handlers returns the stored flag.
        /// </summary>
        private readonly bool? _isTest;

        public OdfDtRanking(
          IPublisherManager publisherManager,
          IMessageValidator messageValidator,
          IDataHandler dataHandler,
          IOdfTimeBuilder odfTimeBuilder,
          IOdfDeserializer odfDeserializer,
          IEventContext eventContext,
          ILoggingApplicationHandler loggingApplicationHandler)
          : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
            // Both dependencies are checked before assignment, so a null argument stops
            // construction before any field is set.
            Ensure.That(odfTimeBuilder, nameof(odfTimeBuilder)).IsNotNull();
            Ensure.That(dataHandler, nameof(dataHandler)).IsNotNull();
            _odfTimeBuilder = odfTimeBuilder;
            _dataHandler = dataHandler;
            // An ordinal comparison, so "gen" does not match. Any null along the chain yields
            // null, which the next line turns into false.
            bool? isGenDiscipline = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal);
            _isTest = isGenDiscipline ?? false;
        }

        public override IBaseDocumentDetectionResult Detect(
          string fileName,
          string header)
        {
            // A one-element list of accepted document types; the header is matched against it by
            // the base class helper.
            return DetectOdfDocumentType(header, this, new string[1]
            {
                "DT_RANKING"
            });
        }

        public OdfDtRanking Deserialize(
          Stream documentData)
        {
            // Keeps the data on this instance and returns it, so the caller's document and this
            // object are the same.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(
          OdfDtRanking document)
        {
            // These checks run before any mapping, so a document without Data or Competition fails
            // here.
            Ensure.That(document, nameof(document)).IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();
            DocumentImportResult result = new DocumentImportResult(document);
            BodyType root = document.Data.Root;
            CompetitionType competition = root.Competition;
            MappingDelegateBuilder<Result> resultBuilder = new MappingDelegateBuilder<Result>(Log);
            // Progress counts are read up front; either may be null, and the X and Y mappings
            // below are then skipped.
            int? internalXfinished = competition?.ExtendedInfos?.Progress?.UnitsComplete;
            int? internalYall = competition?.ExtendedInfos?.Progress?.UnitsTotal;
            // Status conversion works by name: the ResultStatusType member name is parsed as a
            // BaseXOfYStatusKind. A name with no match leaves the default, and the default is
            // never mapped, so such a status leaves the existing value untouched.
            BaseXOfYStatusKind status = default(BaseXOfYStatusKind);
            if (root.ResultStatus.HasValue)
            {
                BaseXOfYStatusKind parsedStatus;
                if (Enum.TryParse(Enum.GetName(typeof(ResultStatusType), root.ResultStatus.Value), out parsedStatus))
                    status = parsedStatus;
            }
            // The same id is used for the result and for the relation below, so both records refer
            // to one ranking. For example, DocumentCode "X" gives "RANKING-X".
            string internalId = "RANKING-" + root.DocumentCode;
            // Status is created first when it is null, because the following Last, X, Y and Status
            // mappings all dereference it. The order of this chain must be kept.
            resultBuilder.MapString(p => p.ResultId, internalId).MapUnchecked(p => p.Type = ResultTypeKind.RANKING).MapIf(p => p.Status == null, p => p.Status = new BaseXOfY()).MapString(p => p.Status.Last, competition?.ExtendedInfos?.Progress?.LastUnit).MapIf(p => internalXfinished.HasValue, p => p.Status.X = internalXfinished.Value).MapIf(p => internalYall.HasValue, p => p.Status.Y = internalYall.Value).MapIf(p => status != default(BaseXOfYStatusKind), p => p.Status.Status = status).MapUnchecked(p =>
            {
                // If the date cannot be converted, the timestamp becomes null, even though the
                // time is still parsed. Otherwise the parsed time span is added to the date.
                DateTime? dateTime = root.Date.ToDateTime();
                TimeSpan timeSpan = _odfTimeBuilder.ParseOfTime(root.Time);
                DateTime? timeStamp = dateTime.HasValue ? new DateTime?(dateTime.GetValueOrDefault().Add(timeSpan)) : new DateTime?();
                p.Status.TimeStamp = timeStamp.HasValue ? timeStamp.GetValueOrDefault().ToBaseDateTimeTransport() : null;
            });
            if (competition != null)
            {
                // Remove competitors in list which are not part of the rankings
                resultBuilder.ClearListEntriesBeforeMapping<ISequence<BaseCompleteResult>, BaseCompleteResult>(r => r.Results, bcr => competition.Result.AsEmptyInsteadOfNull().None(odfR => odfR.Competitor.Code == bcr.ParticipantId));
                // Counts ODF results in document order and gives ImportResult the position at
                // which a competitor missing from the stored list is inserted. For example, stored
                // [A, C] and ODF order A, B, C inserts B at index 1, giving [A, B, C].
                int resultIndex = 0;
                foreach (ResultType odfResult in competition.Result)
                    ImportResult(resultBuilder, odfResult, resultIndex++);
            }
            // The result mappings, including every per-competitor delegate added above, are
            // written as an update before the relation is built.
            UpdateOrDelete(resultBuilder, result, CrudState.Update);
            MappingDelegateBuilder<Rel_TournamentNode_Result> relationBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);
            TournamentNodeIdBuilder nodeIdBuilder = new TournamentNodeIdBuilder();
            // The node id is derived from the same DocumentCode and the current Event, with no
            // extra suffix passed.
            string tournamentNodeId = nodeIdBuilder.ToEnhancedTournamentNodeId(root.DocumentCode, Event, null);
            relationBuilder.MapString(p => p.TournamentNodeId, tournamentNodeId).MapString(p => p.ResultId, internalId);
            UpdateOrDelete(relationBuilder, result, CrudState.Update);
            return result;
        }

        /// <summary>
        /// Adds one unchecked mapping per ODF result; the delegate runs against the stored Result
        /// and finds or creates that competitor's entry.
        /// </summary>
        private void ImportResult(MappingDelegateBuilder<Result> builder,
                                  ResultType result,
                                  int resultIndex)
        {
            builder.MapUnchecked(p =>
            {
                string participantId = result.Competitor?.Code;
                // Matching ignores case, and entries with a null ParticipantId never match.
                // SingleOrDefault throws if two stored entries share the code.
                BaseCompleteResult completeResult = p.Results.SingleOrDefault(q => q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) ?? false);
                if (completeResult == null)
                {
                    completeResult = new BaseCompleteResult()
                    {
                        ParticipantId = participantId
                    };
                    p.Results.Insert(resultIndex, completeResult);
                }
                // Each nested object is created only when missing, so values already stored on the
                // entry survive fields this document leaves alone.
                if (completeResult.Start == null)
                    completeResult.Start = new BaseStart();
                completeResult.Start.Bib = result.Competitor.Bib;
                if (completeResult.Result == null)
                    completeResult.Result = new BaseResult();
                if (completeResult.Result.Rank == null)
                    completeResult.Result.Rank = new BaseRank();
                // A missing rank is written as an empty string rather than null.
                completeResult.Result.Rank.Rank = result.Rank ?? string.Empty;
                int sortOrder;
                // An unparsable SortOrder leaves RankOrder and Order at their previous values; a
                // parsed one sets both to the same number.
                if (int.TryParse(result.SortOrder, out sortOrder))
                {
                    completeResult.Result.Rank.RankOrder = sortOrder;
                    completeResult.Result.Order = sortOrder;
                }
                completeResult.Result.Rank.IsEqual = result.RankEqual == default(RankEqualType);
                completeResult.Result.Result = result.Result;
                completeResult.Result.Difference = result.Diff;
                // The TOT pool is built only when no standing exists yet, so on an existing entry
                // the played, won, lost and tied counts stay as first stored.
                if (completeResult.Result.PoolStanding == null)
                {
                    completeResult.Result.PoolStanding = new Sequence<BasePool>()
                    {
                        new BasePool()
                        {
                            Type = "TOT",
                            Played = result.Played,
                            Won = result.Won,
                            Lost = result.Lost,
                            Tied = result.Tied
                        }
                    };
                }
                completeResult.Result.IRM = result.IRM;
                // Gathers every member code in the composition: athletes, and each team plus its
                // own composition codes. Union removes duplicates; for example, athletes [a1] and
                // team t1 with [a1, a2] give a1, t1, a2.
                IEnumerable<string> athleteCodes = result.Competitor?.Composition?.Athlete?.AsEmptyInsteadOfNull().Select(x => x.Code);
                IEnumerable<string> teamCodes = result.Competitor?.Composition?.Team?.AsEmptyInsteadOfNull().SelectMany(x =>
                {
                    List<string> codes = new List<string>() { x.Code };
                    codes.AddRange(x.Composition?.AsEmptyInsteadOfNull().Select(c => c.Code) ?? Enumerable.Empty<string>());
                    return codes;
                }) ?? Enumerable.Empty<string>();
                IEnumerable<string> memberCodes = athleteCodes?.Union(teamCodes);
                // The collected codes are passed to CleanTargetListList with each member's
                // ParticipantId as the key, before the handlers below add or update members.
                completeResult.CleanTargetListList<BaseCompleteResult, ISequence<BaseTeamMembersDetailedResult>, BaseTeamMembersDetailedResult, IEnumerable<string>, string, string>(x => x.Members, x => x.ParticipantId, memberCodes, x => x);
                if (result.Competitor?.Composition?.Athlete != null)
                {
                    foreach (AthleteResultsType athlete in result.Competitor.Composition.Athlete)
                    {
                        // Each athlete is handled first, and its guides afterwards, so guides land
                        // in the members list after their athlete.
                        HandleAthletes(completeResult.Members, athlete, _isTest.GetValueOrDefault(), Log);
                        if (athlete != null)
                        {
                            // Guides are handled in ascending numeric order. A guide whose Order
                            // is missing or not an integer is handled after the numbered ones.
                            foreach (GuideType guide in athlete._Items.AsEmptyInsteadOfNull().OrderBy(x => x.Order.ParseInt(int.MaxValue)))
                                HandleGuides(completeResult.Members, guide, _isTest.GetValueOrDefault(), Log);
                        }
                    }
                }
                if (result.Competitor?.Composition?.Team != null)
                {
                    // A team is handled before its athletes, and both share one members list. A
                    // code that appears in both places ends up as one entry whose ParticipantType
                    // is set by the last handler.
                    foreach (TeamofteamscompositionType team in result.Competitor.Composition.Team)
                    {
                        HandleTeams(completeResult.Members, team, _isTest.GetValueOrDefault(), Log);
                        foreach (TeamofteamsathleteResultsType teamAthlete in team.Composition.AsEmptyInsteadOfNull())
                            HandleTeamAthletes(completeResult.Members, teamAthlete, _isTest.GetValueOrDefault(), Log);
                    }
                }
            });
        }

        /// <summary>
        /// Marks the member with the given guide id as a guide. A non-integer Order is logged and
        /// leaves Start.Order unchanged; Result is not touched.
        /// </summary>
        internal static void HandleGuides(
          IList<BaseTeamMembersDetailedResult> list,
          GuideType guide,
          bool isTest,
          ILoggingApplicationHandler log)
        {
            BaseTeamMembersDetailedResult member = GetOrCreate(list, guide.GuideID);
            member.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.GUIDE;
            if (member.Start == null)
                member.Start = new BaseStart();
            int order;
            if (int.TryParse(guide.Order, out order))
                member.Start.Order = order;
            else
                log.Info("Athlete " + guide.GuideID + " has no parsable start order.");
            AddTestHintOfOrigin(member, nameof (HandleGuides), isTest);
        }

        /// <summary>
        /// Takes a sequence rather than a list. It sets both Start and Result order when Order
        /// parses, and also copies Bib and maps Function to Role.
        /// </summary>
        public static void HandleCoaches(
          ISequence<BaseTeamMembersDetailedResult> list,
          CoachType coach,
          bool isTest,
          ILoggingApplicationHandler log)
        {
            BaseTeamMembersDetailedResult member = GetOrCreate(list, coach.Code);
            member.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAMOFFICIAL;
            if (member.Start == null)
                member.Start = new BaseStart();
            if (member.Result == null)
                member.Result = new BaseResult();
            int order;
            if (int.TryParse(coach.Order, out order))
            {
                member.Start.Order = order;
                member.Result.Order = order;
            }
            else
                log.Info("Athlete " + coach.Code + " has no parsable start order.");
            member.Start.Bib = coach.Bib;
            member.Start.Role = coach.Function;
            AddTestHintOfOrigin(member, "HandleAthletes", isTest);
        }

        /// <summary>
        /// Creates Start and Result when missing, then writes the parsed Order to both, so start
        /// order and result order stay equal.
        /// </summary>
        internal static void HandleAthletes(
          IList<BaseTeamMembersDetailedResult> list,
          AthleteResultsType athlete,
          bool isTest,
          ILoggingApplicationHandler log)
        {
            BaseTeamMembersDetailedResult member = GetOrCreate(list, athlete.Code);
            member.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE;
            if (member.Start == null)
                member.Start = new BaseStart();
            if (member.Result == null)
                member.Result = new BaseResult();
            int order;
            if (int.TryParse(athlete.Order, out order))
            {
                member.Start.Order = order;
                member.Result.Order = order;
            }
            else
                log.Info("Athlete " + athlete.Code + " has no parsable start order.");
            member.Start.Bib = athlete.Bib;
            AddTestHintOfOrigin(member, nameof (HandleAthletes), isTest);
        }

        /// <summary>
        /// Same shape as the athlete handler, but an unparsable order is logged at warning level.
        /// </summary>
        internal static void HandleTeams(
          IList<BaseTeamMembersDetailedResult> list,
          TeamofteamscompositionType team,
          bool isTest,
          ILoggingApplicationHandler log)
        {
            BaseTeamMembersDetailedResult member = GetOrCreate(list, team.Code);
            // Teams inside a composition are stored with the TEAM participant type.
            member.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.TEAM;
            if (member.Start == null)
                member.Start = new BaseStart();
            if (member.Result == null)
                member.Result = new BaseResult();
            int order;
            if (int.TryParse(team.Order, out order))
            {
                member.Start.Order = order;
                member.Result.Order = order;
            }
            else
                log.Warn("Team " + team.Code + " has no parsable start order.");
            member.Start.Bib = team.Bib;
            AddTestHintOfOrigin(member, nameof (HandleTeams), isTest);
        }

        /// <summary>
        /// Used for athletes nested inside a team's composition; they are stored as ATHLETE entries
        /// in the same flat members list as their team.
        /// </summary>
        internal static void HandleTeamAthletes(
          IList<BaseTeamMembersDetailedResult> list,
          TeamofteamsathleteResultsType athlete,
          bool isTest,
          ILoggingApplicationHandler log)
        {
            BaseTeamMembersDetailedResult member = GetOrCreate(list, athlete.Code);
            member.ParticipantType = BaseTeamMembersDetailedResultParticipantTypeKind.ATHLETE;
            if (member.Start == null)
                member.Start = new BaseStart();
            if (member.Result == null)
                member.Result = new BaseResult();
            int order;
            if (int.TryParse(athlete.Order, out order))
            {
                member.Start.Order = order;
                member.Result.Order = order;
            }
            else
                log.Info("Athlete " + athlete.Code + " has no parsable start order.");
            member.Start.Bib = athlete.Bib;
            AddTestHintOfOrigin(member, nameof (HandleTeamAthletes), isTest);
        }

        /// <summary>
        /// Lookup ignores case, so "ab" and "AB" resolve to one member. A new member is appended at
        /// the end of the list. SingleOrDefault throws when more than one entry matches.
        /// </summary>
        internal static BaseTeamMembersDetailedResult GetOrCreate(
          IList<BaseTeamMembersDetailedResult> list,
          string participantId)
        {
            BaseTeamMembersDetailedResult member = list.SingleOrDefault(p => p.ParticipantId.Equals(participantId, StringComparison.OrdinalIgnoreCase));
            if (member != null)
                return member;
            BaseTeamMembersDetailedResult participantsDetailedResult = new BaseTeamMembersDetailedResult()
            {
                ParticipantId = participantId
            };
            list.Add(participantsDetailedResult);
            return participantsDetailedResult;
        }

        /// <summary>
        /// Same find-or-append rule as the member overload, for plain detailed-result sequences.
        /// </summary>
        internal static BaseDetailedResult GetOrCreate(
          ISequence<BaseDetailedResult> list,
          string participantId)
        {
            BaseDetailedResult member = list.SingleOrDefault(p => p.ParticipantId.Equals(participantId, StringComparison.OrdinalIgnoreCase));
            if (member != null)
                return member;
            BaseDetailedResult baseDetailedResult = new BaseDetailedResult()
            {
                ParticipantId = participantId
            };
            list.Add(baseDetailedResult);
            return baseDetailedResult;
        }

        /// <summary>
        /// Only active when isTest is true. Each origin value is added at most once per item, so
        /// repeated imports don't pile up hints, but an item touched by two handlers carries two
        /// ORIGIN details.
        /// </summary>
        internal static void AddTestHintOfOrigin(
          BaseTeamMembersDetailedResult item,
          string origin,
          bool isTest)
        {
            if (!isTest || item.Details.FirstOrDefault(x => x.Type == "TEST" && x.Code == "ORIGIN" && x.Value == origin) != null)
                return;
            item.Details.Add(new BaseExtension()
            {
                Type = "TEST",
                Code = "ORIGIN",
                Value = origin
            });
        }
    }
}
