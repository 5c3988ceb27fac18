/*
 * Groups the handlers a participant works through (connection, receive, remove, data, query and
 * health state) together with its config and topic group name. GetAdditionalHandler looks up
 * further handlers by type and may return null.
 */
using DradeZa.Feed.Infrastructure.Interfaces.HealthState;
using DradeZa.Feed.Infrastructure.Models;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IParticipantManager : IInitializable
{
    IList<TopicDto> GetAvailableTopics();

    IConnectionHandler ConnectionHandler { get; }

    IReceiveHandler ReceiveHandler { get; }

    IRemoveHandler RemoveHandler { get; }
        
    IDataHandler DataHandler { get; }

    IQueryHandler QueryHandler { get; }

    string TopicGroupName { get; }

    IHealthStateHandler HealthStateHandler { get; }

    IParticipantConfig ParticipantConfig { get; }

    TAdditionalHandler? GetAdditionalHandler<TAdditionalHandler>() where TAdditionalHandler : class, IAdditionalParticipantHandler;
}
