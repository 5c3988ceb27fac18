/*
 * Imports an ODF document of the DT_CURRENT type into either a RaceInfo update or a Progress
 * update. Deserialize parses the stream into Data on this same instance, and ImportDocument later
 * reads that Data, builds the tournament node id and picks a path. If the competition has a clock,
 * it maps game status, clock time and per-period scores. If there is no clock and no periods, it
 * maps one progression per competitor result. Either path queues delegates on a
 * MappingDelegateBuilder and hands them to UpdateOrDelete as a single update.
 */
using System;
using System.IO;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataImport.Builders;
using DradeZa.Feed.DataImport.Infrastructure.Definitions;
using DradeZa.Feed.DataImport.Infrastructure.Extensions;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;
using DradeZa.Feed.DataImport.Interfaces;
using DradeZa.Feed.DataImport.Models;
using DradeZa.Feed.DataImport.ServiceContract.Builders;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Validator.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.DataImport.ServiceContract.Odf.Dalvatix.Implementations
{
    public class OdfDtCurrent : OdfImplementation<OdfDtCurrent>, IBaseDocumentDeserializer<OdfDtCurrent>
    {
        /// <summary>
        /// Type id that every RaceInfo built from the clock path receives.
        /// </summary>
        private const string RACE_INFO_TYPE_GAME = "GAME";

        public OdfDtCurrent(IPublisherManager publisherManager, IMessageValidator messageValidator, IOdfDeserializer odfDeserializer, IEventContext eventContext, ILoggingApplicationHandler loggingApplicationHandler) 
            : base(publisherManager, messageValidator, odfDeserializer, eventContext, loggingApplicationHandler)
        {
        }

        public override IBaseDocumentDetectionResult Detect(string fileName, string header)
        {
            // Detection is left to the base class, matched against the DT_CURRENT enum name.
            return DetectOdfDocumentType(header, this, DocumentTypeEnum.DT_CURRENT.ToString());
        }

        public OdfDtCurrent Deserialize(Stream documentData)
        {
            // The instance is both deserializer and document, so Data must be filled here before
            // ImportDocument reads it.
            Data = DeserializeData(documentData);
            return this;
        }

        public override IDocumentImportResult ImportDocument(OdfDtCurrent document)
        {
            Ensure.That(document, "document").IsNotNull();
            Ensure.That(document.Data, "Data").IsNotNull();
            // These guards throw before any builder is created, so a failed check produces no
            // partial update.
            Ensure.That(document.Data.Root.Competition, "Competition").IsNotNull();

            var documentImportResult = new DocumentImportResult(document);
            var root = document.Data.Root;

            // The id combines DocumentCode with the current Event and keys the record on both
            // paths.
            var enhancedTournamentNodeId = new TournamentNodeIdBuilder().ToEnhancedTournamentNodeId(root.DocumentCode, Event);

            if (root.Competition.Clock != null)
            {
                var raceInfoMappingBuilder = new MappingDelegateBuilder<RaceInfo>(Log);
                // ParticipantId is set to an empty string because this RaceInfo describes the
                // whole game, not one participant.
                raceInfoMappingBuilder.MapString(p => p.TournamentNodeId, enhancedTournamentNodeId)
                    .MapString(p => p.ParticipantId, string.Empty)
                    .MapUnchecked(p => p.TypeId = RACE_INFO_TYPE_GAME);

                // Y maps to STARTED and N to STOPPED; any other value is only logged, Status stays
                // unmapped and the rest of the mapping still runs.
                switch (root.Competition.Clock.Running)
                {
                    case ClockRunningType.N:
                        raceInfoMappingBuilder.MapUnchecked(p => p.Status = RaceInfoStatusKind.STOPPED);
                        break;
                    case ClockRunningType.Y:
                        raceInfoMappingBuilder.MapUnchecked(p => p.Status = RaceInfoStatusKind.STARTED);
                        break;
                    default:
                        Log.Warn($"Received invalid clock status '{root.Competition.Clock.Running}' for tournament node '{enhancedTournamentNodeId}'");
                        break;
                }

                raceInfoMappingBuilder.MapUnchecked(p => p.Clock.Time = root.Competition.Clock.Time);

                if (root.Competition.Periods != null)
                {
                    // AsEmptyInsteadOfNull makes a null Period list queue no delegates rather than
                    // throw.
                    foreach (var period in root.Competition.Periods.Period.AsEmptyInsteadOfNull())
                    {
                        raceInfoMappingBuilder.MapUnchecked(p =>
                        {
                            // The period is looked up by code and created only if absent, so
                            // applying the delegate again updates the period instead of adding a
                            // duplicate; SingleOrDefault throws if two periods already share the
                            // code.
                            var basePeriod = p.Periods.SingleOrDefault(q => q.Code.Equals(period.Code));
                            if (basePeriod == null)
                            {
                                basePeriod = new BasePeriod()
                                {
                                    Code = period.Code,
                                };
                                p.Periods.Add(basePeriod);
                            }

                            if (basePeriod.Score == null)
                            {
                                basePeriod.Score = new BaseScore();
                            }

                            if (basePeriod.TotalScore == null)
                            {
                                basePeriod.TotalScore = new BaseScore();
                            }

                            // Score receives the points scored in this period alone, while
                            // TotalScore receives the running totals from the document.
                            basePeriod.Score.Home = period.HomePeriodScore;
                            basePeriod.Score.Away = period.AwayPeriodScore;
                            basePeriod.TotalScore.Home = period.HomeScore;
                            basePeriod.TotalScore.Away = period.AwayScore;


                            // Duration is stored as a detail extension coded DURATION and is found
                            // or created the same way as the period.
                            var baseExtension = basePeriod.Details.SingleOrDefault(q => q.Code.Equals("DURATION"));
                            if (baseExtension == null)
                            {
                                baseExtension = new BaseExtension()
                                {
                                    Code = "DURATION",
                                };
                                
                                basePeriod.Details.Add(baseExtension);
                            }
                            
                            baseExtension.Value = period.Duration;

                            // Only the period whose code equals the clock period, ignoring case,
                            // is marked current; with clock period "Q2", period "q2" becomes
                            // current and every other period is reset to false.
                            basePeriod.IsCurrent = root.Competition.Clock.Period.Equals(period.Code, StringComparison.OrdinalIgnoreCase);

                        });
                    }
                }

                // All queued delegates go out together as one update.
                UpdateOrDelete(raceInfoMappingBuilder, documentImportResult, CrudState.Update);
            }
            else if (root.Competition.Periods == null)
            {
                // This path runs only when Clock is null, so the Period mapping receives null
                // through the null-conditional.
                var progressMappingBuilder = new MappingDelegateBuilder<Progress>(Log);
                progressMappingBuilder.MapString(p => p.TournamentNodeId, enhancedTournamentNodeId)
                    .MapString(p => p.Period, root.Competition.Clock?.Period);

                foreach (var result in root.Competition.Result.AsEmptyInsteadOfNull())
                {
                    string participantId = string.Empty;

                    // Remembers that the competitor is a team so the team code can be stored
                    // separately from the athlete id.
                    var isCodeT = false;

                    // A uses the competitor code, T uses the first athlete code in the composition
                    // or an empty string, and H is skipped with a warning; any other type leaves
                    // participantId empty.
                    switch (result.Competitor.Type)
                    {
                        case CompetitorTypeType.A:
                            participantId = result.Competitor.Code;
                            break;
                        case CompetitorTypeType.T:
                            isCodeT = true;
                            participantId = result.Competitor.Composition?.Athlete.Select(p => p.Code).DefaultIfEmpty(string.Empty).FirstOrDefault();
                            break;
                        case CompetitorTypeType.H:
                            Log.Warn($"Could not import BaseCurrent for competitor code '{result.Competitor.Code}'.");
                            continue;
                    }


                    // Fallback if no ParticipantId could be found
                    if (string.IsNullOrEmpty(participantId))
                    {
                        // A team with no composition or no athletes therefore ends up keyed by its
                        // own team code.
                        participantId = result.Competitor.Code;
                    }

                    progressMappingBuilder.MapUnchecked(p =>
                    {
                        // Progressions are matched by participant id, ignoring case, and created
                        // only if missing, so repeated imports update the same entry.
                        var progress = p.Progressions.SingleOrDefault(q => q.ParticipantId.Equals(participantId, StringComparison.OrdinalIgnoreCase));
                        if (progress == null)
                        {
                            progress = new BaseCurrent()
                            {
                                ParticipantId = participantId,
                            };
                            p.Progressions.Add(progress);
                        }

                        if (isCodeT)
                        {
                            // The team code goes to TeamId because ParticipantId then holds an
                            // athlete code.
                            progress.TeamId = result.Competitor.Code;
                        }

                        if (progress.Result == null)
                        {
                            progress.Result = new BaseResult();
                        }

                        if (progress.Result.Rank == null)
                        {
                            progress.Result.Rank = new BaseRank();
                        }

                        progress.Result.Rank.Rank = result.Rank;

                        // A non-numeric SortOrder leaves RankOrder and Order unchanged; "3" sets
                        // both to 3.
                        if (int.TryParse(result.SortOrder, out var sortOrder))
                        {
                            progress.Result.Rank.RankOrder = sortOrder;
                            progress.Result.Order = sortOrder;
                        }

                        progress.Type = BaseCurrentTypeKind.CURRENT;

                        // The type becomes NEXT only when an extended info of type DISPLAY and
                        // code NEXT carries this competitor's code as its value; otherwise it
                        // stays CURRENT.
                        var extensionInfo = root.Competition.ExtendedInfos?.ExtendedInfo.FirstOrDefault(r => r.Type == "DISPLAY" && r.Code == "NEXT" && r.Value == result.Competitor.Code);
                        if (extensionInfo != null)
                        {
                            progress.Type = BaseCurrentTypeKind.NEXT;
                        }

                        // A missing RankEqual gives null, Y gives true and any other value gives
                        // false.
                        progress.Result.Rank.IsEqual = result.RankEqual != null ? result.RankEqual == RankEqualType.Y : (bool?) null;
                        progress.Result.Result = result.Result;
                        progress.Result.Difference = result.Diff;
                        progress.Result.IRM = result.IRM;
                        progress.Result.WLT = result.WLT;
                        progress.Result.Penalty = result.Pty;
                        progress.Result.Value = result.PhotoFinish?.ToString();
                    });
                }

                // All progressions are sent in a single update, just as on the clock path.
                UpdateOrDelete(progressMappingBuilder, documentImportResult, CrudState.Update);
            }
            


            // When there is no clock but periods exist, neither branch runs and the result is
            // returned without any update.
            return documentImportResult;
        }
    }
}
