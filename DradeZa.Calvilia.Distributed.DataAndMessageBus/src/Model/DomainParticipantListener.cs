/*
 * Turns DDS status callbacks from a domain participant into log entries and
 * BusNetworkErrorDetected notifications. Each public On… method matches one flag of the status
 * mask. It checks its arguments, resolves a topic name and builds a message from the status
 * counts. Inconsistent-topic and incompatible-QoS statuses are logged at once. Deadline, sample,
 * liveliness and reader-activity counts are instead summed per topic into concurrent dictionaries,
 * and the callback enables a timer. When the timer fires, it writes one summary per non-empty
 * dictionary, empties them and stops until the next counted error.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Timers;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Base.Logging.Interface;


namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    /// <summary>
	/// This class is used to listen to the incompatibilities found on a DomainParticipant.
	/// </summary>
	internal sealed class DomainParticipantListener : IDisposable
	{
        /// <summary>
        /// Built once per type as the namespace and class name joined by a colon. It starts every
        /// log entry this class writes, including each timer summary.
        /// </summary>
        private static readonly string _logMessagePrefix = string.Format(
                                                                  CultureInfo.InvariantCulture
                                                                , "{0}: {1}"
                                                                , typeof(DomainParticipantListener).Namespace
                                                                , nameof(DomainParticipantListener));

        /// <summary>
        /// Every StatusMask related to errors.
        /// </summary>
        private const StatusMask STATUS_MASK =
            StatusMask.InconsistentTopic |
            StatusMask.LivelinessChanged |
            StatusMask.LivelinessLost |
            StatusMask.OfferedDeadlineMissed |
            StatusMask.ReliableReaderActivityChanged |
            StatusMask.OfferedIncompatibleQos |
            StatusMask.RequestedDeadlineMissed |
            StatusMask.RequestedIncompatibleQos |
            StatusMask.SampleLost |
            StatusMask.SampleRejected;

        /// <summary>
        /// Filled in by GetErrorMessage with the name of the callback whose argument was null. This
        /// is the text subscribers receive in that case; the log gets a more specific fixed text.
        /// </summary>
        private const string ERROR_MESSAGE_FORMAT = "An error occurred on the Bus Network Manager while receiving error notifications ({0}). If this reoccurs often, contact administrator.";

        /// <summary>
        /// May be null. The immediate log calls and the summary in LogErrorDictionary are then
        /// skipped, but events are still raised and counts are still collected.
        /// </summary>
        private readonly ILoggingManager _loggingManager;

        /// <summary>
        /// Batches counted errors. It stays disabled until a callback records a count, fires once
        /// after its interval, and TimerAction then switches it off again.
        /// </summary>
        private readonly Timer _errorsTimer;

        /// <summary>
        /// Each of these seven maps a topic name to the sum of the status Change values reported
        /// since the last flush; for example, Change 2 then Change 3 on topic A stores A: 5.
        /// Concurrent dictionaries let callbacks add entries while TimerAction, which runs on a
        /// thread-pool thread, removes them.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _sampleLostErrors;
        private readonly ConcurrentDictionary<string, int> _sampleRejectedErrors;
        private readonly ConcurrentDictionary<string, int> _requestedDeadlineErrors;
        private readonly ConcurrentDictionary<string, int> _offeredDeadlineErrors;
        /// <summary>
        /// Fed by OnReliableReaderActivityChanged; the next field is fed by OnLivelinessChanged.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _subscriberCommunicationErrors;
        private readonly ConcurrentDictionary<string, int> _publisherCommunicationErrors;
        private readonly ConcurrentDictionary<string, int> _livelinessLostErrors;
        
        /// <summary>
        /// Set by Dispose so that the timer is disposed only on the first call.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// Invoked on a thread-pool task by OnBusNetworkErrorDetected, so handlers may run on any
        /// thread, and several may run at the same time.
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;

        /// <summary>
        /// The constructor.
        /// </summary>
        public DomainParticipantListener(ILoggingManager loggingManager, DomainParticipant domainParticipant)
        {
            // Stored without a null check; a null manager is accepted and turns off logging.
            _loggingManager = loggingManager;

            // Passes the participant the combined mask of all ten statuses this class has a
            // callback for, before any listener state is created.
            domainParticipant.ResetEvents(STATUS_MASK);

            // The interval is 5000 ms, which the summaries report as 5 seconds (5000 / 1000).
            _errorsTimer = new Timer() { Interval = 5000 };
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so TimerAction can run
            // at the same time as the DDS callbacks.
            _errorsTimer.Elapsed += this.TimerAction;
            // Starts stopped; the first counted error enables it, so no summary runs while nothing
            // has been recorded.
            _errorsTimer.Enabled = false;

            _sampleLostErrors = new ConcurrentDictionary<string, int>();
            _sampleRejectedErrors = new ConcurrentDictionary<string, int>();
            _requestedDeadlineErrors = new ConcurrentDictionary<string, int>();
            _offeredDeadlineErrors = new ConcurrentDictionary<string, int>();
            _subscriberCommunicationErrors = new ConcurrentDictionary<string, int>();
            _publisherCommunicationErrors = new ConcurrentDictionary<string, int>();
            _livelinessLostErrors = new ConcurrentDictionary<string, int>();
        }

        #region EVENT HANDLERS

        /// <summary>
        /// This event is called when inconsistent links between Publishers and Subscribers are found for a Topic.
        /// </summary>
        public void OnInconsistentTopic(IAnyTopic topic, ref InconsistentTopicStatus status)
        {
            // A null topic is logged with a fixed text, subscribers get the generic message naming
            // this method, and the status is not read.
            if (topic == null)
            {
                string msg = " - DDS communication message: Inconsistent Topic - topic parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Change is the increase since the previous callback; a change of zero or less
            // produces no log entry and no event.
            if (status.TotalCount.Change > 0)
            {
                string topicName = topic.Name;

                // When Change equals Value, every occurrence so far is new, as on a first report,
                // so the shorter wording is used. For example, Value 5 with Change 2 takes the
                // second format, which appends '(2 since last poll)'.
                string msg = status.TotalCount.Change == status.TotalCount.Value
                                 ? string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} inconsistent link(s) between Publishers and Subscribers. This may be the sign that different applications use incompatible data transport types variants for the same Topic.", topicName, status.TotalCount)
                                 : string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} inconsistent link(s) between Publishers and Subscribers ({2} since last poll). This may be the sign that different applications use incompatible data transport types variants for the same Topic.", topicName, status.TotalCount, status.TotalCount.Change);

                // The suffix names the DDS status, so both the log text and the event text show
                // which callback produced them.
                msg += " - DDS communication message: Inconsistent Topic -";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }
                // Not counted in any dictionary, so inconsistent topics are reported only here and
                // never appear in a timer summary.
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// This event is called once a remote Publisher is connecting/disconnecting to this Subscriber's Topic
        /// </summary>
        public void OnLivelinessChanged(AnyDataReader reader, ref LivelinessChangedStatus status)
        {
            if (reader == null)
            {
                // Same null handling as the other callbacks: a fixed text goes to the log and the
                // generic text naming this method goes to subscribers.
                string msg = " - DDS communication message: Entity liveliness changed - reader parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Only an increase in NotAliveCount is reported; a change of zero or less is ignored.
            if (status.NotAliveCount.Change > 0)
            {
                string topicName = reader.TopicDescription.Name;
                string msg = status.NotAliveCount.Change == status.NotAliveCount.Value
                                 ? string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} Publisher(s) that cannot be reached. This may be the sign that the publishing application is failing.", topicName, status.NotAliveCount)
                                 : string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} Publisher(s) that cannot be reached({2} since last poll). This may be the sign that the publishing application is failing.", topicName, status.NotAliveCount, status.NotAliveCount.Change);

                // Unlike OnInconsistentTopic, this callback writes no immediate log entry; the
                // count reaches the log only through the 'Publishers communication errors'
                // summary.
                msg += " - DDS communication message: Entity liveliness  changed -";

                int count = status.NotAliveCount.Change;
                // AddOrUpdate inserts the count for a new topic or adds it to the stored sum; for
                // example, 1 and then 2 for topic A stores 3.
                _publisherCommunicationErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                // Starts the five-second window at the first counted error; while the timer is
                // already running, later errors join the same batch.
                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// Called for a local writer that lost its liveliness. It counts per topic in
        /// _livelinessLostErrors and raises the event, with no immediate log entry.
        /// </summary>
        public void OnLivelinessLost(AnyDataWriter writer, ref LivelinessLostStatus status)
        {
            if (writer == null)
            {
                string msg = " - DDS communication message: Entity liveliness lost - writer parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            if (status.TotalCount.Change > 0)
            {
                // Falls back to the literal 'unknown topic' when the writer has no topic, so all
                // such counts share one dictionary key.
                string topicName = "unknown topic";

                IAnyTopic topic = writer.TopicUntyped;
                if (topic != null)
                {
                    topicName = topic.Name;
                }

                // The same Change-versus-Value choice of wording as in the other callbacks; the
                // counts come from TotalCount.
                string msg = status.TotalCount.Change == status.TotalCount.Value
                                 ? string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} local Publisher(s) that ceased communicating. This may be the sign that this application is failing.", topicName, status.TotalCount)
                                 : string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} local Publisher(s) that ceased communicating ({2} since last poll). This may be the sign that this application is failing.", topicName, status.TotalCount, status.TotalCount.Change);

                msg += " - DDS communication message: Entity liveliness lost -";

                int count = status.TotalCount.Change;
                _livelinessLostErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// This event is called if a deadline has been missed on the local Publisher's Topic. This only works if all remote Subscribers have configured a deadline.
        /// </summary>
        public void OnOfferedDeadlineMissed(AnyDataWriter writer, ref OfferedDeadlineMissedStatus status)
        {
            string msg;
            if (writer == null)
            {
                msg = " - DDS communication message: Offered sample deadline missed - writer parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Resolved before any count check, because the message below is built and the event
            // raised for every non-null writer.
            string topicName = "unknown topic";

            IAnyTopic topic = writer.TopicUntyped;
            if (topic != null)
            {
                topicName = topic.Name;
            }

            msg = string.Format(CultureInfo.CurrentCulture, "New sample deadline offered by local Publisher for Topic {0} has been missed. This may be the sign that this application is failing.", topicName);

            msg += " - DDS communication message: Offered sample deadline missed -";

            // Only the counting and the timer depend on a positive Change; the event below is
            // raised even when Change is zero.
            if (status.TotalCount.Change > 0)
            {
                int count = status.TotalCount.Change;
                _offeredDeadlineErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;
            }
            this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
        }

        /// <summary>
        /// This event is called once a remote Subscriber is connecting/disconnecting to this Publisher's Topic .
        /// </summary>
        public void OnReliableReaderActivityChanged(AnyDataWriter writer, ref ReliableReaderActivityChangedStatus status)
        {
            // Null handling matches the other writer callbacks; the status is not inspected when
            // the writer is missing.
            if (writer == null)
            {
                string msg = " - DDS communication message: Reliable reader activity changed - writer parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Only readers becoming inactive are reported; an InactiveCount change of zero or less
            // produces nothing.
            if (status.InactiveCount.Change > 0)
            {
                string topicName = writer.TopicUntyped.Name;

                string msg = status.InactiveCount.Change == status.InactiveCount.Value
                                 ? string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} Subscriber(s) that ceased communicating. This may be the sign of a network error or that (remote) subscriber application is failing.", topicName, status.InactiveCount)
                                 : string.Format(CultureInfo.CurrentCulture, "Topic {0} has {1} Subscriber(s) that ceased communicating ({2} since last poll). This may be the sign of a network error or that (remote) subscriber application is failing.", topicName, status.InactiveCount, status.InactiveCount.Change);

                msg += " - DDS communication message: Reliable reader activity changed -";

                int count = status.InactiveCount.Change;
                // Counted under 'Subscribers communication errors' in the timer summary; like
                // OnLivelinessChanged, nothing is logged immediately.
                _subscriberCommunicationErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// This event is called if there is a quality of service incompatibility with a remote Subscriber for the local Publisher's Topic.
        /// </summary>
        public void OnOfferedIncompatibleQos(AnyDataWriter writer, OfferedIncompatibleQosStatus status)
        {
            // The status here is passed without ref and is tested for null together with the
            // writer.
            if (writer == null ||
                status == null)
            {
                string msg = " - DDS communication message: Offered Quality of Service Incompatible - writer or status parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Incompatible QoS is logged at once and never counted, so it does not appear in any
            // timer summary.
            if (status.TotalCount.Change > 0)
            {
                string topicName = writer.TopicUntyped.Name;

                string msg = status.TotalCount.Change == status.TotalCount.Value
                                                       ? string.Format(CultureInfo.CurrentCulture, "Publisher on Topic {0} has found {1} Subscriber(s) with incompatible settings. This may indicate that different applications use different settings for the same Topic.", topicName, status.TotalCount)
                                                       : string.Format(CultureInfo.CurrentCulture, "Publisher on Topic {0} has found {1} Subscriber(s) with incompatible settings ({2} since last poll). This may indicate that different applications use different settings for the same Topic.", topicName, status.TotalCount, status.TotalCount.Change);

                msg += " - DDS communication message: Offered Quality of Service Incompatible -";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// This even is called if a deadline has been missed on the local Subscriber's Topic.
        /// </summary>
        public void OnRequestedDeadlineMissed(AnyDataReader reader, ref RequestedDeadlineMissedStatus status)
        {
            string msg;
            if (reader == null)
            {
                msg = " - DDS communication message: Requested sample deadline missed - reader parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            // Stays 'unknown topic' unless the reader's description passes the Entity test below.
            string topicName = "unknown topic";

            ITopicDescription topicDescription = reader.TopicDescription;

            // The 'is Entity' test is also false for a null description, so a missing or
            // non-Entity description leaves the fallback name.
            if (topicDescription is Entity)
            {
                topicName = topicDescription.Name;
            }
                        
            msg = string.Format(CultureInfo.CurrentCulture, "New sample deadline requested by local Subscriber for Topic {0} has been missed. This may be the sign that publishing application is failing.", topicName);

            msg += " - DDS communication message: Requested sample deadline missed -";

            // Counted under 'Requested deadlines missed' only when Change is positive; the event
            // below is raised in either case.
            if (status.TotalCount.Change > 0)
            {
                int count = status.TotalCount.Change;
                _requestedDeadlineErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;
            }
            
            this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
        }

        /// <summary>
        /// This event is called if there is a quality of service incompatibility with a remote Publisher for the local Subscriber's Topic .
        /// </summary>
        public void OnRequestedIncompatibleQos(AnyDataReader reader, RequestedIncompatibleQosStatus status)
        {
            if (reader == null ||
                status == null)
            {
                string msg = " - DDS communication message: Requested Quality of Service Incompatible - reader or status parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            if (status.TotalCount.Change > 0)
            {
                // Resolved only inside the positive-Change branch, because nothing is logged or
                // raised otherwise.
                string topicName = "unknown topic";

                ITopicDescription topicDescription = reader.TopicDescription;

                if (topicDescription is Entity)
                {
                    topicName = topicDescription.Name;
                }

                // Passes TotalCount.Value rather than the whole count structure, so {1} prints the
                // plain total.
                string msg = status.TotalCount.Change == status.TotalCount.Value
                                                       ? string.Format(CultureInfo.CurrentCulture, "Subscriber on Topic {0} has found {1} Publisher(s) with incompatible settings. This may indicate that different applications use different settings for the same Topic.", topicName, status.TotalCount.Value)
                                                       : string.Format(CultureInfo.CurrentCulture, "Subscriber on Topic {0} has found {1} Publisher(s) with incompatible settings ({2} since last poll). This may indicate that different applications use different settings for the same Topic.", topicName, status.TotalCount.Value, status.TotalCount.Change);

                msg += " - DDS communication message: Requested Quality of Service Incompatible -";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                // Like OnOfferedIncompatibleQos, this callback logs and raises the event but
                // touches no dictionary.
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
            }
        }

        /// <summary>
        /// This event is called when there is a sample loss on the local Subscriber's Topic.
        /// </summary>
        public void OnSampleLost(AnyDataReader reader, ref SampleLostStatus status)
        {
            string msg;
            if (reader == null)
            {
                msg = " - DDS communication message: Sample lost - reader parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }

                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            string topicName = "unknown topic";

            ITopicDescription topicDescription = reader.TopicDescription;

            // Only null is tested here, so any non-null description supplies its name, unlike the
            // Entity test used by the other reader callbacks.
            if (topicDescription != null)
            {
                topicName = topicDescription.Name;
            }

            // Built before the Change check, so a call with Change 0 still raises the event. With
            // Value 0 and Change 0 the two are equal, so the short format is used.
            msg = status.TotalCount.Change == status.TotalCount.Value
                                                   ? string.Format(CultureInfo.CurrentCulture, "{1} data update(s) for Topic {0} have been lost. This may indicate that a message has been irrevocably lost during transfer or that communication between Publisher and local Subscriber has been interrupted for too long.", topicName, status.TotalCount.Value)
                                                   : string.Format(CultureInfo.CurrentCulture, "{1} data update(s) for Topic {0} have been lost ({2} since last poll). This may indicate that a message has been irrevocably lost during transfer or that communication between Publisher and local Subscriber has been interrupted for too long.", topicName, status.TotalCount.Value, status.TotalCount.Change);

            msg += " - DDS communication message: Sample lost -";

            if (status.TotalCount.Change > 0)
            {
                int count = status.TotalCount.Change;
                _sampleLostErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                // Enabling the timer only after a positive change keeps summaries from running for
                // calls that added nothing.
                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;
            }

            this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
        }

        /// <summary>
        /// This event is called when there is a sample rejection on the local Subscriber's Topic.
        /// </summary>
        public void OnSampleRejected(AnyDataReader reader, ref SampleRejectedStatus status)
        {
            string msg;
            if (reader == null)
            {
                msg = " - DDS communication message: Sample rejected - reader parameter is null.";

                if (_loggingManager != null)
                {
                    this.LogError(_logMessagePrefix + msg);
                }
    
                this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(GetErrorMessage()));
                return;
            }

            string topicName = "unknown topic";

            ITopicDescription topicDescription = reader.TopicDescription;

            // Uses the Entity test, like OnRequestedDeadlineMissed, so a null or non-Entity
            // description gives 'unknown topic'.
            if (topicDescription is Entity)
            {
                topicName = topicDescription.Name;
            }

            msg = status.TotalCount.Change == status.TotalCount.Value
                                                   ? string.Format(CultureInfo.CurrentCulture, "{1} data update(s) for Topic {0} have been rejected. This may indicate that a message has been received out-of-sequence or with invalid content.", topicName, status.TotalCount.Value)
                                                   : string.Format(CultureInfo.CurrentCulture, "{1} data update(s) for Topic {0} have been rejected ({2} since last poll). This may indicate that a message has been received out-of-sequence or with invalid content.", topicName, status.TotalCount.Value, status.TotalCount.Change);

            msg += " - DDS communication message: Sample rejected -";

            // Counted under 'Samples rejected' only when Change is positive; the event below is
            // raised in either case.
            if (status.TotalCount.Change > 0)
            {
                int count = status.TotalCount.Change;
                _sampleRejectedErrors.AddOrUpdate(topicName, count, (key, oldValue) => oldValue + count);

                if (!_errorsTimer.Enabled) _errorsTimer.Enabled = true;
            }

            this.OnBusNetworkErrorDetected(new BusNetworkErrorEventArgs(msg));
        }

        #endregion

        #region PRIVATE METHODS

        //--------------------------------

        private static string GetErrorMessage([CallerMemberName] string callerName = null)
        {
            // [CallerMemberName] supplies the calling method's name when the argument is omitted;
            // for example, a call from OnSampleLost inserts '(OnSampleLost)' into the message.
            return string.Format(CultureInfo.CurrentCulture, ERROR_MESSAGE_FORMAT, callerName);
        }
        
        private void OnBusNetworkErrorDetected(BusNetworkErrorEventArgs e)
        {
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the null test and the call cannot lead to a null invocation.
            var handler = this.BusNetworkErrorDetected;
            if (handler != null)
            {
                // Runs the handlers on a thread-pool task so the DDS callback returns without
                // waiting. An exception from a handler stays in that task and does not reach the
                // callback.
                System.Threading.Tasks.Task.Run(
                    () =>
                        {
                            handler(this, e);
                        });
            }   
        }


        private void TimerAction(object sender, EventArgs e)
        {
            // Summaries are written in a fixed order: lost, rejected, requested deadline,
            // subscriber, offered deadline, liveliness lost, publisher. Each non-empty dictionary
            // becomes its own log entry.
            if (_sampleLostErrors.Count > 0)
            {
                // Interval is a double, so 5000 / 1000 gives 5 and the header reads 'in the last 5
                // seconds'.
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Samples lost in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_sampleLostErrors, initMsg);
            }
            if (_sampleRejectedErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Samples rejected in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_sampleRejectedErrors, initMsg);
            }
            if (_requestedDeadlineErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Requested deadlines missed in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_requestedDeadlineErrors, initMsg);
            }
            if (_subscriberCommunicationErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Subscribers communication errors in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_subscriberCommunicationErrors, initMsg);
            }
            if (_offeredDeadlineErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Offered deadlines missed in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_offeredDeadlineErrors, initMsg);
            }
            if (_livelinessLostErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Livelinesses lost in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_livelinessLostErrors, initMsg);
            }
            if (_publisherCommunicationErrors.Count > 0)
            {
                string initMsg = string.Format(CultureInfo.InvariantCulture, "Publishers communication errors in the last {0} seconds:", _errorsTimer.Interval / 1000);
                this.LogErrorDictionary(_publisherCommunicationErrors, initMsg);
            }

            // Disabling makes each batch fire once; because the timer's AutoReset defaults to
            // true, it would otherwise keep firing every five seconds even with nothing to report.
            _errorsTimer.Enabled = false;
        }

        private void LogErrorDictionary(ConcurrentDictionary<string, int> dic, string initMsg)
        {
            if (dic.Count > 0)
            {
                // Each summary is one log entry made of the prefix, the header line, and then one
                // 'topic: count' line per entry, for example 'A: 5'.
                StringBuilder strb = new StringBuilder(_logMessagePrefix);
                strb.AppendLine(initMsg);
                // Enumerating a ConcurrentDictionary while removing from it does not throw, and
                // the enumeration may or may not see changes made during it.
                foreach (var error in dic)
                {
                    int row;
                    // TryRemove returns the value stored at the moment of removal, so increments
                    // made after the enumerator yielded the entry are still included; an entry
                    // that is already gone is skipped.
                    if (dic.TryRemove(error.Key, out row))
                    {
                        strb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}: {1}", error.Key, row));
                    }

                }

                // Entries are removed before this check, so without a logging manager the counts
                // are still discarded and the dictionaries do not grow.
                if (_loggingManager != null)
                {
                    this.LogError(strb.ToString());
                }
            }  
        }

        /// <summary>
        /// Log an error
        /// </summary>
        /// <param name="message">The error message to log.</param>
        private void LogError(string message)
        {
            // Logging runs on a thread-pool task so callers do not wait for the logger; entries
            // from separate calls may reach the log in any order.
            System.Threading.Tasks.Task.Run(
                    () =>
                        {
                            _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error(message);
                        });
        }

        //--------------------------------

        public void Dispose()
        {
            // Only the timer is released; the dictionaries and the event's subscribers are left
            // unchanged.
            if (!_disposed)
            {
                _errorsTimer?.Dispose();
            }

            // Set on every call, so later calls skip disposing the timer.
            _disposed = true;
        }

        //--------------------------------

        #endregion

    }
}
