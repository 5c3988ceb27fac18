/*
 * Turns the text lines of a letter-prefixed Expert protocol into calls on the judges and technical
 * panel services. MessageFromExpert first publishes the raw line as a received log entry. It then
 * switches on the first character and hands the rest to a parser. Each parser matches its text
 * with a regular expression, builds a request and sends it through a service that a factory
 * creates and disposes for that one call. Segment and skater selections, received as events, are
 * kept in fields and stamped on every log entry. Text a parser cannot match is logged as a warning
 * and is not sent.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.ExpertLegacy.Interfaces;
using Prism.Events;
using ServiceContracts;
using ServiceContracts.Cutter;
using ServiceContracts.Judges;
using ServiceContracts.Publisher.LiveScores;
using ServiceContracts.TechnicalPanel;

namespace MelbeVex.ExpertLegacy
{
    /// <summary>
    /// The constructor subscribes to three aggregator events, so the instance starts tracking the
    /// segment and skater as soon as it is built.
    /// </summary>
    public class ExpertInput : IExpertInput
    {
        /// <summary>
        /// Assigned from outside, not by the constructor; every warning path and CutterMessage use
        /// it, so it must be set before the first message arrives.
        /// </summary>
        public ILoggingWrapper LoggingWrapper { get; set; }
        /// <summary>
        /// Read only by ElementMessage, which takes its time code from it.
        /// </summary>
        public IClockManager ClockManager { get; set; }
        private readonly IEventAggregator _eventAggregator;

        private readonly IJudgesInputFactory _judgesInput;

        private readonly ITechnicalPanelInputFactory _technicalPanelInput;

        /// <summary>
        /// Holds 0 until a SelectSkaterEvent arrives, and ExpertMessageSerializer drops log entries
        /// whose skater id is 0.
        /// </summary>
        private int _currentSkaterId;
        /// <summary>
        /// Null until a SelectSegmentEvent arrives, and ExpertMessageSerializer drops log entries
        /// whose segment is null.
        /// </summary>
        private Segment? _selectedSegment;

        public ExpertInput(ITechnicalPanelInputFactory technicalPanelInput, IJudgesInputFactory judgesInput,
            IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _technicalPanelInput = technicalPanelInput;
            _judgesInput = judgesInput;
            // These handlers only store or log values, so events may arrive in any order relative
            // to Expert messages.
            _eventAggregator.GetEvent<SelectSegmentEvent>().Subscribe(OnSegmentChanged);
            _eventAggregator.GetEvent<SelectSkaterEvent>().Subscribe(OnSkaterChanged);
            _eventAggregator.GetEvent<ExpertLogEvent>().Subscribe(OnExpertLogEvent);
        }

        private void ComponentMessage(string message)
        {
            // The text is a two-digit judge, a two-digit component and an optional score. For
            // example "01037.25" gives judge 1, component index 2 and score "7.25", while "0103"
            // leaves the score unset.
            var result = new Regex("^(\\d{2})(\\d{2})(\\d*\\.?\\d*)$").Match(message.TrimEnd());
            if (result.Success)
            {
                var componentRequest = new ComponentRequest
                    { JudgeIndex = GetJudgesIndex(result), ComponentIndex = int.Parse(result.Groups[2].Value) - 1 };
                string str = result.Groups[3].Value;
                if (!string.IsNullOrEmpty(str))
                {
                    // The score is passed on as the matched text, not as a number.
                    componentRequest.Score = str;
                }

                SendJudgesInput(judgesInput => judgesInput.Component(componentRequest));
            }
            else
            {
                // Puts the stripped dispatch letter back so the warning shows the message as it
                // was received.
                LogWarn("M" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void Confirmation(string substring)
        {
            // A payload starting with "20" goes to the technical panel, so "201" confirms the
            // panel. Anything else is read as a judge confirmation, so "051" is judge 5.
            if (substring.StartsWith("20"))
            {
                TechnicalPanelConfirmation(substring);
            }
            else
            {
                JudgesConfirmation(substring);
            }
        }

        private void CutterElementRecording(string message)
        {
            // The text is a two-digit element number, then a start time and a stop time, each as
            // minutes, seconds and hundredths. For example "0301:23.4501:30.10" gives element
            // index 2, a start of 1:23.450 and a stop of 1:30.100.
            var result =
                new Regex("^(\\d{2})(\\d{2}):(\\d{2}).(\\d{2})(\\d{2}):(\\d{2}).(\\d{2})$").Match(message);
            if (result.Success)
            {
                var str = result.Groups[2].Value;
                // Padding the two hundredths digits to three turns them into milliseconds: "45"
                // becomes 450 ms.
                var start = new TimeSpan(0, 0, int.Parse(str), int.Parse(result.Groups[3].Value),
                    int.Parse(result.Groups[4].Value.PadRight(3, '0')));
                str = result.Groups[5].Value;
                var stop = new TimeSpan(0, 0, int.Parse(str), int.Parse(result.Groups[6].Value),
                    int.Parse(result.Groups[7].Value.PadRight(3, '0')));
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.ElementRecording(
                    new ElementRecordingRequest
                    {
                        Index = int.Parse(result.Groups[1].Value) - 1,
                        Start = start,
                        Stop = stop
                    }));
                // The "XT" prefix restores both letters stripped on the way in, so the echo
                // matches the received line.
                EchoToExpert("XT" + message);
            }
            else
            {
                LogWarn(message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void CutterMessage(string message)
        {
            // Every cutter message is logged before its subcommand is checked, including those
            // that are only echoed.
            LoggingWrapper.Info("Message from Cutter X" + message);
            if (message.StartsWith("D"))
            {
                CutterStartRecording(message.Substring(1));
            }
            else if (message.StartsWith("T"))
            {
                CutterElementRecording(message.Substring(1));
            }
            else
            {
                // Subcommands other than D and T are not processed and are echoed back unchanged.
                EchoToExpert("X" + message);
            }
        }

        private void CutterStartRecording(string message)
        {
            // The pattern only checks the shape of the timestamp. TryParseExact must also succeed,
            // so a well-formed line with an impossible date is logged as a warning.
            var result = new Regex("^\\d{4}-\\d{2}-\\d{2}T\\d{2}:\\d{2}:\\d{2}Z$").Match(message);
            if (result.Success && DateTime.TryParseExact(result.Groups[0].Value, "yyyy-MM-ddTHH:mm:ssZ",
                    CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var startRecording))
            {
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.StartRecording(
                    new StartRecordingRequest
                    {
                        StartRecording = startRecording
                    }));
                EchoToExpert("XD" + message);
            }
            else
            {
                LogWarn(message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void DeductionMessage(string message)
        {
            // The letters J, E and F are checked first. Any other payload, such as a plain numeric
            // one, falls through to the referee and specialist deduction.
            if (message.StartsWith("J"))
            {
                JudgesDeductionMessage(message.Substring(1));
                return;
            }

            if (message.StartsWith("E"))
            {
                LoggingWrapper.Warn("Element deduction not implemented");
                return;
            }

            if (message.StartsWith("F"))
            {
                FallInDeductionMessage(message.Substring(1));
                return;
            }

            RefereeAndSpecialistDeductionMessage(message);
        }

        private void EchoToExpert(string message)
        {
            // Only publishes the text; sending it back to the Expert side is left to whoever
            // subscribes to ExpertEchoEvent.
            _eventAggregator.GetEvent<ExpertEchoEvent>().Publish(message);
        }

        private void ElementInfoMessage(string message)
        {
            // The text is a two-digit element number followed by free text, which may be empty.
            // For example "04abc" gives index 3 and info "abc".
            var result = new Regex("^(\\d{2})(.*)$").Match(message);
            if (result.Success)
            {
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.ElementInfo(
                    new ElementInfoRequest
                    {
                        Info = result.Groups[2].Value,
                        Index = int.Parse(result.Groups[1].Value) - 1
                    }));
            }
            else
            {
                LogWarn("I" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void ElementMessage(string message)
        {
            var result = new Regex("^(\\d{2})(.*)$").Match(message);
            if (result.Success)
            {
                // The running duration is read once the message is matched, so the time code marks
                // when the message was handled.
                var runningTime = ClockManager.GetCurrentRunningDuration();
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.Element(
                    new ElementRequest
                    {
                        ElementName = result.Groups[2].Value,
                        Index = int.Parse(result.Groups[1].Value) - 1,
                        TimeCode = runningTime
                    }));
            }
            else
            {
                LogWarn("E" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void ElementTimeCode(string message)
        {
            // The text is a two-digit element number, one minute digit, a separator and seconds.
            // For example "031.25" gives index 2 and a time code of 1 minute 25 seconds.
            var result = new Regex("^(\\d{2})(\\d{1}).(\\d*)$").Match(message);
            if (result.Success)
            {
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.ElementTimeCode(
                    new ElementTimeCodeRequest
                    {
                        TimeCode = new TimeSpan(0, int.Parse(result.Groups[2].Value),
                            int.Parse(result.Groups[3].Value)),
                        Index = int.Parse(result.Groups[1].Value) - 1
                    }));
            }
            else
            {
                LogWarn("e" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void FallInDeductionMessage(string message)
        {
            int fallIn;
            // Only the single digit after the optional minus becomes FallIn, so the sign and any
            // fraction are dropped. For example "05-1" gives element index 4 and FallIn 1.
            var result = new Regex("^(\\d{2})-?(\\d?)(\\.\\d*)?$").Match(message);
            if (result.Success)
            {
                fallIn = int.Parse(result.Groups[2].Value, CultureInfo.InvariantCulture);
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.ElementFallIn(new ElementFallInRequest
                {
                    FallIn = fallIn,
                    Index = int.Parse(result.Groups[1].Value) - 1
                }));
            }
            else
            {
                LogWarn("KF" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        /// <summary>
        /// Reads group 1 as the judge number and keeps it as it is, except that 13 maps to 0. So
        /// "01" gives index 1 and "13" gives index 0.
        /// </summary>
        private static int GetJudgesIndex(Match result)
        {
            var judgesIndex = int.Parse(result.Groups[1].Value);
            if (judgesIndex == 13)
            {
                judgesIndex = 0;
            }

            return judgesIndex;
        }

        private void GoeMessage(string message)
        {
            // The text is a two-digit judge, a two-digit element, an optional "+" or space, then a
            // signed single digit. For example "0204+3" gives judge 2, element index 3 and GOE
            // "3", while "0204-2" gives "-2".
            var result = new Regex("^(\\d{2})(\\d{2})[\\+ ]?(-?\\d) *$").Match(message);
            if (result.Success)
            {
                SendJudgesInput(judgesInput => judgesInput.GoeJudgement(new GoeJudgementRequest
                {
                    ElementIndex = int.Parse(result.Groups[2].Value) - 1,
                    JudgeIndex = GetJudgesIndex(result),
                    GradeOfExecution = result.Groups[3].Value
                }));

                EchoToExpert("G" + message);
            }
            else
            {
                LogWarn("G" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void Help(string message)
        {
            // The text is a two-digit judge and then 0 or 1. For example "071" sets RequiresHelp
            // for judge 7, and "070" leaves RequiresHelp at its default.
            var result = new Regex("^(\\d{2})([01])$").Match(message);
            if (result.Success)
            {
                var helpRequest = new HelpRequest
                {
                    JudgeIndex = GetJudgesIndex(result)
                };
                if (result.Groups[2].Value == "1")
                {
                    helpRequest.RequiresHelp = true;
                }

                SendJudgesInput(judgesInput => judgesInput.Help(helpRequest));
                EchoToExpert("L" + message);
            }
            else
            {
                LogWarn("L" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void JudgesConfirmation(string message)
        {
            // Uses the same judge-then-flag form as Help: "051" confirms judge 5 and "050" sends
            // Confirmed false.
            var result = new Regex("^(\\d{2})([01])$").Match(message);
            if (result.Success)
            {
                SendJudgesInput(judgesInput => judgesInput.Confirm(new ServiceContracts.Judges.ConfirmationRequest
                {
                    JudgeIndex = GetJudgesIndex(result),
                    Confirmed = result.Groups[2].Value == "1"
                }));
                EchoToExpert("F" + message);
            }
            else
            {
                LogWarn("F" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void JudgesDeductionMessage(string message)
        {
            decimal amount;
            // The deduction number is passed as it is, not shifted to zero-based like element
            // numbers. The amount is built from the digit and the fraction only, so the minus sign
            // has no effect. For example "0102-1.5" gives judge 1, deduction 2 and value 1.5.
            var result = new Regex("^(\\d{2})(\\d{2})-?(\\d?)(\\.\\d*)?$").Match(message);
            if (result.Success)
            {
                amount = decimal.Parse(result.Groups[3].Value + result.Groups[4].Value,
                    CultureInfo.InvariantCulture);
                SendJudgesInput(judgesInput => judgesInput.Deduction(new ServiceContracts.Judges.DeductionRequest
                {
                    DeductionIndex = int.Parse(result.Groups[2].Value),
                    JudgeIndex = GetJudgesIndex(result),
                    Value = amount,
                    IsSet = amount > 0.0M
                }));
            }
            else
            {
                LogWarn("KJ" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void LogWarn(string message, string? methodName)
        {
            // Callers pass the message with its protocol prefix put back, so the warning shows the
            // full text that was received.
            LoggingWrapper.Warn("Wrong Formatted " + message + " Received: " + methodName);
        }

        public void MessageToExpert(Action<string> messageCallback)
        {
        }

        private void OnExpertLogEvent(string message)
        {
            // Mode "S" marks lines going to the Expert side, and "R" in MessageFromExpert marks
            // lines received from it.
            WriteExpertLog(message, "S");
        }

        private void OnSegmentChanged(Segment segment)
        {
            _selectedSegment = segment;
        }

        private void OnSkaterChanged(SkaterEventDto skaterEventDto)
        {
            _currentSkaterId = skaterEventDto.SkaterId;
        }

        public void MessageFromExpert(string message1)
        {
            // The line is logged before trimming, so the log keeps any leading whitespace.
            WriteExpertLog(message1, "R");
            string message = message1.TrimStart();
            // The trimmed message must contain at least one character, because Substring(0, 1)
            // throws on an empty string. The switch is case-sensitive, so "e" and "E" are
            // different commands.
            switch (message.Substring(0, 1))
            {
                case "E":
                    ElementMessage(message.Substring(1));
                    return;
                case "F":
                    Confirmation(message.Substring(1));
                    return;
                case "G":
                    GoeMessage(message.Substring(1));
                    return;
                case "I":
                    ElementInfoMessage(message.Substring(1));
                    return;
                case "K":
                    DeductionMessage(message.Substring(1));
                    return;
                case "L":
                    Help(message.Substring(1));
                    return;
                case "M":
                    ComponentMessage(message.Substring(1));
                    return;
                case "Q":
                    ResetSecondHalf(message.Substring(1));
                    return;
                case "R":
                    ReviewRequest(message.Substring(1));
                    return;
                case "S":
                case "T":
                case "U":
                case "W":
                // S, T, U and W share the default case: the message is logged as unrecognized and
                // echoed back unchanged.
                default:
                    LoggingWrapper.Warn("Received Message: {0} is not a recognized Message.", message);
                    EchoToExpert(message);
                    return;
                case "V":
                    // Anything after "V" is ignored.
                    VerifyElements();
                    return;
                case "X":
                    CutterMessage(message.Substring(1));
                    return;
                case "e":
                    ElementTimeCode(message.Substring(1));
                    return;
            }
        }

        private void RefereeAndSpecialistDeductionMessage(string message)
        {
            // The deduction number is not shifted to zero-based. The value comes from the digit
            // and the fraction with the sign dropped, so "03-0.5" gives deduction 3 with value
            // 0.5.
            var result = new Regex("^(\\d{2})-?(\\d?)(\\.\\d*)?$").Match(message);
            if (result.Success)
            {
                SendTechnicalPanelInput(
                    technicalPanelInput =>
                        technicalPanelInput.Deduction(new ServiceContracts.TechnicalPanel.DeductionRequest
                        {
                            DeductionIndex = int.Parse(result.Groups[1].Value),
                            Value = decimal.Parse(result.Groups[2].Value + result.Groups[3].Value,
                                CultureInfo.InvariantCulture)
                        },
                    true));
            }
            else
            {
                LogWarn("K" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void ResetSecondHalf(string message)
        {
            // The text must be exactly two digits. IsSet is always false, so "Q" can only clear
            // the second-half mark: "Q07" clears it for element index 6.
            var result = new Regex("^(\\d{2})$").Match(message);
            if (result.Success)
            {
                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.SetSecondHalf(
                    new SetSecondHalfRequest
                    {
                        Index = int.Parse(result.Groups[1].Value) - 1,
                        IsSet = false
                    }));
            }
            else
            {
                LogWarn("Q" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void ReviewRequest(string message)
        {
            // The text is a two-digit element and a status digit: 1 means Requested, 2 UnderReview
            // and 0 Finished. For example "042" marks element index 3 as under review.
            var result = new Regex("^(\\d{2})([012])$").Match(message);
            if (result.Success)
            {
                var reviewRequest = new ReviewRequest
                    { ElementIndex = int.Parse(result.Groups[1].Value) - 1 };
                switch (result.Groups[2].Value)
                {
                    case "1":
                        reviewRequest.ReviewStatus = ReviewStatus.Requested;
                        break;
                    case "2":
                        reviewRequest.ReviewStatus = ReviewStatus.UnderReview;
                        break;
                    case "0":
                        reviewRequest.ReviewStatus = ReviewStatus.Finished;
                        break;
                    default:
                        reviewRequest.ReviewStatus = ReviewStatus.None;
                        break;
                }

                SendTechnicalPanelInput(technicalPanelInput => technicalPanelInput.Review(reviewRequest));
                EchoToExpert("R" + message);
            }
            else
            {
                LogWarn("R" + message, System.Reflection.MethodBase.GetCurrentMethod()?.Name);
            }
        }

        private void SendJudgesInput(Action<IJudgesInput> inputAction)
        {
            // A new service is created for each message, and the factory that created it also
            // disposes it.
            var service = _judgesInput.Create();
            inputAction(service);
            _judgesInput.Dispose(service);
        }

        private void SendTechnicalPanelInput(Action<ITechnicalPanelInput> inputAction)
        {
            var service = _technicalPanelInput.Create();
            inputAction(service);
            _technicalPanelInput.Dispose(service);
        }

        private void TechnicalPanelConfirmation(string message)
        {
            SendTechnicalPanelInput(input =>
                input.Confirm(new ServiceContracts.TechnicalPanel.ConfirmationRequest { Confirmed = message.EndsWith("1") }));
            EchoToExpert("F" + message);
        }

        private void VerifyElements()
        {
            // The request carries no data; the "V" command alone triggers save and verify.
            SendTechnicalPanelInput(input => input.SaveAndVerify(new ScoringDoneRequest()));
        }

        private void WriteExpertLog(string message, string mode)
        {
            // Tags the entry with the segment and skater known at this moment and the local time;
            // ExpertMessageSerializer writes these entries to disk.
            _eventAggregator.GetEvent<MessageReceivedEvent>().Publish(new MessageInfoDto
            {
                Segment = _selectedSegment,
                SkaterId = _currentSkaterId,
                Message = message,
                Mode = mode,
                TimeStamp = DateTime.Now
            });
        }
    }
}
