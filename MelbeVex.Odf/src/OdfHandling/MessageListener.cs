/*
 * Turns application events into ODF messages. Result, segment, clock, report and connection events
 * arrive through Prism subscriptions and state-machine entry actions. Most handlers build one or
 * more messages through creators from OdfComputerFactory, send their content over the ODF TCP
 * client, and pass them to Save for storage on a background task. A timer repeats DT_CURRENT
 * between LastWarmUp and SegmentFinished or SegmentAbort for the segment held in _segmentId. That
 * shared field is also read by every creation overload that takes no segment id. Several handlers
 * build messages in parallel tasks but send them in a fixed order given by the sequence of awaits.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using Appccelerate.StateMachine;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Reports;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Segments;
using MelbeVex.Infrastructure.Workflow;
using Prism.Events;

namespace MelbeVex.Odf.OdfHandling
{
    public class MessageListener
    {
        private const int CURRENT_SEND_INTERVAL = 10000;

        private const int FEDERATION_MIN_INTERVAL = 3000;

        /// <summary>
        /// Sends DT_CURRENT periodically. Its Interval is in milliseconds, set by SetInterval from
        /// a value in seconds. SendLiveMessages starts it; ChangeLiveInterval restarts it only when
        /// it was already running.
        /// </summary>
        private readonly System.Timers.Timer _liveTimes;

        private readonly IOdfTcpClient _odfTcpClient;

        private readonly IPermissionManagement _permissionManagement;

        /// <summary>
        /// Segment used by the live timer and the overloads that take no segment id.
        /// StartListChanged, LastWarmUp, StatusChanged and SegmentAbort overwrite it.
        /// </summary>
        private int _segmentId;

        /// <summary>
        /// The BackgroundThread subscriptions can run on pool threads at the same time as each
        /// other and as the timer. Clock changes run synchronously on the publishing thread.
        /// </summary>
        public MessageListener(IEventAggregator eventAggregator, IStateMachine<States, Actions> stateMachine, IPermissionManagement permissionManagement, IOdfTcpClient odfTcpClient)
        {
            _permissionManagement = permissionManagement;
            _odfTcpClient = odfTcpClient;
            eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ReportPublish>().Subscribe(HandleReportPublished, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<SegmentInformationChanged>().Subscribe(HandleSegmentInformationChanged, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ConnectionSettingsChanged>().Subscribe(HandleConnectionSettingsChanged, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<Infrastructure.Event.Clock.ClockChanged>().Subscribe(HandleClockChanged, ThreadOption.PublisherThread);
            // Entering either on-ice state sends one DT_CURRENT for the break, independently of
            // the live timer.
            stateMachine.In(States.WarmupGroupOnIce).ExecuteOnEntry<StateMachineEventArgs>(HandleCurrentForBreaks);
            stateMachine.In(States.IceMachineOnIce).ExecuteOnEntry<StateMachineEventArgs>(HandleCurrentForBreaks);
            // Created with a 10 s interval but not started; a System.Timers.Timer stays disabled
            // until Start is called.
            this._liveTimes = new System.Timers.Timer(10000.0);
            this._liveTimes.Elapsed += HandleLiveTimerLapsed;
        }

        /// <summary>
        /// These property-injected dependencies are used without null checks, so they must be set
        /// before any subscribed event or timer tick arrives.
        /// </summary>
        public IConnectionSettingObtainer ConnectionSettingObtainer { get; set; }

        public IExportFolderNameCreator ExportFolderNameCreator { get; set; }

        public ILoggingWrapper LoggingWrapper { get; set; }

        public IOdfCache OdfCache { get; set; }

        public IOdfComputerFactory OdfComputerFactory { get; set; }

        public IRunSegmentCache RunSegmentCache { get; set; }

        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// Stores a batch of already-sent messages in one transaction on a background task; an
        /// empty list returns before any task starts. The task is not returned, so callers neither
        /// wait for it nor see its exceptions.
        /// </summary>
        public void Save(List<OdfMessageSegment> odfMessagesSegment)
        {
            if (odfMessagesSegment.Count <= 0)
                return;
            System.Threading.Tasks.Task.Factory.StartNew(delegate
            {
                using (var session = SessionManager.GetSession())
                {
                    using var transaction = session.BeginTransaction();
                    foreach (var message in odfMessagesSegment)
                        session.Save(message);

                    transaction.Commit();
                }
            });
        }

        /// <summary>
        /// Applies a changed interval only while the timer runs; a stopped timer is left untouched.
        /// A negative setting falls back to 10000, which SetInterval treats as seconds, giving
        /// 10,000,000 ms. A setting of zero makes SetInterval return false, and the timer then
        /// stays stopped.
        /// </summary>
        private void ChangeLiveInterval()
        {
            var interval = GetLiveMessageInterval();
            if (interval < 0)
                interval = 10000;
            var isActive = _liveTimes.Enabled;
            if (isActive)
                _liveTimes.Stop();
            if (isActive && SetInterval(interval))
                _liveTimes.Start();
        }

        private OdfMessageSegment CreateSegmentMessage(OdfMessageParameter odfMessageParameter, int segmentId)
        {
            // DT_CLOCK and DT_CURRENT are created on every clock change and timer tick, so they
            // are left out of the info log.
            if (odfMessageParameter.MessageType != Schema.documentTypeType.DT_CLOCK && odfMessageParameter.MessageType != Schema.documentTypeType.DT_CURRENT)
                LoggingWrapper.Info("Create ODF Message: " + odfMessageParameter.MessageType);
            OdfMessageSegment odfMessageSegment;

            // Each call gets a fresh creator. The finally block hands it back to the factory even
            // when Compute throws, and the exception still reaches the caller.
            var segmentMessageCreator = OdfComputerFactory.CreateSegmentMessageCreator(segmentId);
            try
            {
                odfMessageSegment = segmentMessageCreator.Compute(odfMessageParameter);
            }
            finally
            {
                OdfComputerFactory.Dispose(segmentMessageCreator);
            }
            return odfMessageSegment;
        }

        /// <summary>
        /// Reads _segmentId when it executes. A call queued on a task therefore uses whatever
        /// segment a later handler may have stored by then.
        /// </summary>
        private OdfMessageSegment CreateSegmentMessage(OdfMessageParameter odfMessageParameter)
        {
            return CreateSegmentMessage(odfMessageParameter, _segmentId);
        }

        /// <summary>
        /// The obtainer is shared, so SettingName is set right before each read. The value is in
        /// seconds, since SetInterval multiplies it by 1000.
        /// </summary>
        private double GetLiveMessageInterval()
        {
            ConnectionSettingObtainer.SettingName = "OdfLiveMessageInterval";
            return ConnectionSettingObtainer.GetLiveMessageInterval();
        }

        /// <summary>
        /// The clock sits in OdfCache only while DT_CLOCK is created, then it is cleared. This
        /// message goes out through SendOnlyMis and, unlike the others, is not saved.
        /// </summary>
        private void HandleClockChanged(Infrastructure.Event.Clock.ClockInformation clockInformation)
        {
            OdfCache.ClockInformation = clockInformation;
            OdfMessageParameter messageParameter = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CLOCK
            };
            var message = CreateSegmentMessage(messageParameter, RunSegmentCache.GetSegmentId());
            _odfTcpClient.SendOnlyMis(message.MessageContent);
            OdfCache.ClockInformation = null!;
        }

        /// <summary>
        /// Only ODF connection changes affect the live interval.
        /// </summary>
        private void HandleConnectionSettingsChanged(ConnectionType connectionType)
        {
            if (connectionType != ConnectionType.Odf)
                return;
            ChangeLiveInterval();
        }

        private void HandleCurrentForBreaks(StateMachineEventArgs args)
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            // Runs when the state machine enters WarmupGroupOnIce or IceMachineOnIce. The cached flag tells the
            // DT_CURRENT creator whether the break is ice resurfacing.
            OdfCache.IsIceResurfacing = args.TimeEntryType == TimeEntry.Types.IceResurfacing;
            OdfMessageParameter messageParameterCurrent = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CURRENT
            };
            // The segment comes from RunSegmentCache here, not from _segmentId.
            var message = CreateSegmentMessage(messageParameterCurrent, RunSegmentCache.GetSegmentId());
            _odfTcpClient.Send(message.MessageContent);
            odfMessagesSegment.Add(message);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Fires on a thread-pool thread every Interval ms while enabled. It sends DT_CURRENT for
        /// the segment last stored in _segmentId by a result handler.
        /// </summary>
        private void HandleLiveTimerLapsed(object? sender, ElapsedEventArgs e)
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter messageParameterCurrent = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CURRENT
            };
            var message = CreateSegmentMessage(messageParameterCurrent);
            _odfTcpClient.Send(message.MessageContent);
            odfMessagesSegment.Add(message);
            Save(odfMessagesSegment);
        }

        private void HandleReportPublished(ReportInformation reportInformation)
        {
            var odfPdfMessageCreator = OdfComputerFactory.CreatePdfMessageCreator(reportInformation);
            odfPdfMessageCreator.Compute();
            OdfComputerFactory.Dispose(odfPdfMessageCreator);
        }

        /// <summary>
        /// Maps result events to the live-message lifecycle. StartListChanged sends result and
        /// current once, and LastWarmUp starts the timer. SegmentFinished only stops the timer,
        /// while SegmentAbort stops it and sends final messages. StatusChanged and Official resend
        /// results, Finalized sends one last DT_CURRENT, and other result types are ignored.
        /// </summary>
        private void HandleResultChanged(ResultInformation resultInformation)
        {
            switch (resultInformation.Result)
            {
                case ResultType.StartListChanged:
                    StartLiveMessage(resultInformation.SegmentId);
                    break;

                case ResultType.LastWarmUp:
                    SendLiveMessages(resultInformation.SegmentId);
                    break;

                case ResultType.SegmentFinished:
                    StopLive();
                    break;

                case ResultType.SegmentAbort:
                    StopLiveMessage(resultInformation.SegmentId);
                    break;

                case ResultType.StatusChanged:
                    StatusChanged(resultInformation.SegmentId);
                    break;

                    case ResultType.Official:
                        SendOfficialMessage(resultInformation);
                        break;

                case ResultType.Finalized:
                    SendLastCurrentMessage(resultInformation.SegmentId);
                    break;
            }
        }

        /// <summary>
        /// Processing sends nothing and leaves the list empty, so the final Save returns without
        /// starting a task.
        /// </summary>
        private void HandleSegmentInformationChanged(SegmentInformation segmentInformation)
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter odfMessageParameter = new OdfMessageParameter();
            switch (segmentInformation.SegmentChange)
            {
                case SegmentChangeType.Generate:
                    odfMessageParameter.MessageType = Schema.documentTypeType.DT_CURRENT;
                    var messageCurrent = CreateSegmentMessage(odfMessageParameter, segmentInformation.SegmentId);
                    _odfTcpClient.Send(messageCurrent.MessageContent);
                    odfMessagesSegment.Add(messageCurrent);
                    break;
                    case SegmentChangeType.Processing:
                        break;
                    case SegmentChangeType.ScheduleStatusChanged:
                    {
                        odfMessageParameter.MessageType = Schema.documentTypeType.DT_SCHEDULE_UPDATE;
                        var messageList = CreateSegmentMessage(odfMessageParameter, segmentInformation.SegmentId);
                        _odfTcpClient.Send(messageList.MessageContent);
                        odfMessagesSegment.Add(messageList);

                        // Not awaited: it does its own segment lookup and its own Save. Its
                        // DT_CUMULATIVE_RESULT is therefore stored apart from the
                        // DT_SCHEDULE_UPDATE batch, and only when its segment check passes.
                        SendCumulativeResult(segmentInformation);
                    }
                        break;
            }

            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Builds DT_RESULT and DT_CURRENT concurrently but awaits them in order, so the result is
        /// sent before the current message whichever finishes first. If the result creation throws,
        /// nothing is sent. If only the current creation throws, the result is already sent but
        /// nothing is saved.
        /// </summary>
        private async void LiveMessageStartSending()
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter messageParameterResult = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_RESULT,
            };
            var dtResult = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterResult));
            OdfMessageParameter messageParameterCurrent = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CURRENT
            };
            var dtCurrent = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterCurrent));
            var resultMessage = await dtResult;
            _odfTcpClient.Send(resultMessage.MessageContent);
            odfMessagesSegment.Add(resultMessage);
            var currentMessage = await dtCurrent;
            _odfTcpClient.Send(currentMessage.MessageContent);
            odfMessagesSegment.Add(currentMessage);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// All three creators run concurrently. They are sent in the await order: current, result,
        /// cumulative.
        /// </summary>
        private async void LiveMessageStopSending()
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter messageParameterCurrent = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CURRENT
            };
            var dtCurrent = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterCurrent));
            OdfMessageParameter messageParameterResult = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_RESULT
            };
            var dtResult = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterResult));
            OdfMessageParameter messageParameterCumulativeResult = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CUMULATIVE_RESULT
            };
            var dtCumulative = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterCumulativeResult));
            var currentMessage = await dtCurrent;
            _odfTcpClient.Send(currentMessage.MessageContent);
            odfMessagesSegment.Add(currentMessage);
            var resultMessage = await dtResult;
            _odfTcpClient.Send(resultMessage.MessageContent);
            odfMessagesSegment.Add(resultMessage);
            var cumulativeMessage = await dtCumulative;
            _odfTcpClient.Send(cumulativeMessage.MessageContent);
            odfMessagesSegment.Add(cumulativeMessage);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Sends the cumulative result only for a free segment with status GettingReady that is not
        /// part of a team competition. The session only reads, so the transaction is rolled back.
        /// </summary>
        private async void SendCumulativeResult(SegmentInformation segmentInformation)
        {
            bool isFreeSegmentAndGettingReady;
            Infrastructure.DomainModel.Competition.Segment segment;
            using (var session = SessionManager.GetSession())
            {
                using var tx = session.BeginTransaction();
                segment = session.Get<Infrastructure.DomainModel.Competition.Segment>(segmentInformation.SegmentId);
                isFreeSegmentAndGettingReady = segment.IsFreeSegment() && segment.SegmentStatus == Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.GettingReady && !segment.ParentCategory.ParentEvent.IsTeamCompetition;
                await tx.RollbackAsync();
            }

            if (!isFreeSegmentAndGettingReady)
                return;

            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter dtCumulativeParameter = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CUMULATIVE_RESULT
            };
            // The segment id comes from the argument, so _segmentId is not involved.
            var dtCumulative = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(dtCumulativeParameter, segmentInformation.SegmentId));
            var message = await dtCumulative;
            _odfTcpClient.Send(message.MessageContent);
            odfMessagesSegment.Add(dtCumulative.Result);
            Save(odfMessagesSegment);
        }

        private void SendLastCurrentMessage(int segmentId)
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter dtCurrentParameter = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CURRENT
            };
            var dtCurrent = CreateSegmentMessage(dtCurrentParameter, segmentId);
            _odfTcpClient.Send(dtCurrent.MessageContent);
            odfMessagesSegment.Add(dtCurrent);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Stores the segment for timer ticks and starts the timer only when the configured
        /// interval is positive. The first tick comes after one full interval, not immediately.
        /// </summary>
        private void SendLiveMessages(int segmentId)
        {
            _segmentId = segmentId;
            double intervalSeconds = GetLiveMessageInterval();
            if (SetInterval(intervalSeconds))
                _liveTimes.Start();
        }

        /// <summary>
        /// DT_RESULT and DT_CUMULATIVE_RESULT are built concurrently for the event's segment; the
        /// result is sent and kept first.
        /// </summary>
        private async void SendOfficialMessage(ResultInformation resultInformation)
        {
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter dtResultParameter = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_RESULT,
            };
            var segmentId = resultInformation.SegmentId;
            var resultMessage = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(dtResultParameter, segmentId));
            OdfMessageParameter dtCumulativeParameter = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CUMULATIVE_RESULT,
            };
            var dtCumulative = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(dtCumulativeParameter, resultInformation.SegmentId));
            var dtResult = await resultMessage;
            _odfTcpClient.Send(dtResult.MessageContent);

            odfMessagesSegment.Add(dtResult);

            var segment = dtResult.Segment;
            // Without a segment on the result message, only DT_RESULT is saved. The cumulative
            // task still runs, but its message is neither sent nor written.
            if (segment == null)
            {
                Save(odfMessagesSegment);
                return;
            }
            // Both messages are written into the segment's ODF export folder, in files named after
            // their OdfMessageType with an .xml extension.
            var directory = ExportFolderNameCreator.GetExportFolderDirectoryWithRoot(segment, ExportType.ODF);
            ExportFolderNameCreator.WriteFile(directory,
                resultMessage.Result.OdfMessageType + ".xml", resultMessage.Result.MessageContent);
            var cumulativeMessage = await dtCumulative;
            _odfTcpClient.Send(cumulativeMessage.MessageContent);
            odfMessagesSegment.Add(cumulativeMessage);
            ExportFolderNameCreator.WriteFile(directory,
                dtCumulative.Result.OdfMessageType + ".xml", dtCumulative.Result.MessageContent);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Converts seconds to milliseconds and rejects zero, negative and NaN values, since !(x
        /// &gt; 0) is true for NaN. Outside Doc mode the interval is at least 3000 ms: 2 s gives
        /// 2000 ms, raised to 3000, and 5 s gives 5000 ms unchanged. In Doc mode 0.5 s stays 500
        /// ms.
        /// </summary>
        private bool SetInterval(double interval)
        {
            if (!(interval > 0.0))
                return false;
            double num = interval * 1000.0;
            if (_permissionManagement.GetUserMode() != UserMode.Doc)
            {
                num = num <= 3000.0 ? 3000.0 : num;
            }

            _liveTimes.Interval = num;
            return true;
        }

        /// <summary>
        /// Stores the segment, then starts the one-off sends; the timer itself starts only on
        /// LastWarmUp.
        /// </summary>
        private void StartLiveMessage(int segmentId)
        {
            _segmentId = segmentId;
            LiveMessageStartSending();
        }

        /// <summary>
        /// Same parallel build as the start sequence, but with DT_RESULT followed by
        /// DT_CUMULATIVE_RESULT and no DT_CURRENT.
        /// </summary>
        private async void StatusChanged(int segmentId)
        {
            _segmentId = segmentId;
            List<OdfMessageSegment> odfMessagesSegment = new List<OdfMessageSegment>();
            OdfMessageParameter messageParameterResult = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_RESULT,
            };
            var dtResult = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterResult));
            OdfMessageParameter messageParameterCumulativeResult = new OdfMessageParameter
            {
                MessageType = Schema.documentTypeType.DT_CUMULATIVE_RESULT
            };
            var dtCumulative = System.Threading.Tasks.Task.Factory.StartNew(() => CreateSegmentMessage(messageParameterCumulativeResult));
            var resultMessage = await dtResult;
            _odfTcpClient.Send(resultMessage.MessageContent);
            odfMessagesSegment.Add(resultMessage);
            var cumulativeMessage = await dtCumulative;
            _odfTcpClient.Send(cumulativeMessage.MessageContent);
            odfMessagesSegment.Add(cumulativeMessage);
            Save(odfMessagesSegment);
        }

        /// <summary>
        /// Calling this on a stopped timer does nothing.
        /// </summary>
        private void StopLive()
        {
            if (_liveTimes.Enabled)
                _liveTimes.Stop();
        }

        /// <summary>
        /// The timer is stopped before the final sends, so no further periodic DT_CURRENT ticks are
        /// scheduled after the abort.
        /// </summary>
        private void StopLiveMessage(int segmentId)
        {
            _segmentId = segmentId;
            StopLive();
            LiveMessageStopSending();
        }
    }
}
