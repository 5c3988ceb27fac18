/*
 * Root publisher contract: a disposable, initializable participant and service locator that hands
 * out publisher managers, optionally per topic group.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure
{
	public interface IPublisher : IParticipant, IDisposable, IInitializable, IExtendedServiceLocator
	{
		IPublisherManager GetPublisherManager();
		IPublisherManager GetPublisherManager(string topicGroupName);
	}
}
