/*
 * Untyped publisher wrapper base: disposable, reports coherent-set support, and takes hub-manager
 * subscribe actions plus a Subscribe call against a hub manager.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalPublisherWrapper : IInternalParticipantWrapper, IDisposable
	{
		void RegisterHubManagerSubscribeAction(Action<IInternalHubManager> subscribeAction);
		void Subscribe(IInternalHubManager hubManager);
		bool SupportsCoherentSet { get; }
	}
}
