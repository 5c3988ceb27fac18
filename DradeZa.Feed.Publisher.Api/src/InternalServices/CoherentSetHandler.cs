using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Api.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

namespace DradeZa.Feed.Publisher.Api.InternalServices
{

    /// <summary>
    /// Tracks whether a coherent set is open on the bus handler; once disposed, every begin or end
    /// is refused and returns false.
    /// </summary>
    internal class CoherentSetHandler : ICoherentSetHandler
    {
        private IInternalDataMessageBusHandler _dataMessageBusHandler;
        private bool _isCoherent;
        private bool _isDisposed;

        public CoherentSetHandler(IInternalDataMessageBusHandler dataMessageBusHandler)
        {
            Ensure.That(dataMessageBusHandler, "dataMessageBusHandler").IsNotNull();
            _dataMessageBusHandler = dataMessageBusHandler;
            SyncContext = new object();
        }

        /// <summary>
        /// Disposes the resources held by the handler and cleanup
        /// the internal resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes all resources of this instance.
        /// </summary>
        /// <param name="disposing">Specifies that the framework is calling this function directly.
        /// This means that all internal resource, that belongs to this object has to be disposed as well a other
        /// resources, that nobody outside the internal method can control.</param>
        /// <remarks>When Dispose() method is called by the user, then all resources included objects implementing
        /// the interface IDisposable should be cleaned as well.</remarks>
        /// <returns>Returns no value.</returns>
        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }
            // free managed resources
            _isDisposed = true;
            // The bus handler is dropped only when disposing is true; _isDisposed already blocks
            // any further use either way.
            if (disposing)
            {
                _dataMessageBusHandler = null;
            }
        }

        /// <inheritdoc />
        public bool BeginCoherentSet()
        {
            // A second Begin is not refused; it calls the bus handler again while the set is
            // already open.
            if (_isDisposed)
            {
                return false;
            }

            _dataMessageBusHandler.BeginCoherentSet();
            _isCoherent = true;
            return true;
        }

        /// <inheritdoc />
        public bool EndCoherentSet()
        {
            // End without a matching Begin returns false without touching the bus.
            if (_isCoherent == false || _isDisposed)
            {
                return false;
            }
            _dataMessageBusHandler.EndCoherentSet();
            _isCoherent = false;
            return true;
        }

        /// <inheritdoc />
        public ICoherentSetTransaction BeginBlock()
        {
            // The transaction begins immediately; the caller owns it and is expected to end it.
            var tx = new CoherentSetTransaction(this);
            tx.BeginTransaction();
            return tx;
        }

        /// <summary>
        /// Gets the synchronisation context of the thread.
        /// </summary>
        public object SyncContext { get; }
    }
}
