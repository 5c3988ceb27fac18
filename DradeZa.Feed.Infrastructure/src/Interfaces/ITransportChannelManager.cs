/*
 * Internal owner of transport channels grouped by topic group name. After Initialize with a
 * participant config, it returns the channels of a group keyed by transport type and lists the
 * known groups. Callers can add and remove general receive and remove handlers per group, or
 * observe that group's notifications. It also supports re-initialization and deleting state info
 * for a topic.
 */
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface ITransportChannelManager : IDisposable, IInitializable
{
    IParticipantConfig ParticipantConfig { get; }

    void Initialize(IParticipantConfig participantConfig);

    /// <summary>
    /// A transport type maps to a list, so one type can have several participant wrappers within a
    /// group.
    /// </summary>
    IDictionary<Type, IList<IInternalParticipantWrapper>> GetTransportChannels(string topicGroupName);

    IEnumerable<string> GetTopicGroups();

    void RegisterGeneralReceiveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate);

    void UnRegisterGeneralReceiveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate);

    void RegisterGeneralRemoveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate);

    void UnRegisterGeneralRemoveDelegate(string topicGroupName, EventHandler<DataTransportReceivedEventArgs> @delegate);

    IObservable<DataTransportReceivedEventArgs> SubscribeGeneralNotification(string topicGroupName);

    void ReInitialize();

    bool DeleteStateInfo(string topicName, bool force);
}
