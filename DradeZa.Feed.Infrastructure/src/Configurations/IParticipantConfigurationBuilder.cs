using System.Collections.Generic;
using System.Reflection;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Configurations;

/// <summary>
/// Edits one participant configuration step by step; Test lists what is still wrong and Save
/// stores it through the configuration handler when it is valid.
/// </summary>
public interface IParticipantConfigurationBuilder
{
    bool IsValid();

    IEnumerable<string> Test();

    IResult Save();

    ParticipantConfig GetParticipantConfiguration();

    void SetParticipantType(ParticipantType participantType);

    void SetDomainId(int domainId);

    void SetFailOverStratum(int failOverStratum);

    void SetFailOverGroupName(string failoverGroupName);

    void SetFailOverMode(FailoverFailbackMode failoverMode);

    void AddPartition(IBusPartitionDefinition busPartitionDefinition);

    void DeletePartition(IBusPartitionDefinition busPartitionDefinition);

    void AddTopicConfiguration(ITopicConfiguration topicConfiguration);

    void DeleteTopicConfiguration(ITopicConfiguration topicConfiguration);

    void AddDataModel(AssemblyName assemblyName);

    void DeleteDataModel(AssemblyName assemblyName);
}
