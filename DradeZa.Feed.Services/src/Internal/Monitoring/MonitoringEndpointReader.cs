/*
 * Tracks the monitoring endpoints announced on the meta channel, one per participant id. Each
 * update creates or refreshes an endpoint and marks it alive, and each deletion removes it. A new
 * endpoint always raises NewEndpointReceived, while later updates raise EndpointNotification only
 * once the throttle time has passed since the last event forwarded for that id. Initialize must be
 * called to subscribe, and Dispose detaches the handlers and clears all state. Concurrent
 * dictionaries keyed by participant id let updates, removals and reads run at the same time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    /// <summary>
    /// Subscribes to the monitoring endpoint topic on the meta channel and keeps one entry per
    /// participant id. Notifications for a known endpoint are forwarded at most once per throttle.
    /// </summary>
    internal class MonitoringEndpointReader : IMonitoringReader
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private readonly ConcurrentDictionary<string, MonitoringEndpoint> _endpoints = new ConcurrentDictionary<string, MonitoringEndpoint>();
        private readonly ConcurrentDictionary<string, DateTime> _lastForwarded = new ConcurrentDictionary<string, DateTime>();
        private IDataSubscriber<DataModel.MonitoringEndpoint> _subscriber;
        private TimeSpan _updateThrottle;

        public MonitoringEndpointReader(IMetaChannelHandler metaChannelHandler)
        {
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
        }

        public event EventHandler<IMonitoringEndpoint> NewEndpointReceived;
        public event EventHandler<IMonitoringEndpoint> EndpointRemoved;
        public event EventHandler<IMonitoringEndpoint> EndpointNotification;

        public bool Initialized { get; private set; }

        /// <summary>
        /// The throttle is in milliseconds; zero or a negative value forwards every update.
        /// </summary>
        public void Initialize(int updateThrottle = 2000)
        {
            _updateThrottle = TimeSpan.FromMilliseconds(updateThrottle);

            // The created subscriber is cast to the typed interface, and the cast throws if it is
            // not one.
            _subscriber = (IDataSubscriber<DataModel.MonitoringEndpoint>)_metaChannelHandler.CreateSubscriber<DataModel.MonitoringEndpoint>(new TransportChannelConfig()
            {
                QoS = QosProfile.Reliable,
                TopicName = MetaChannelConstants.MONITORING_ENDPOINT_TOPIC_NAME,
                MultiCastGroup = -1
            });
            _subscriber.DataInstanceUpdated += OnDataInstanceUpdated;
            _subscriber.DataInstanceDeleted += OnDataInstanceDeleted;

            Initialized = true;
        }

        public IEnumerable<IMonitoringEndpoint> GetMonitoredEndpoints()
        {
            // A snapshot of the endpoints, but the endpoint objects themselves keep being updated
            // by later samples.
            return _endpoints.Values.ToList();
        }

        public void Remove(IMonitoringEndpoint? monitoringEndpoint)
        {
            // A null endpoint or one without a participant id is ignored.
            if (monitoringEndpoint?.ParticipantId == null)
            {
                return;
            }

            // The throttle entry goes first, so an id announced again later is treated as new and
            // forwarded at once.
            _lastForwarded.TryRemove(monitoringEndpoint.ParticipantId, out _);
            // EndpointRemoved is raised only when the id was actually held.
            if (_endpoints.TryRemove(monitoringEndpoint.ParticipantId, out var removed))
            {
                EndpointRemoved?.Invoke(this, removed);
            }
        }

        private void OnDataInstanceUpdated(object sender, IDataInstanceUpdatedEventArgs<DataModel.MonitoringEndpoint> e)
        {
            var sample = e.DataSample;
            if (sample?.ParticipantId == null)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var isNew = false;
            // isNew is set only when the factory runs, that is, when the id was not held yet.
            var endpoint = _endpoints.GetOrAdd(sample.ParticipantId, id =>
            {
                isNew = true;
                return new MonitoringEndpoint { ParticipantId = id };
            });
            // The fields are refreshed on every update, including throttled ones, so
            // GetMonitoredEndpoints always shows the latest name and time.
            endpoint.ParticipantName = sample.ParticipantName;
            endpoint.LastMonitoringMessage = now;
            endpoint.ConnectionStatus = MonitoringEndpointConnectionStatus.Alive;

            if (isNew)
            {
                // Records the time forwarded, so an update soon after announcing a new endpoint is
                // held back by the throttle.
                _lastForwarded[sample.ParticipantId] = now;
                NewEndpointReceived?.Invoke(this, endpoint);
                return;
            }

            // Example with a 2000 ms throttle: the first sample at 0 s raises NewEndpointReceived,
            // one at 1.5 s is held back, and one at 2.1 s raises EndpointNotification and becomes
            // the new reference time.
            if (_lastForwarded.TryGetValue(sample.ParticipantId, out var last) && now - last < _updateThrottle)
            {
                return;
            }

            _lastForwarded[sample.ParticipantId] = now;
            EndpointNotification?.Invoke(this, endpoint);
        }

        private void OnDataInstanceDeleted(object sender, IDataInstanceDeletedEventArgs<DataModel.MonitoringEndpoint> e)
        {
            var participantId = e.DataSample?.ParticipantId;
            // A deletion for an unknown id is ignored; a known one goes through Remove, so
            // EndpointRemoved is raised.
            if (participantId != null && _endpoints.TryGetValue(participantId, out var endpoint))
            {
                Remove(endpoint);
            }
        }

        public void Dispose()
        {
            if (_subscriber != null)
            {
                _subscriber.DataInstanceUpdated -= OnDataInstanceUpdated;
                _subscriber.DataInstanceDeleted -= OnDataInstanceDeleted;
                _subscriber = null;
            }

            // The endpoints are cleared without raising EndpointRemoved for them.
            _endpoints.Clear();
            _lastForwarded.Clear();
        }
    }
}
