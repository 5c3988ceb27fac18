/*
 * Named store that can be switched active and writes each data sample with its domain id, topic,
 * QoS, stratum, participant name and deletion flag.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IStore : IDisposable
{
    string Name { get; set; }
    bool Activated { get; set; }

    void Write(int domainId, string topic, string qoS, int stratum, string participantName, bool deleted, IDataTransportType data);
}
