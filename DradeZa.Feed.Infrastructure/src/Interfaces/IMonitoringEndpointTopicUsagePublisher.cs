/*
 * Internal disposable service that registers topics by transport type and name, takes queued
 * publish and reception information, and returns separate publish and receive statistics. It is
 * initialized with the participant config, and ResetMonitoringInfo clears the information of one
 * topic by name.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IMonitoringEndpointTopicUsagePublisher : IDisposable, IInitializable
{
    void Initialize(IParticipantConfig participantConfig);

    void RegisterTopic<TTransportType>(string topicName);

    void QueuePublishInformation(IMonitoringEndpointTopicPublishMessage topicPublishMessage);

    void QueueReceptionInformation(IMonitoringEndpointTopicReceptionMessage topicReceptionMessage);

    IMonitoringEndpointMessageStatistic GetPublishStatistic();

    IMonitoringEndpointMessageStatistic GetReceiveStatistic();

    void ResetMonitoringInfo(string topicName);
}
