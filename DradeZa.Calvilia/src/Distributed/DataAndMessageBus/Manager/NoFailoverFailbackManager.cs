namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
    using System;
    using Handler;
    using Model;
    using Publisher;

    internal class NoFailoverFailbackManager : IFailoverFailbackManager
    {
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

        public bool IsPublicationEnabled => true;

        public bool IsMaster => true;

        public void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler)
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void DeInitialize()
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void Enable()
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void Disable()
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void UnregisterPublisher(AbstractPublisher publisher)
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void RegisterPublisher(AbstractPublisher publisher)
        {
            // not needed and not supported by fo/fb mode Forebidden
        }

        public void PerformTakeover()
        {
            // not needed and not supported by fo/fb mode Forebidden
        }
    }
}
