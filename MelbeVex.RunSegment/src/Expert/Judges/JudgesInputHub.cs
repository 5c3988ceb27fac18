/*
 * Applies judges' scoring input (component marks, deductions, grades of execution, confirmations
 * and help requests) to the current competitor's judgement and reports each change back. Each
 * write opens its own session and transaction and gets the judgement through GetJudgement. It then
 * echoes a fixed-format message through ExpertEchoEvent, clears that judge's confirmation with
 * ResetConfirmation, and raises two ResultChanged events. The current competitor result and
 * segment are read from RunSegmentCache on every call, and no state is kept between calls.
 */
using System;
using System.Globalization;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using Microsoft.AspNetCore.SignalR;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Judges;

namespace MelbeVex.RunSegment.Expert.Judges
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class JudgesInputHub : Hub, IJudgesInput
    {
        #region constants

        /// <summary>
        /// Judge index 0 is echoed as this number instead of 0, so echo indices never read as zero.
        /// </summary>
        private const int REFEREE_INDEX = 13;

        #endregion

        #region properties

        public IEventAggregator EventAggregator { get; set; }

        public IMapper Mapper { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISessionManager SessionManager { get; set; }
        /// <summary>
        /// Shared with the state machine, so a transition to ShowScores blocks further writes that
        /// check scoring.
        /// </summary>
        private readonly ScoringLockedExtension _scoringLocked;

        #endregion

        public JudgesInputHub(ScoringLockedExtension scoringLocked) { _scoringLocked = scoringLocked; }

        #region implementation of IJudgesInput

        public Response Component(ComponentRequest request)
        {
            // AllowDecimalPoint excludes signs and exponents, so "-1" or "1e2" fail to parse,
            // leave score at 0 and fall into the <= 0 branch below.
            var scoreSet = decimal.TryParse(request.Score, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture,
                out var score);
            var expertIndex = GetExpertIndex(request.JudgeIndex);

            // score must be within [0.00 .. 10.00]
            if (score > 10 || string.IsNullOrEmpty(request.Score))
            {
                scoreSet = false;
                // Example: JudgeIndex 0, ComponentIndex 2, Score "12" gives "M1303" with no value,
                // and the stored component is then removed.
                EchoToExpert(string.Format("M{0:D2}{1:D2}", expertIndex, request.ComponentIndex + 1));
            }
            else if (score <= 0)
            {
                scoreSet = false;
                // A zero, negative or unparsable non-empty score echoes "0.00" but is not stored.
                EchoToExpert(string.Format("M{0:D2}{1:D2}0.00", expertIndex, request.ComponentIndex + 1));
            }

            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                var judgement = GetJudgement(session, request.JudgeIndex, request.CheckScoringDone);
                // Null means there is no executed program or this judge is locked; the early
                // return skips the echo, reset and publish steps, but the invalid-score echoes
                // above have already been sent.
                if (judgement == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                // The request index is cast straight to the enum without a range check.
                var component = (SkatingComponent) request.ComponentIndex;
                if (judgement.SkatingComponents.ContainsKey(component))
                {
                    // A rejected score clears an existing mark rather than keeping the old value.
                    if (!scoreSet)
                    {
                        judgement.SkatingComponents.Remove(component);
                    }
                    else
                    {
                        judgement.SkatingComponents[component] = score;
                    }
                }
                else
                {
                    if (scoreSet)
                    {
                        // we need to set a new value -> add it
                        judgement.SkatingComponents.Add(component, score);
                    }
                }

                session.SaveOrUpdate(judgement);
                transaction.Commit();
            }

            // echo the score to open the '4cc system only if we successfully stored this new value
            if (scoreSet)
            {
                // Example: JudgeIndex 0, ComponentIndex 2, score 7.25 gives "M13037.25"; the
                // invariant culture keeps the decimal point regardless of server locale.
                EchoToExpert(string.Format("M{0:D2}{1:D2}{2}", expertIndex, request.ComponentIndex + 1,
                    string.Format(CultureInfo.InvariantCulture, "{0:#0.00}", score)));
            }

            // Any successful change invalidates the judge's earlier confirmation, so the judge
            // must confirm again.
            ResetConfirmation(request.JudgeIndex);

            PublishChanges();

            return new Response();
        }

        public Response Confirm(ConfirmationRequest request)
        {
            // Only the cache is updated; confirmations are not written to the database.
            RunSegmentCache.SetConfirmation(request.JudgeIndex, request.Confirmed);

            var confirmed = request.Confirmed ? "1" : "0";
            var expertIndex = GetExpertIndex(request.JudgeIndex);
            EchoToExpert(string.Format("F{0:D2}{1}", expertIndex, confirmed));

            PublishChanges();

            return new Response();
        }

        public Response Deduction(DeductionRequest request)
        {
            // The mapped value is checked with IsDefined because a cast or map can yield an
            // undefined enum value without failing.
            var deductionType = Mapper.Map<MajorityDeductionType>(request.DeductionIndex);
            if (!Enum.IsDefined(typeof(MajorityDeductionType), deductionType))
            {
                throw new ArgumentOutOfRangeException(
                    string.Format("A deduction was given, which was not implemented. Index is {0} from Judge {1}",
                        request.DeductionIndex, request.JudgeIndex));
            }

            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                var judgement = GetJudgement(session, request.JudgeIndex, request.CheckScoringDone);
                if (judgement == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                // Set and clear are idempotent: setting an existing deduction or clearing a
                // missing one changes nothing, but the echo and reset below still run.
                if (judgement.Deductions.Contains(deductionType))
                {
                    if (!request.IsSet)
                    {
                        judgement.Deductions.Remove(deductionType);
                    }
                }
                else
                {
                    if (request.IsSet)
                    {
                        judgement.Deductions.Add(deductionType);
                    }
                }

                session.SaveOrUpdate(judgement);
                transaction.Commit();
            }

            // send the value back to the '4cc system
            var expertIndex = request.JudgeIndex == 0 ? REFEREE_INDEX : request.JudgeIndex;
            // Value is negated before sending. Example: JudgeIndex 3, DeductionIndex 2, Value 1
            // gives "KJ0302-1".
            EchoToExpert("KJ" + expertIndex.ToString("D2") + request.DeductionIndex.ToString("D2")
                         + (request.Value*-1).ToString(CultureInfo.InvariantCulture));

            ResetConfirmation(request.JudgeIndex);

            PublishChanges();

            return new Response();
        }

        public Response GoeJudgement(GoeJudgementRequest request)
        {
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                var judgement = GetJudgement(session, request.JudgeIndex, request.CheckScoringDone);
                if (judgement == null)
                {
                    transaction.Rollback();
                    return new Response();
                }

                // grab the last element into consideration
                judgement.GradeOfExecution.FillWithNullUntilIndex(request.ElementIndex);
                // An empty grade string stores null, clearing that element's grade.
                judgement.GradeOfExecution[request.ElementIndex] = GetGradeOfExecution(request.GradeOfExecution);
                session.SaveOrUpdate(judgement);
                transaction.Commit();
            }

            ResetConfirmation(request.JudgeIndex);

            PublishChanges();

            return new Response();
        }

        public Response Help(HelpRequest request)
        {
            // Only flags the cache and publishes; nothing is stored or echoed.
            RunSegmentCache.SetJudgeRequiresHelp(request.JudgeIndex);

            PublishChanges();

            return new Response();
        }

        #endregion

        #region private

        private void EchoToExpert(string message) { EventAggregator.GetEvent<ExpertEchoEvent>().Publish(message); }

        private static int GetExpertIndex(int index) { return index == 0 ? REFEREE_INDEX : index; }

        private static GradeOfExecution? GetGradeOfExecution(string requestGradeOfExecution)
        {
            // int.Parse throws on non-numeric text, and the resulting number is cast to the enum
            // without validation.
            return string.IsNullOrEmpty(requestGradeOfExecution)
                ? default(GradeOfExecution?)
                : (GradeOfExecution?) int.Parse(requestGradeOfExecution);
        }

        /// <summary>
        /// Returns null when there is no current program or the judge is locked. With
        /// checkScoringDone it throws when scoring is locked by the state machine or the program is
        /// marked ScoringDone. A missing judgement for this judge is created on the program before
        /// the lock check.
        /// </summary>
        private Judgement GetJudgement(NHibernate.ISession session, int judgeIndex, bool checkScoringDone = true)
        {
            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            var competitorResult = session.Get<CompetitorResult>(competitorResultId);
            var program = competitorResult?.ExecutedProgram;
            if (program == null)
            {
                return null;
            }

            if (checkScoringDone)
            {
                if (_scoringLocked.ScoringLocked || program.ScoringDone)
                {
                    throw new Infrastructure.Exception.CompetitorResultAlreadyLocked();
                }
            }

            // SingleOrDefault throws if two judgements share a JudgeId, so at most one per judge
            // is assumed.
            var judgementFromDb = program.Judgements.SingleOrDefault(judgement1 => judgement1.JudgeId == judgeIndex);
            if (judgementFromDb != null)
            {
                return IsOfficialLocked(judgementFromDb);
            }

            var judgement = program.AddJudgement();
            judgement.JudgeId = judgeIndex;
            return IsOfficialLocked(judgement);
        }

        /// <summary>
        /// Returns the judgement unchanged unless IsJudgeLocked is true, in which case it returns
        /// null.
        /// </summary>
        private static Judgement IsOfficialLocked(Judgement judgement) { return judgement.IsJudgeLocked() ? null : judgement; }

        private void PublishChanges()
        {
            var competitorResultId = RunSegmentCache.GetCurrentCompetitorResultId();
            var segmentId = RunSegmentCache.GetSegmentId();
            var resultInformation = new ResultInformation
            {
                Result = ResultType.JudgesInput,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId
            };
            // JudgesInput is published before CompleteScore, so listeners see the judges' input
            // change first.
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformation);

            var resultInformationNext = new ResultInformation
            {
                Result = ResultType.CompleteScore,
                CompetitorResultId = competitorResultId,
                SegmentId = segmentId,
            };
            EventAggregator.GetEvent<ResultChanged>().Publish(resultInformationNext);
        }

        private void ResetConfirmation(int judgeIndex)
        {
            // reset confirmation
            RunSegmentCache.SetConfirmation(judgeIndex, false);
            var confirmationExpertIndex = GetExpertIndex(judgeIndex);
            // Always sends the unconfirmed flag, e.g. judge 5 gives "F050".
            EchoToExpert(string.Format("F{0:D2}0", confirmationExpertIndex));
        }

        #endregion
    }
}
