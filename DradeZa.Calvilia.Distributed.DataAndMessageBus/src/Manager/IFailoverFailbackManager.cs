/*
 * Defines a manager contract that exposes master and publication-enabled state, raises events for
 * failover, failback and bus network errors, and accepts publisher registrations and takeover
 * requests.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager
{
	internal interface IFailoverFailbackManager
	{
		event EventHandler<EventArgs> FailoverPerformed;
		event EventHandler<EventArgs> FailbackPerformed;
		event EventHandler<BusNetworkErrorEventArgs> BusNetworkErrorDetected;
		bool IsMaster { get; }
		bool IsPublicationEnabled { get; }

		/// <summary>
		/// Takes a domain id and a liveliness topic handler; DeInitialize is the matching teardown
		/// call.
		/// </summary>
		void Initialize(int domainId, LivelinessTopicHandler livelinessTopicHandler);
		void DeInitialize();
		void Enable();
		void Disable();
		void UnregisterPublisher(AbstractPublisher publisher);
		void RegisterPublisher(AbstractPublisher publisher);
		void PerformTakeover();
	}
}
