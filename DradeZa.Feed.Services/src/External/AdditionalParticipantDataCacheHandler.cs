/*
 * Hands out sample carriers from the participant manager's data handler once Initialize has
 * captured it as an IInternalDataHandler. Initialize has to run first; both GetSampleCarrier
 * overloads check the Initialized flag and then forward the call to the captured handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.External
{
    internal class AdditionalParticipantDataCacheHandler : IAdditionalParticipantDataCacheHandler, IAdditionalParticipantHandler, IInitializable
    {
        private IInternalDataHandler? _dataHandler;

        public void Initialize(IParticipantManager participantManager)
        {
            Ensure.That(participantManager, nameof(participantManager)).IsNotNull();

            Ensure.That(participantManager.DataHandler, "DataHandler").IsNotNull();
            // The `as` cast gives null when the handler does not implement IInternalDataHandler,
            // so the check on the next line rejects it with a named message before the direct cast
            // can throw an InvalidCastException.
            _dataHandler = participantManager.DataHandler as IInternalDataHandler;
            Ensure.That(_dataHandler, $"DataHandler is no valid {nameof(IInternalDataHandler)}").IsNotNull();
            _dataHandler = (IInternalDataHandler) participantManager.DataHandler;

            // Set only after every check has passed, so if Initialize throws, the getters below
            // keep rejecting calls.
            Initialized = true;
        }

        public bool Initialized { get; private set; }

        public IEnumerable<TsfSample<TTransport>> GetSampleCarrier<TTransport>() where TTransport : IDataTransportType
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            // The null-forgiving operator relies on the Initialized check above, because only a
            // completed Initialize sets the flag.
            return _dataHandler!.GetSampleCarrier<TTransport>();
        }

        public IEnumerable<TsfSample> GetSampleCarrier(Type transportType)
        {
            Ensure.That(Initialized, nameof(Initialized)).Is(true);

            return _dataHandler!.GetSampleCarrier(transportType);
        }
    }
}
