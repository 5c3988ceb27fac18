/*
 * Resolves a bus participant from a transport channel configuration, given a publisher wrapper
 * factory.
 */
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface ITsfDataChannelFactory
	{
		IBusParticipant Resolve(IInternalPublisherWrapperFactory participantFactory, TransportChannelConfig configuration);
	}
}
