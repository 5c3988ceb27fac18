/*
 * Imports medal-standings documents of type DT_MEDALS. Detect recognises them from the header,
 * Deserialize loads the stream into Data on the same instance, and ImportDocument walks every
 * medal-standings block in the competition. For each block, ImportMedals links a medal-tally
 * result to the tournament node. It then builds one Result mapping from queued delegates: status
 * counters, summary detail rows and one ranked entry per organisation in the medal table.
 * Participant mappings are submitted one by one while the table is read, and the Result builder
 * goes to UpdateOrDelete last.
 */
namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using EnsureThat;

    using Omg.Core;
    using Omg.Types;

    using DradeZa.Feed.Extensions.Odf.Interfaces;
    using DradeZa.Feed.DataImport.Infrastructure.Definitions;
    using DradeZa.Feed.DataImport.Infrastructure.Extensions;
    using DradeZa.Feed.ServiceContract;
    using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
    using DradeZa.Feed.DataImport.ServiceContract.Builders;
    using DradeZa.Feed.DataImport.Builders;
    using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
    using DradeZa.Feed.Validator.Infrastructure.Interfaces;
    using DradeZa.Feed.DataImport.ServiceContract.Extensions;
    using DradeZa.Feed.DataImport.Extensions;
    using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
    using Builders;
    using Infrastructure;
    using DataImport.Interfaces;
    using DradeZa.Feed.DataImport.Models;
    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Feed.Infrastructure.Extensions;
    using DradeZa.Calvilia.Base.Logging.Interface;
    using Extensions;
    using ServiceContract;

    /// <summary>
    /// One instance plays two roles. It detects the document, and the instance returned by
    /// Deserialize carries Data and is passed back into ImportDocument as the document.
    /// </summary>
    public class OdfDtMedals : OdfImplementation<OdfDtMedals>, IBaseDocumentDeserializer<OdfDtMedals>
    {
        /// <summary>
        /// Only forwards its dependencies to the base class; ImportMedals relies on the inherited
        /// Log and Event.
        /// </summary>
        public OdfDtMedals(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler)
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        { }

        #region IBaseDocumentDetection Members

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Matches the header against the single document type DT_MEDALS through the shared
            // base helper.
            return DetectOdfDocumentType(header, this, new[] { "DT_MEDALS" });
        }

        #endregion IBaseDocumentDetection Members

        #region IBaseDocumentDeserializer Members

        public OdfDtMedals Deserialize(System.IO.Stream documentData)
        {
            // Overwrites any Data from an earlier call, so one instance holds one document at a
            // time.
            Data = DeserializeData(documentData);

            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtMedals document)
        {
            // Competition is checked as well because the loop below dereferences it; a null _Items
            // list yields no iterations.
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var importResult = new DocumentImportResult(document);

            // The foreach casts each item to MedalStandingsType. This path always passes
            // CreateOrUpdate as the CrudState.
            foreach (MedalStandingsType codeSet in document.Data.Root.Competition._Items.AsEmptyInsteadOfNull())
            {
                ImportMedals(codeSet, document.Data.Root, importResult, CrudState.CreateOrUpdate);
            }

            return importResult;
        }

        #endregion IBaseDocumentDeserializer Members

        private void ImportMedals(MedalStandingsType codeSet, BodyType bodyType, IDocumentImportResult importResult, CrudState crudState)
        {
            // Built from the first three characters of DocumentCode, so a code starting with ABC
            // gives ABC_MEDALTALLY. A code shorter than three characters makes Substring throw.
            // Every block in the same document therefore shares this result id.
            var resultId = $"{bodyType.DocumentCode.Substring(0, 3)}_MEDALTALLY";
            DateTimeOffset? dateTime = codeSet._DateTime;
            {
                // Links the result id to the tournament node derived from the document code and
                // the current Event.
                var mappingBuilder = new MappingDelegateBuilder<Rel_TournamentNode_Result>(Log);

                mappingBuilder
                    .MapString(p => p.ResultId, resultId)
                    .MapString(p => p.TournamentNodeId, new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(bodyType.DocumentCode, Event));

                UpdateOrDelete(mappingBuilder, importResult, crudState);
            }

            {
                var mappingResultBuilder = new MappingDelegateBuilder<Result>(Log);

                // Status is created only when missing, so an existing status object is reused. X
                // and Y take the finished and total event counts, and the timestamp is set only
                // when the block carries a date.
                mappingResultBuilder
                    .MapString(p => p.ResultId, resultId)
                    .MapUnchecked(p => p.Type = ResultTypeKind.MEDAL)
                    .MapIf(p => p.Status == null, p => p.Status = new BaseXOfY())
                    .MapUnchecked(p => p.Status.X = codeSet.FinishedEvents.ParseInt())
                    .MapUnchecked(p => p.Status.Y = codeSet.TotalEvents.ParseInt())
                    .MapString(p => p.Status.Last, codeSet.LastEvent)
                    .MapIf(p => dateTime.HasValue, p => p.Status.TimeStamp = dateTime.Value.ToBaseDateTimeTransport());

                // The predicate picks existing result entries whose ParticipantId matches no
                // organisation in this block's medal table, i.e. organisations no longer listed.
                mappingResultBuilder
                    .ClearListEntriesBeforeMapping(r => r.Results, bcr => codeSet.MedalsTable.None(m => m.Organisation == bcr.ParticipantId));

                // Position counter for medal-table lines, used as the insertion index of new
                // result entries.
                int total = 0;
                foreach (var medalSummary in codeSet.MedalSummary)
                {
                    var details = new List<BaseExtension>();
                    // Keys become GOLD, SILVER, BRONZE and TOTAL, each producing one detail tagged
                    // with the summary's Type, so one summary yields four details.
                    var values = new Dictionary<string, string>
                    {
                        { "Gold".ToUpperInvariant(), medalSummary.Gold },
                        { "Silver".ToUpperInvariant(), medalSummary.Silver },
                        { "Bronze".ToUpperInvariant(), medalSummary.Bronze },
                        { "Total".ToUpperInvariant(), medalSummary.Total }
                    };

                    foreach (var value in values)
                    {
                        details.Add(
                            BaseCode.Parse(value.Key),
                            BaseType.Parse(medalSummary.Type),
                            BaseValue.Parse(value.Value),
                            BaseUnit.Null());
                    }

                    // Executed later by the builder. Details with these four codes and this
                    // summary's Type go through FilterByPredicate before the freshly built ones
                    // are appended.
                    mappingResultBuilder.MapUnchecked(p =>
                    {
                        List<string> codes = values.Select(d => d.Key).ToList();

                        p.Details.FilterByPredicate(key => codes.Contains(key.Code) && key.Type == medalSummary.Type);

                        p.Details.AddRange(details);
                    });
                }

                foreach (var medalLine in codeSet.MedalsTable)
                {
                    var details = new List<BaseExtension>();
                    // A line without MedalNumber entries contributes no medal counts, only the
                    // optional rank details below.
                    foreach (var medalNumber in medalLine.MedalNumber?.ToArray() ?? Array.Empty<MedalNumberType>())
                    {
                        var values = new Dictionary<string, string>
                        {
                            { "Gold".ToUpperInvariant(), medalNumber.Gold },
                            { "Silver".ToUpperInvariant(), medalNumber.Silver },
                            { "Bronze".ToUpperInvariant(), medalNumber.Bronze },
                            { "Total".ToUpperInvariant(), medalNumber.Total }
                        };

                        foreach (var value in values)
                        {
                            details.Add(
                                BaseCode.Parse(value.Key),
                                BaseType.Parse(medalNumber.Type),
                                BaseValue.Parse(value.Value),
                                BaseUnit.Null());
                        }
                    }

                    // Rank details are added only when the source field is non-blank, and they
                    // carry no type, unlike the per-type medal counts.
                    if (!string.IsNullOrWhiteSpace(medalLine.RankTotal))
                    {
                        details.Add(
                            BaseCode.Parse("TOTAL_RANK"),
                            BaseType.Null(),
                            BaseValue.Parse(medalLine.RankTotal),
                            BaseUnit.Null());
                    }

                    if(!string.IsNullOrWhiteSpace(medalLine.SortRankTotal))
                    {
                        details.Add(
                            BaseCode.Parse("TOTAL_RANK_SORT"),
                            BaseType.Null(),
                            BaseValue.Parse(medalLine.SortRankTotal),
                            BaseUnit.Null());
                    }

                    if (!string.IsNullOrWhiteSpace(medalLine.RankTotalEqual))
                    {
                        details.Add(
                            BaseCode.Parse("TOTAL_RANK_EQUAL"),
                            BaseType.Null(),
                            BaseValue.Parse(medalLine.RankTotalEqual),
                            BaseUnit.Null());
                    }

                    // Copies the counter before incrementing, so each delegate captures its own
                    // index: the first line gets 0 and the third gets 2. Capturing total itself
                    // would give every delegate the final count.
                    var line = total++;
                    mappingResultBuilder.MapUnchecked(p =>
                    {
                        // Existing entries are matched by organisation. A missing one is inserted
                        // at this line's position, which keeps table order for newly added
                        // organisations.
                        var baseCompleteResult = p.Results.FirstOrDefault(r => r.ParticipantId == medalLine.Organisation);
                        if (baseCompleteResult == null)
                        {
                            baseCompleteResult = new BaseCompleteResult
                            {
                                ParticipantId = medalLine.Organisation,
                            };
                            p.Results.Insert(line, baseCompleteResult);
                        }

                        // The rank is replaced wholesale on each run. IsEqual is true only when
                        // RankEqual is Y in either case; null is treated as empty and gives false.
                        baseCompleteResult.Result = new BaseResult
                        {
                            Rank = new BaseRank()
                            {
                                Rank = medalLine.Rank,
                                RankOrder = medalLine.SortRank.ParseInt(),
                                IsEqual = "Y".Equals(medalLine.RankEqual ?? string.Empty, StringComparison.InvariantCultureIgnoreCase),
                            }
                        };

                        // Clearing first makes the entry's details exactly this line's set, with
                        // nothing left over from an earlier import.
                        baseCompleteResult.Details.Clear();
                        baseCompleteResult.Details.AddRange(details);
                    });

                    {
                        // Registers the organisation as a participant whose participant id and
                        // organisation id are both the organisation code. It is submitted per
                        // line, before the Result mapping.
                        var mappingParticipantBuilder = new MappingDelegateBuilder<Participant>(Log);
                        mappingParticipantBuilder
                            .MapString(p => p.ParticipantId, medalLine.Organisation)
                            .MapString(p => p.OrganizationId, medalLine.Organisation);

                        UpdateOrDelete(mappingParticipantBuilder, importResult, crudState);
                    }
                }

                // Hands over the Result builder with every delegate queued above. The relationship
                // and all participant mappings have already been submitted by this point.
                UpdateOrDelete(mappingResultBuilder, importResult, crudState);
            }
        }
    }
}
