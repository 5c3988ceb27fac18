/*
 * Removes data instances from the message bus on behalf of registered subscriber participants.
 * AddTask records a participant, a data handler and a topic selector, and Clean replays those
 * records in the order they were added. For each record, Clean builds a publisher-typed copy of
 * the participant's config and gets a CleanerPublisher for it from CleanerPublisherFactory. Then,
 * for every selected topic, it loads the topic's assembly, resolves the transport type, asks the
 * data handler for its instances and removes them through the publisher. The factory keeps every
 * publisher it hands out and disposes them when this handler is disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

using EnsureThat;

using Newtonsoft.Json;

using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    public class BusCleanerHandler: IBusCleanerHandler
    {
        /// <summary>
        /// Filled by AddTask and read by Clean in insertion order; no duplicate check is made, so a
        /// participant added twice is cleaned twice.
        /// </summary>
        private readonly IList<CleanerTask> _cleanerTasks = new List<CleanerTask> ();
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly CleanerPublisherFactory _cleanerPublisherFactory;

        /// <summary>
        /// Only the logging manager and its default handler are checked here; metricsLogger is
        /// checked by the CleanerPublisherFactory constructor.
        /// </summary>
        public BusCleanerHandler(ILoggingManager loggingManager, IMetricsLogger metricsLogger)
        {
            Ensure.That(loggingManager, nameof(loggingManager)).IsNotNull();
            Ensure.That(loggingManager.DefaultLoggingApplicationHandler, nameof(loggingManager.DefaultLoggingApplicationHandler)).IsNotNull();
            _loggingApplicationHandler = loggingManager.DefaultLoggingApplicationHandler;
            _cleanerPublisherFactory = new CleanerPublisherFactory(loggingManager, metricsLogger);
        }

        public void AddTask(IParticipant participant, IDataHandler dataHandler, Func<ITopicConfiguration, bool> topicSelector)
        {
            Ensure.That(participant, nameof(participant)).IsNotNull();
            Ensure.That(participant.ParticipantConfig, nameof(participant.ParticipantConfig)).IsNotNull();
            Ensure.That(participant.ParticipantConfig.Configuration, nameof(participant.ParticipantConfig.Configuration)).IsNotNull();
            Ensure.That(participant.ParticipantConfig.Configuration.ParticipantName, nameof(participant.ParticipantConfig.Configuration.ParticipantName)).IsNotNull();
            // The null checks come first, so the participant name is known to be non-null when
            // this failure message is built.
            Ensure.That(participant.Initialized, nameof(participant.Initialized), opts => opts.WithMessage($"Subscriber {participant.ParticipantConfig.Configuration.ParticipantName} is not initialized.")).IsTrue();

            // Only Subscriber and BidirectionalService participants are accepted. A publisher
            // participant fails here with a plain Exception, even if dataHandler or topicSelector
            // is also null.
            if ((participant.ParticipantConfig.ParticipantType != ParticipantType.Subscriber) && (participant.ParticipantConfig.ParticipantType != ParticipantType.BidirectionalService))
            {
                throw new Exception($"Participant {participant.ParticipantConfig.Configuration.ParticipantName} must be a subscriber.");
            }

            Ensure.That(dataHandler, nameof(dataHandler)).IsNotNull();
            Ensure.That(topicSelector, nameof(topicSelector)).IsNotNull();

            _cleanerTasks.Add(new CleanerTask(participant, dataHandler, topicSelector));
        }

        public void Clean()
        {
            // Calling Clean before any AddTask throws instead of silently doing nothing.
            Ensure.That(_cleanerTasks, nameof(_cleanerTasks), opts => opts.WithMessage("There are not defined any cleaner tasks.")).HasItems();

            foreach (var cleanerTask in _cleanerTasks)
            {
                // Assembly load failures are caught inside, but any other exception stops this
                // loop, and later tasks are not cleaned.
                Clean(cleanerTask);
            }
        }

        [SuppressMessage("Performance", "CA1851:Possible multiple enumerations of \'IEnumerable\' collection", Justification = "<Pending>")]
        private void Clean(CleanerTask cleanerTask)
        {
            // The copy is what gets turned into a publisher, so the subscriber's own config is
            // left unchanged.
            var publisherConfig = CopyConfig(cleanerTask.Participant.ParticipantConfig);
            var publisher = _cleanerPublisherFactory.GetCleanerPublisher(publisherConfig);
            // Per-task cache so each assembly string is loaded at most once per task; a failed
            // load is not stored, so the next topic naming the same assembly tries again.
            var assemblies = new Dictionary<string, Assembly>();

            foreach (ITopicConfiguration topicConfiguration in cleanerTask.Participant.ParticipantConfig.Configuration.TopicConfigurations)
            {
                if (cleanerTask.TopicSelector.Invoke(topicConfiguration))
                {
                    if (!assemblies.ContainsKey(topicConfiguration.AssemblyString))
                    {
                        try
                        {
                            assemblies.Add(topicConfiguration.AssemblyString, Assembly.Load(topicConfiguration.AssemblyString));
                        }
                        catch (Exception exception)
                        {
                            _loggingApplicationHandler.Error(exception, $"Assembly for topic cleanup could not be loaded.");
                            // Only this topic is skipped; the remaining topics are still
                            // processed.
                            continue;
                        }
                    }

                    var assembly = assemblies[topicConfiguration.AssemblyString];
                    // Assembly.GetType(string) returns null when the name is not found in that
                    // assembly.
                    var transportType = assembly.GetType(topicConfiguration.TransportTypeName);
                    var dataTransportTypes = cleanerTask.DataHandler.GetInstances(transportType).ToArray();
                    // A blank TopicGroupName makes the publisher fall back to its default
                    // publisher manager.
                    publisher.Clean(topicConfiguration.TopicGroupName, dataTransportTypes);
                }
            }
        }

        /// <summary>
        /// The JSON round trip yields a separate ParticipantConfig, so the edits below do not touch
        /// the subscriber's config. The failover group is cleared, the stratum set to -1 and the
        /// type forced to Publisher. DataModelAssembliesList is reassigned from the source object
        /// rather than taken from the copy, which requires subscriberConfig to be a
        /// ParticipantConfig or the cast throws.
        /// </summary>
        private IParticipantConfig CopyConfig(IParticipantConfig subscriberConfig)
        {
            var serializedParticipantConfig = JsonConvert.SerializeObject(subscriberConfig);
            var deserializedParticipantConfig = JsonConvert.DeserializeObject<ParticipantConfig>(serializedParticipantConfig);

            // Do some changes.
            deserializedParticipantConfig.FailoverGroupName = string.Empty;
            deserializedParticipantConfig.FailoverStratum = -1;
            deserializedParticipantConfig.ParticipantType = ParticipantType.Publisher;
            deserializedParticipantConfig.DataModelAssembliesList = ((ParticipantConfig)subscriberConfig).DataModelAssembliesList;

            // Return manipulated config.
            return deserializedParticipantConfig;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _cleanerPublisherFactory?.Dispose();
            }
        }

        #endregion Implementation of IDisposable
    }

    /// <summary>
    /// Immutable record of one AddTask call, kept until Clean replays it.
    /// </summary>
    internal class CleanerTask
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CleanerTask"/> class.
        /// </summary>
        /// <param name="participant">The participant.</param>
        /// <param name="dataHandler">The data handler.</param>
        /// <param name="topicSelector">The topic selector.</param>
        public CleanerTask(IParticipant participant, IDataHandler dataHandler, Func<ITopicConfiguration, bool> topicSelector)
        {
            Participant = participant;
            DataHandler = dataHandler;
            TopicSelector = topicSelector;
        }

        public IParticipant Participant { get; }
        public IDataHandler DataHandler { get; }
        public Func<ITopicConfiguration, bool> TopicSelector { get; }
    }

    internal class CleanerPublisherFactory : IDisposable
    {
        /// <summary>
        /// Holds every publisher created here so that Dispose can release them.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentDictionary<IParticipantConfig, CleanerPublisher> _cleanerPublishers = new System.Collections.Concurrent.ConcurrentDictionary<IParticipantConfig, CleanerPublisher>();
        private readonly ILoggingManager _loggingManager;
        private readonly IMetricsLogger _metricsLogger;

        public CleanerPublisherFactory(ILoggingManager loggingManager, IMetricsLogger metricsLogger)
        {
            Ensure.That(loggingManager, nameof(loggingManager)).IsNotNull();
            Ensure.That(metricsLogger, nameof(metricsLogger)).IsNotNull();
            _loggingManager = loggingManager;
            _metricsLogger = metricsLogger;
        }

        public CleanerPublisher GetCleanerPublisher(IParticipantConfig publisherConfig)
        {
            // GetOrAdd returns the publisher already stored under an equal key if there is one,
            // otherwise stores and returns the given one.
            return _cleanerPublishers.GetOrAdd(publisherConfig, new CleanerPublisher(publisherConfig, _loggingManager, _metricsLogger));
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes every cached publisher; the dictionary itself is not cleared.
                foreach (var publisher in _cleanerPublishers.Values)
                {
                    publisher?.Dispose();
                }
            }
        }

        #endregion Implementation of IDisposable
    }

    internal class CleanerPublisher : IDisposable
    {
        private readonly Publisher _publisher;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        /// <summary>
        /// Construction initializes the feed at once with the given config, so the publisher is
        /// ready before Clean is called.
        /// </summary>
        public CleanerPublisher(IParticipantConfig participantConfig, ILoggingManager loggingManager, IMetricsLogger metricsLogger)
        {
            _publisher = new Publisher(loggingManager, metricsLogger);
            _publisher.InitFeed(participantConfig);
            _loggingApplicationHandler = loggingManager.DefaultLoggingApplicationHandler;
        }

        public void Clean(string topicGroupName, IDataTransportType[] topicInstances)
        {
            // Empty or whitespace group names use the default publisher manager; otherwise the
            // named group's manager is used.
            var publis = string.IsNullOrWhiteSpace(topicGroupName) ? _publisher.GetPublisherManager() : _publisher.GetPublisherManager(topicGroupName);

            // Connects on first use only; an already connected handler is left as is.
            if (!publis.ConnectionHandler.Connected)
            {
                publis.ConnectionHandler.Connect();
            }

            var info = new Dictionary<string, string>();

            foreach (var topicInstance in topicInstances)
            {
                // The instance is removed before its keys are read, so a failure to read keys
                // still leaves the removal done and logged.
                publis.PublishHandler.Remove(topicInstance);

                // Cleared before the try so that, if key extraction throws, the log shows an empty
                // key set instead of the previous instance's keys.
                info.Clear();

                try
                {
                    // Maps each key property name to its value's string form, with null values
                    // kept as null, e.g. {"Id":"42"}. Any exception thrown here, including one
                    // from duplicate names in ToDictionary, is caught and logged.
                    info = topicInstance.GetType().GetKeyProperties().Select(p => new { p.Name, Value = p.GetValue(topicInstance)?.ToString() }).ToDictionary(k => k.Name, v => v.Value);
                }
                catch (Exception exception)
                {
                    _loggingApplicationHandler.Error(exception, $"Unable to get key information for {topicInstance.GetType().Name}");
                }

                _loggingApplicationHandler.Info($"Removed {_publisher.ParticipantConfig.Configuration.ParticipantName} - TGN {topicGroupName} - TO {topicInstance.GetType().Name} - {JsonConvert.SerializeObject(info)}");
            }
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _publisher?.Dispose();
            }
        }

        #endregion Implementation of IDisposable
    }
}
