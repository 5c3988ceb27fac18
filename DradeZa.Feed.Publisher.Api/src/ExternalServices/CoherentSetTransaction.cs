/*
 * Wraps one coherent set on an ICoherentSetHandler in a disposable scope that also holds the
 * handler's SyncContext monitor. The expected order is BeginTransaction, optionally Commit, then
 * Dispose on the same thread, because Monitor.Exit releases the lock that Enter took.
 */
using EnsureThat;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
	internal class CoherentSetTransaction : ICoherentSetTransaction
	{
		private bool _isCommitted, _isDisposed;
		private readonly ICoherentSetHandler _coherentSetHandler;

		public CoherentSetTransaction(ICoherentSetHandler coherentSetHandler)
		{
			Ensure.That(coherentSetHandler, "coherentSetHandler").IsNotNull();
			_coherentSetHandler = coherentSetHandler;
		}

		public bool TransactionStarted
		{
			get;
			private set;
		}

		public bool BeginTransaction()
		{
			// The lock is held even when BeginCoherentSet returns false, so Dispose still has to
			// run to release it.
			System.Threading.Monitor.Enter(_coherentSetHandler.SyncContext);
			TransactionStarted = _coherentSetHandler.BeginCoherentSet();
			return TransactionStarted;
		}

		public bool Commit()
		{
			_isCommitted = true;
			return _coherentSetHandler.EndCoherentSet();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (_isDisposed)
				return;

			_isDisposed = true;

			if (disposing)
			{
				// An uncommitted transaction whose set was begun still ends it here, so the handler
				// never stays inside an open set after an early return.
				if (!_isCommitted && TransactionStarted)
					_coherentSetHandler.EndCoherentSet();

				System.Threading.Monitor.Exit(_coherentSetHandler.SyncContext);
			}
		}
	}
}
