/*
 * Detects an ODF document of type DT_PHASE_RESULT, reads it and turns its competition block into a
 * phase Result and a link row between a tournament node and that result. Deserialize stores the
 * parsed data on the instance and returns it, and ImportDocument then takes that same object as
 * its input. ImportDocument queues mapping steps on a MappingDelegateBuilder in this order: header
 * fields, then removal of stored results whose participant no longer appears, then one step per
 * competitor through ImportResult. Both builders go to UpdateOrDelete with CrudState.Update, and
 * their outcomes are collected in one DocumentImportResult.
 */
using System;
using System.Collections.Generic;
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

using IBaseDocumentDeserializer =  DradeZa.Feed.DataImport.Infrastructure.Interfaces.IBaseDocumentDeserializer<DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations.OdfDtPhaseResult>;
using IDocumentImportResult = DradeZa.Feed.DataImport.Interfaces.IDocumentImportResult;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtPhaseResult : OdfImplementation<OdfDtPhaseResult>, IBaseDocumentDeserializer
    {
        private readonly IOdfTimeBuilder _odfTimeBuilder;
        private readonly IDataHandler _dataHandler;
        private readonly bool? _isTest;

       public OdfDtPhaseResult(
            IPublisherManager publisherManager,
            IMessageValidator messageValidator,
            IDataHandler dataHandler,
            IOdfTimeBuilder odfTimeBuilder,
            IOdfDeserializer odfDeserializer,
            IEventContext eventContext,
            ILoggingApplicationHandler loggingApplicationHandler) :
            base(
                publisherManager,
                messageValidator,
                odfDeserializer,
                eventContext,
                loggingApplicationHandler)
        {
            Ensure.That(odfTimeBuilder, "odfTimeBuilder").IsNotNull();
            Ensure.That(dataHandler, "dataHandler").IsNotNull();

            _odfTimeBuilder = odfTimeBuilder;
            _dataHandler = dataHandler;
            // The null-conditional chain ends in ?? false, so the field always holds a value here:
            // true only when the discipline code is exactly "GEN" (ordinal, case-sensitive).
            _isTest = eventContext?.Discipline?.Code?.Equals("GEN", StringComparison.Ordinal) ?? false;
        }

        /// <summary>
        /// The file name is ignored, and only the header is checked against this single document
        /// type code.
        /// </summary>
        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            return DetectOdfDocumentType(header, this, new[] { "DT_PHASE_RESULT" });
        }

        /// <summary>
        /// Returning this lets the same instance act as both deserializer and document, so Data
        /// must be set before ImportDocument reads it.
        /// </summary>
        public OdfDtPhaseResult Deserialize(System.IO.Stream documentData)
        {
            Data = DeserializeData(documentData);

            return this;
        }

        /// <summary>
        /// Data, its Root and Root.Competition must be present, and the guards throw before any
        /// mapping is queued.
        /// </summary>
        public override IDocumentImportResult ImportDocument(OdfDtPhaseResult document)
        {
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var importResult = new DocumentImportResult(document);
            
            var root = document.Data.Root;
            var item = root.Competition;

            var builder = new MappingDelegateBuilder<Result>(Log);

            // A missing progress value stays null, and the checks below then leave the stored X or
            // Y untouched.
            var x = item?.ExtendedInfos?.Progress?.UnitsComplete;
            var y = item?.ExtendedInfos?.Progress?.UnitsTotal;
            var status = BaseXOfYStatusKind.UNDEFINED;
            // A ResultStatusType is turned into BaseXOfYStatusKind by member name. TryParse's
            // return value is ignored, so a name with no matching member leaves result at the
            // enum's default value, which is then assigned.
            if (root.ResultStatus != null)
            {
                BaseXOfYStatusKind result;
                Enum.TryParse(Enum.GetName(typeof (ResultStatusType), root.ResultStatus.Value), out result);
                status = result;
            }
            // For example, DocumentCode "ABC" gives "PHASE-ABC". The same id is written on the
            // tournament-node link below, which ties the two records together.
            var resultId = $"PHASE-{root.DocumentCode}";
            // Status is created only when it is missing, and X, Y and Status.Status are set only
            // when the document supplies them. This keeps stored values rather than overwriting
            // them with null or UNDEFINED. The timestamp is the converted date plus the parsed
            // time, and it is null when the date conversion yields null.
            builder
                .MapString(p => p.ResultId, resultId)
                .MapUnchecked(p => p.Type = ResultTypeKind.PHASE)
                .MapIf(p => p.Status == null, (p) => p.Status = new BaseXOfY())
                .MapString(p => p.Status.Last, item?.ExtendedInfos?.Progress?.LastUnit)
                .MapIf(p => x != null, p => p.Status.X = x.Value)
                .MapIf(p => y != null, p => p.Status.Y = y.Value)
                .MapIf(p => status != BaseXOfYStatusKind.UNDEFINED, p => p.Status.Status = status)
                .MapUnchecked(p => p.Status.TimeStamp = root.Date
                    .ToDateTime()
                    ?.Add(_odfTimeBuilder.ParseOfTime(root.Time))
                    .ToBaseDateTimeTransport());

            // A stored entry is removed when no document result has a competitor code equal to its
            // ParticipantId. This comparison is ordinal, while ImportResult matches
            // case-insensitively, so a stored "abc" against a document "ABC" is removed here and
            // then created again.
            builder.ClearListEntriesBeforeMapping(r => r.Results, (bcr) => item?.Result.AsEmptyInsteadOfNull().None(odfR => odfR.Competitor.Code == bcr.ParticipantId) == true);

            // The index is the result's position in the document. New participants are inserted at
            // it, so they land in document order among the kept entries.
            var resultIndex = 0;
            foreach (var result in item?.Result)
            {
                ImportResult(builder, result, resultIndex++);
            }

            // This must run after all ImportResult calls, because those only queue delegates on
            // the builder.
            UpdateOrDelete(builder, importResult, CrudState.Update);

            var enhancedTournamentNodeIdBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);
            // The node id is derived from the same DocumentCode and the current Event, which pairs
            // this phase result with its tournament node.
            var tournamentNodeId = new TournamentNodeIdBuilder()
                .ToEnhancedTournamentNodeId(root.DocumentCode, Event, null);
            enhancedTournamentNodeIdBuilder
                .MapString(p => p.TournamentNodeId, tournamentNodeId)
                .MapString(p => p.ResultId, resultId);

            UpdateOrDelete(enhancedTournamentNodeIdBuilder, importResult, CrudState.Update);

            return importResult;
        }

        /// <summary>
        /// Only queues a delegate, so nothing here runs until the builder is applied. The existing
        /// entry is found by participant id ignoring case, and SingleOrDefault throws if two stored
        /// entries match.
        /// </summary>
        private void ImportResult(MappingDelegateBuilder<Result> builder, ResultType result, int resultIndex)
        {
            builder.MapUnchecked(p =>
            {
                var participantId = result.Competitor?.Code;
                var baseCompleteResult = p.Results.SingleOrDefault(q => q.ParticipantId?.Equals(participantId, StringComparison.OrdinalIgnoreCase) == true);
                if (baseCompleteResult == null)
                {
                    baseCompleteResult = new BaseCompleteResult { ParticipantId = participantId };
                    p.Results.Insert(resultIndex, baseCompleteResult);
                }
                // Start, Result and Rank are created on demand so the assignments below never meet
                // a null parent on a new or partly filled entry.
                if (baseCompleteResult.Start == null)
                {
                    baseCompleteResult.Start = new BaseStart();
                }
                baseCompleteResult.Start.Bib = result.Competitor?.Bib;
                if (baseCompleteResult.Result == null)
                {
                    baseCompleteResult.Result = new BaseResult();
                }
                if (baseCompleteResult.Result.Rank == null)
                {
                    baseCompleteResult.Result.Rank = new BaseRank();
                }
                baseCompleteResult.Result.Rank.Rank = result.Rank;
                // IsEqual is true only for an explicit Y; an absent RankEqual gives false.
                baseCompleteResult.Result.Rank.IsEqual =  (result.RankEqual.HasValue && result.RankEqual.Value == RankEqualType.Y);
                // SortOrder "3" sets both RankOrder and Order to 3. A null or non-numeric
                // SortOrder leaves the previous values in place.
                if (int.TryParse(result.SortOrder ?? string.Empty, out int rankOrder))
                {
                    baseCompleteResult.Result.Rank.RankOrder = rankOrder;
                    baseCompleteResult.Result.Order = rankOrder;
                }
                // These fields are copied as they are, so a value missing from the document clears
                // the stored one.
                baseCompleteResult.Result.Result = result.Result;
                baseCompleteResult.Result.Difference = result.Diff;
                baseCompleteResult.Result.IRM = result.IRM;
                baseCompleteResult.Result.QualificationMark = result.QualificationMark;
                // Records are matched by record type and code, so a repeated indicator updates one
                // record instead of adding another.
                foreach (var recordIndicatorType in result.RecordIndicators.AsEmptyInsteadOfNull())
                {
                    var record = GetOrCreate(baseCompleteResult.Result.RecordIndicators, recordIndicatorType.RecordType, recordIndicatorType.Code);
                    if (int.TryParse(recordIndicatorType.Order ?? string.Empty, out int order))
                    {
                        record.Order = order;
                    }
                    // Equalled "y" or "Y" gives true, and anything else gives null rather than
                    // false.
                    if (!string.IsNullOrEmpty(recordIndicatorType.Equalled) && "Y".Equals(recordIndicatorType.Equalled, StringComparison.OrdinalIgnoreCase))
                    {
                        record.IsEqualled = true;
                    }
                    else
                    {
                        record.IsEqualled = null;
                    }
                }

                // The codes are those of the direct athletes plus, for each team, the team code
                // followed by its members' codes; Union drops duplicates. If the competitor has no
                // athlete list, null-conditional short-circuiting makes the whole expression null.
                var memberCodes = result.Competitor?.Composition?.Athlete?.AsEmptyInsteadOfNull().Select(x => x.Code)
                    .Union(result.Competitor?.Composition?.Team
                        ?.AsEmptyInsteadOfNull().SelectMany(x => new List<string>
                        {
                            x.Code
                        }.Concat(x.Composition?.AsEmptyInsteadOfNull().Select(c => c.Code))));
                // Runs before the handlers below, so they work on the Members list as this call
                // leaves it, keyed by ParticipantId against memberCodes.
                TransportTypeExtensions.CleanTargetListList<BaseCompleteResult, ISequence<BaseTeamMembersDetailedResult>, BaseTeamMembersDetailedResult, IEnumerable<string>, string, string>(baseCompleteResult, x => x.Members, x => x.ParticipantId, memberCodes, x => x);
                
                if (result.Competitor?.Composition?.Athlete != null)
                {
                    // Each athlete is handled before its guides, so the guides are processed after
                    // the athlete they belong to.
                    foreach (var athlete in result.Competitor.Composition.Athlete)
                    {
                        OdfDtRanking.HandleAthletes(baseCompleteResult.Members, athlete, _isTest.GetValueOrDefault(), Log);
                        // Guides are handled in ascending numeric Order, so their position in
                        // Members follows that value rather than the document order. A guide with
                        // a missing or non-numeric Order is handled after the numbered ones.
                        foreach (var guide in athlete._Items.AsEmptyInsteadOfNull().OrderBy(x => x.Order.ParseInt(int.MaxValue)))
                        {
                            OdfDtRanking.HandleGuides(baseCompleteResult.Members, guide, _isTest.GetValueOrDefault(), Log);
                        }
                    }
                }

                if (result.Competitor?.Composition?.Team != null)
                {
                    // A team is handled before its own athletes, and a null team composition is
                    // treated as empty.
                    foreach (var team in result.Competitor.Composition.Team)
                    {
                        OdfDtRanking.HandleTeams(baseCompleteResult.Members, team, _isTest.GetValueOrDefault(), Log);
                        foreach (var teamAthlete in team.Composition.AsEmptyInsteadOfNull())
                        {
                            OdfDtRanking.HandleTeamAthletes(baseCompleteResult.Members, teamAthlete, _isTest.GetValueOrDefault(), Log);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Both ids are compared ignoring case. A new record is appended when none matches, and
        /// more than one match makes SingleOrDefault throw.
        /// </summary>
        private BaseRecord GetOrCreate(IList<BaseRecord> list, string recordTypeId, string recordCategoryId)
        {
            var item = list.SingleOrDefault(p => p.RecordTypeId.Equals(recordTypeId, StringComparison.OrdinalIgnoreCase)
                                                 && p.RecordCategoryId.Equals(recordCategoryId, StringComparison.OrdinalIgnoreCase));
            if (item != null)
            {
                return item;
            }

            var recordIndicator = new BaseRecord { RecordTypeId = recordTypeId, RecordCategoryId = recordCategoryId };
            list.Add(recordIndicator);
            return recordIndicator;
        }
    }
}
