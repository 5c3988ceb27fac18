/*
 * Exposes a publisher's failover state by passing reads through to an internal data message bus
 * handler, and lets callers ask this endpoint to take over the master role. Initialize must run
 * first: it subscribes to the bus handler's failback and failover events and sets Initialized,
 * which Takeover and FailoverLevel check. Both bus events are re-raised as CurrentMasterChanged.
 * Takeover reports refusals and takeover exceptions as error results instead of throwing.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;

namespace DradeZa.Feed.Publisher.Api.ExternalServices;

using System;
using Infrastructure.Interfaces.ExternalServices;
using Infrastructure.Interfaces.InternalServices;

internal class PublisherFailoverHandler : IFailoverHandler, IInternalFailoverHandler, IInitializable
{
        
        #region private members
        
        private readonly IInternalDataMessageBusHandler _dataMessageBusHandler;

        #endregion private members

        #region internal events

        /// <summary>
        /// Is raised when the current master (responsible publisher) of the publisher failover group has changed.
        /// </summary>
        public event EventHandler CurrentMasterChanged;

        #endregion internal events

        #region ctor

        public PublisherFailoverHandler(IInternalDataMessageBusHandler dataMessageBusHandler)
        {
            _dataMessageBusHandler = dataMessageBusHandler;
        }

        #endregion ctor

        #region event handling

        /// <summary>
        /// Forwards the bus handler's sender and arguments unchanged, the same as the failback
        /// handler, so subscribers cannot tell a failover from a failback by the event alone.
        /// </summary>
        private void BusNetworkManagerOnFailoverAccomplished(object sender, EventArgs e)
        {
            CurrentMasterChanged?.Invoke(sender, e);
        }

        private void BusNetworkManagerOnFailbackAccomplished(object sender, EventArgs e)
        {
            CurrentMasterChanged?.Invoke(sender, e);    
        }

        #endregion event handling

        #region internal IFailoverHandler interface implementation

        public void Initialize()
        {
            _dataMessageBusHandler.FailbackAccomplished += BusNetworkManagerOnFailbackAccomplished;
            _dataMessageBusHandler.FailoverAccomplished += BusNetworkManagerOnFailoverAccomplished;
            Initialized = true;
        }

        #endregion internal IFailoverHandler interface implementation

        #region public IFailoverHandler interface implementation

        public IResult Takeover ()
        {
            // This check sits outside the try block, so calling before Initialize throws rather
            // than returning an ErrorResult.
            Ensure.That(Initialized, nameof(Initialized)).Is(true);
            
            try
            {
                // Support is checked before mastership, so an endpoint without failover support
                // gets this error even when it is master.
                if (!FailoverSupport)
                {
                    return new ErrorResult("Fail over is not supported by this endpoint.");
                }
                    
                if (IsMaster)
                {
                    return new ErrorResult("This endpoint is currently the master of the it´s fail over group.");
                }

                // Any exception from the bus handler's takeover becomes an ErrorResult that keeps
                // only the exception message.
                _dataMessageBusHandler.PerformTakeover();
                return new SuccessResult();
            }
            catch (Exception e)
            {
                return new ErrorResult(e.Message);
            }
        }


        /// <summary>
        /// These pass-through properties, unlike FailoverLevel, do not check Initialized.
        /// </summary>
        public bool IsMaster => _dataMessageBusHandler.IsMaster;

        public bool FailoverSupport => _dataMessageBusHandler.FailoverSupport;

        public bool AutomaticFailover => _dataMessageBusHandler.AutomaticFailover;
        
        public bool AutomaticFailback => _dataMessageBusHandler.AutomaticFailback;

        public int? FailoverLevel
        {
            get
            {
                Ensure.That(Initialized, nameof(Initialized)).Is(true);
                var stratum = _dataMessageBusHandler.FailoverStratum;
                // A negative stratum means no level: -1 gives null, while 0 gives 0 and 2 gives 2.
                return stratum < 0 ? (int?)null : stratum;
            }
        }

        #endregion public IFailoverHandler interface implementation

        #region IInitializable implementation

        public bool Initialized { get; private set; }

        #endregion IInitializable implementation
}
