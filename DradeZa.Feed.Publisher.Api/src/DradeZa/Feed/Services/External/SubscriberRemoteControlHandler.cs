/*
 * Finds subscriber participants on the meta channel that share this participant's domain and at
 * least one partition, and asks the remote admin manager to reinitialize those a caller's
 * predicate accepts. Initialize stores the local participant config, and ReinitializeSubscribers
 * reads it through the compatibility check, so Initialize has to run first. Each compatible
 * subscriber is described as a RemoteControlEndpoint before the predicate sees it. All
 * reinitialization results are gathered into one result.
 */
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using EnsureThat;

namespace DradeZa.Feed.Services.External;

internal class SubscriberRemoteControlHandler(IMetaChannelSubscriber metaChannelSubscriber, IParticipantRemoteAdminManager participantRemoteAdminManager, ILoggingApplicationHandler loggingApplicationHandler) : IInternalSubscriberRemoteControlHandler
{
    private readonly IMetaChannelSubscriber _metaChannelSubscriber = metaChannelSubscriber.ThrowIfNull(nameof(metaChannelSubscriber));
    private readonly IParticipantRemoteAdminManager _participantRemoteAdminManager = participantRemoteAdminManager.ThrowIfNull(nameof(participantRemoteAdminManager));
    private readonly ILoggingApplicationHandler _loggingApplicationHandler = loggingApplicationHandler.ThrowIfNull(nameof(loggingApplicationHandler));

    /// <summary>
    /// Set by Initialize; until then it is null and the domain and partition checks in
    /// IsCompatibleSubscriber would fail on it.
    /// </summary>
    private IParticipantConfig _participantConfig = null!;

    public bool Initialized { get; private set; }

    private bool IsCompatibleSubscriber(IParticipantConfig participantConfig)
    {
        // Because of the short-circuit, participants of other types return false without reading
        // the stored config or any partitions.
        if (participantConfig.ParticipantType.In(ParticipantType.Subscriber, ParticipantType.TimingService) && 
            participantConfig.Configuration.DomainId == _participantConfig.Configuration.DomainId)
        {
            // Partitions match by their string form: remote {A, B} against local {B} shares B and
            // is compatible, while an empty partition list on either side gives false.
            return participantConfig.Configuration.Partitions.Any(x => _participantConfig.Configuration.Partitions.Any(y => y.ToString() == x.ToString()));
        }
        return false;
    }

    private IEventContext GetEventContext(IParticipantConfig participantConfig)
    {
        var staging = Staging.Parse(participantConfig.Environment);
        var sport = Sport.Parse(participantConfig.Sport.Code);
        var discipline = Discipline.Parse(participantConfig.Discipline.Code);
        var eventtype = Event.Parse(participantConfig.Event.Code);
        // The last two context values are always left null; only staging, sport, discipline and
        // event are parsed from the config codes.
        var eventContext = new EventContext(staging, sport, discipline, eventtype, null, null);
        return eventContext;
    }

    public void Initialize(IParticipantConfig participantConfig)
    {
        Initialized.IsFalse(nameof(Initialized));
        participantConfig.ThrowIfNull(nameof(participantConfig));
        _participantConfig = participantConfig;
    }
    
    public IResult<IEnumerable<IResult>> ReinitializeSubscribers (Predicate<RemoteControlEndpoint> selectionPredicate)
    {
        // Copied to a list once, so the logged count and the filtering below work on the same
        // snapshot.
        var subscriberConfigurations = _metaChannelSubscriber.SubscriberConfigurations.ToList();
        _loggingApplicationHandler.Info($"Reinitializing subscribers function is called, total subscribers: {subscriberConfigurations.Count}");
        
        var resultList = new List<IResult>();
        // Lazy; the compatibility check runs per subscriber as the loop enumerates it.
        var timingSubscribers = subscriberConfigurations.Where(x => IsCompatibleSubscriber(x));
        
        foreach (var subscriber in timingSubscribers)
        {
            var remoteControlEndpoint = new RemoteControlEndpoint
            {
                ParticipantId = subscriber.Id,
                ParticipantName = subscriber.Configuration.ParticipantName,
                ParticipantType = subscriber.ParticipantType,
                EventContext = GetEventContext(subscriber),
                Topics = subscriber.Configuration.TopicConfigurations.Select(x => x.TopicName).ToList()
            };
            
            // Only endpoints the predicate accepts are reinitialized and add a result; rejected
            // ones are just logged.
            if (selectionPredicate(remoteControlEndpoint))
            {
                resultList.Add(_participantRemoteAdminManager.ReInitializeRemoteEndpoint(subscriber.Id));
            }
            else
            {
                _loggingApplicationHandler.Info($"Subscriber {remoteControlEndpoint.ParticipantId} {remoteControlEndpoint.ParticipantName} {remoteControlEndpoint.ParticipantType} does not match the given predicate, so it will not be reinitialized.");
            }
        }

        // A single failed result turns the whole outcome into an error, and both outcomes carry
        // the full list. If no subscriber was selected, the list is empty and the outcome is
        // success.
        return resultList.Any(x=>x.IsError) ? new ErrorResult<IEnumerable<IResult>>(resultList, "One or more subscribers failed to reinitialize, check data for details.") : new SuccessResult<IEnumerable<IResult>>(resultList);
    }
}
