/*
 * Builds transport channels: reads channel configurations from a participant config, creates a bus
 * participant for a transport type with a public parameterless constructor, and wraps it in an
 * internal publisher wrapper.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System.Collections.Generic;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalPublisherWrapperFactory
	{
		IBusParticipant CreateTransportChannel<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new();
		IInternalPublisherWrapper CreateTransportChannelWrapper<T>(IBusParticipant busParticipant, TransportChannelConfig configuration) where T : class, IDataTransportType, new();
		IEnumerable<TransportChannelConfig> GetTransportChannelConfigs(IParticipantConfig participantConfig, bool standalone);
	}
}
