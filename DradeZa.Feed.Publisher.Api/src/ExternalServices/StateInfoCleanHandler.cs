/*
 * Deletes stored instances from StateInfo topics. It can clean all of them, or only those matching
 * a topic name or transport type, and it reports one combined result. Initialize must run first:
 * it loads the group's transport channels and keeps only those with the StateInfo QoS. Before that
 * the list is null and every Clean overload fails on it. Each overload without a force flag passes
 * false, and all overloads funnel into DoClean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    internal class StateInfoCleanHandler : IInternalStateInfoCleanHandler, IStateInfoCleanHandler
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly ITransportChannelManager _transportChannelManager;
        private IList<IInternalParticipantWrapper> _transportChannels;
        private string _topicGroupName;

        public StateInfoCleanHandler(ILoggingApplicationHandler loggingApplicationHandler, ITransportChannelManager transportChannelManager)
        {
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            Ensure.That(transportChannelManager, "transportChannelManager").IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;
            _transportChannelManager = transportChannelManager;
        }

        /// <summary>
        /// A failed delete does not stop the loop, so the remaining wrappers are still tried. Each
        /// failure adds one line to the error text, and any single failure turns the whole outcome
        /// into an ErrorResult. An empty sequence returns SuccessResult.
        /// </summary>
        private IResult DoClean(IEnumerable<IInternalParticipantWrapper> topicWrapper, bool force)
        {
            var result = true;
            var stringBuilder = new StringBuilder();
            foreach (var wrapper in topicWrapper)
            {
                _loggingApplicationHandler.Info($"Delete data from topic {wrapper.TopicName} forced={force}.");
                if (!wrapper.DeleteInstances(force))
                {
                    result = false;

                    stringBuilder.AppendLine($"Delete Error on topic {wrapper.TopicName}.");
                    _loggingApplicationHandler.Error($"Delete Error on topic {wrapper.TopicName}.");
                }
            }

            if (result)
                return new SuccessResult();

            return new ErrorResult(stringBuilder.ToString());
        }

        private string GetTopicGroupName()
        {
            // Used only in log text; a null or empty group name is shown as Global.
            return string.IsNullOrEmpty(_topicGroupName) ? "Global" : _topicGroupName;
        }

        public IResult Clean()
        {
            return Clean(false);
        }

        public IResult Clean(bool force)
        {
            _loggingApplicationHandler.Info($"Clean all StateInfos in {GetTopicGroupName()} Force={force}.");
            
            // When the group has no StateInfo topics this returns success. The filtered overloads
            // instead return an error when nothing matches.
            return DoClean(_transportChannels, force);
        }

        public IResult Clean(string topicName)
        {
            return Clean(topicName, false);
        }

        public IResult Clean(string topicName, bool force)
        {
            _loggingApplicationHandler.Info($"Clean topic {topicName} in {GetTopicGroupName()} Force={force}.");

            // Names are compared with case-sensitive ordinal equality. Every wrapper with that
            // name is cleaned, not just the first one.
            var cleanWrapper = _transportChannels.Where(x => x.TopicName == topicName).ToList();
            if (cleanWrapper.Any())
                return DoClean(cleanWrapper, force);

            return new ErrorResult($"Topic with name {topicName} does not exist, check your config and make sure it´s a StateInfo topic.");
        }

        public IResult Clean(Type transportType)
        {
            return Clean(transportType, false);
        }

        public IResult Clean(Type transportType, bool force)
        {
            _loggingApplicationHandler.Info($"Clean topic of type {transportType.FullName} in {GetTopicGroupName()} Force={force}.");

            // Matches the exact Type, so a wrapper whose TransportType is a base type or subtype
            // is not selected. A null transportType throws on FullName in the log line above,
            // before any filtering.
            var cleanWrapper = _transportChannels.Where(x => x.TransportType == transportType).ToList();
            if (cleanWrapper.Any())
                return DoClean(cleanWrapper, force);

            return new ErrorResult($"Topic of type {transportType.FullName} does not exist, check your config and make sure it´s a StateInfo topic."); 
        }

        public IResult Clean<TTransport>() where TTransport : IDataTransportType
        {
            return Clean<TTransport>(false);
        }

        public IResult Clean<TTransport>(bool force) where TTransport : IDataTransportType
        {
            // Behaves like Clean(Type, bool), with the type taken from the generic argument.
            var type = typeof(TTransport);

            _loggingApplicationHandler.Info($"Clean topic of type {type.FullName} in {GetTopicGroupName()} Force={force}.");

            var cleanWrapper = _transportChannels.Where(x => x.TransportType == type).ToList();
            if (cleanWrapper.Any())
                return DoClean(cleanWrapper, force);

            return new ErrorResult($"Topic of type {type.FullName} does not exist, check your config and make sure it´s a StateInfo topic.");
        }

        public void Initialize(string topicGroupName)
        {
            // The name is stored as given, for logging only, while a null name is passed to the
            // manager as an empty string.
            _topicGroupName = topicGroupName;

            // Each entry's Value holds a collection of wrappers, and SelectMany flattens them. For
            // example, two entries of three wrappers become six before the StateInfo filter.
            // Calling Initialize again replaces the list.
            _transportChannels = _transportChannelManager.GetTransportChannels(topicGroupName ?? string.Empty)
                .SelectMany(x => x.Value)
                .Where(x => x.QoS == QosProfile.StateInfo).ToList();
        }
    }
}
