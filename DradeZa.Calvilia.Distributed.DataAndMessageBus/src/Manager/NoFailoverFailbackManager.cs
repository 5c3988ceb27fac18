/*
 * Stands in for failover when none is wanted: the node always reports itself master with
 * publication on, the three events drop their subscribers, and Initialize, DeInitialize and
 * PerformTakeover do nothing. Enable turns on each registered publisher, and publishers registered
 * afterwards are enabled at once.
 */
using System;
using System.Collections.Generic;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    internal class NoFailoverFailbackManager : IFailoverFailbackManager
    {
        private readonly List<AbstractPublisher> _allLocalCalviliaPublishers;
        private readonly object _interfaceLock;

        private bool _enabled;

        #region IFailoverFailbackManager implementation

        /// <summary>
        /// Handlers are discarded, so subscribing has no effect and none of these events is ever
        /// raised.
        /// </summary>
        public event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected
        {
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> FailoverPerformed
        {
            add { }
            remove { }
        }

        public event EventHandler<EventArgs> FailbackPerformed
        {
            add { }
            remove { }
        }

        public bool IsPublicationEnabled
        {
            get { return true; }
        }

        public bool IsMaster
        {
            get { return true; }
        }

        #endregion

        public NoFailoverFailbackManager()
        {
            _interfaceLock = new object();
            _allLocalCalviliaPublishers = new List<AbstractPublisher>();
        }

        public void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
        }

        public void DeInitialize()
        {
        }

        public void Enable()
        {
            lock (_interfaceLock)
            {
                // Repeated Enable calls stop here, so the loop runs once per enable cycle.
                if (_enabled)
                {
                    return;
                }

                // Enable publication and publishers
                foreach (AbstractPublisher publisher in _allLocalCalviliaPublishers)
                {
                    publisher.Enable();
                }

                _enabled = true;
            }
        }

        public void Disable()
        {
            lock (_interfaceLock)
            {
                // The registered publishers are forgotten without being disabled, so a later
                // Enable reaches only publishers registered after this call.
                _allLocalCalviliaPublishers.Clear();
                _enabled = false;
            }
        }

        public void UnregisterPublisher(AbstractPublisher publisher)
        {
            lock (_interfaceLock)
            {
                _allLocalCalviliaPublishers.Remove(publisher);
            }
        }

        public void RegisterPublisher(AbstractPublisher publisher)
        {
            lock (_interfaceLock)
            {
                _allLocalCalviliaPublishers.Add(publisher);

                // Before Enable, a registered publisher stays off until the Enable loop reaches
                // it.
                if (_enabled)
                {
                    publisher.Enable();
                }
            }
        }

        public void PerformTakeover()
        {
            // No takeover available
        }
    }
}
