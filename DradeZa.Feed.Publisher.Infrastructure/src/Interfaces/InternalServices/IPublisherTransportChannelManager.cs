/*
 * Publisher-side transport channel manager that is disposable, initializable, and accepts hub
 * managers registered under topic group names.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IPublisherTransportChannelManager : ITransportChannelManager, IDisposable, IInitializable
	{
		void RegisterHubManager(string topicGroupName, IInternalHubManager hubManager);
	}
}
