using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.DataModel;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
	/// <summary>
	/// Caches bulk operations until they are published using <see cref="IPublishHandler"/>.
	/// </summary>
	internal class PublisherBulkOperationCache : IInternalBulkOperation
	{
		private readonly ILoggingApplicationHandler _loggingApplicationHandler;
		private readonly ITransportChannelManager _transportChannelManager;
		private readonly ICoherentSetHandler _coherentSetHandler;
		private IPublishHandler _publishHandler;
		private IList<Func<IResult>> _bulkCache;
		private bool _isReverted, _isCommitting, _isCommitted;
		private readonly object _syncRoot = new object();
		private IDictionary<Type, IList<IInternalParticipantWrapper>> _availableTopics;

		public PublisherBulkOperationCache(ILoggingApplicationHandler loggingApplicationHandler, ICoherentSetHandler coherentSetHandler, ITransportChannelManager transportChannelManager)
		{
			_loggingApplicationHandler = loggingApplicationHandler;
			_coherentSetHandler = coherentSetHandler;
			_transportChannelManager = transportChannelManager;
			_bulkCache = new List<Func<IResult>>();
		}

		/// <summary>
		/// Rejects new entries once the batch is committing, committed or cancelled, and for types
		/// no publisher or topic channel knows of.
		/// </summary>
		private bool CheckGuard(Type transportType, out IResult result)
		{
			if (_isCommitting)
			{
				result = new ErrorResult("Bulk operation is currently executing.");
				return false;
			}

			if (_isCommitted)
			{
				result = new ErrorResult("Bulk operation is already executed.");
				return false;
			}

			if (_isReverted)
			{
				result = new ErrorResult("Bulk operation was already canceled.");
				return false;
			}

			// A type passes when it is either in this group's channels or has a publisher; the
			// coherent-set check below applies only to types present in the channel map.
			if (!_availableTopics.ContainsKey(transportType) && !HasPublisher(transportType))
			{
				result = new ErrorResult("Publisher for this transport type " + transportType.FullName + " does not exist.");
				return false;
			}

			// Marker and Heartbeat skip the coherent-set support check, because they may have no
			// entry in the group's channel map.
			if (!IsExceptional(transportType) && _availableTopics.TryGetValue(transportType, out var participants))
			{
				// Only the first participant of a type is inspected, so all participants of one
				// type are taken to agree on coherent-set support.
				var participant = participants.FirstOrDefault();
				if ((participant as IInternalPublisherWrapper)?.SupportsCoherentSet == false)
				{
					result = new ErrorResult($"The given transport type {transportType.FullName} does not support coherent set operations, please publish it directly on PublishHandler.{nameof(IPublishHandler.Publish)}");
					return false;
				}
			}

			result = new SuccessResult();
			return true;
		}

		/// <summary>
		/// Runs every cached action inside one coherent set; the returned list holds one result per
		/// action, in the order they were queued.
		/// </summary>
		private IResult<IEnumerable<IResult>> DoPublish()
		{
			var errors = new List<IResult>();
			using (var transaction = _coherentSetHandler.BeginBlock())
			{
				if (!transaction.TransactionStarted)
					return new ErrorResult<IEnumerable<IResult>>(new List<IResult> { new ErrorResult("No CoherentSet could be started at the underlying technology.") }, "Bulk operation could not be executed.");

				// Every action runs even after an earlier one fails, so the set is always closed
				// with all queued work and per-action errors are reported together.
				foreach (var action in _bulkCache)
				{
					errors.Add(action());
				}

				// Commit is attempted before the per-action errors are checked, so a failed commit
				// hides them behind a single error.
				var success = transaction.Commit();
				if (!success)
					return new ErrorResult<IEnumerable<IResult>>(new List<IResult> { new ErrorResult("The CoherentSet could not be terminated at the underlying technology.") }, "Bulk operation could not be executed.");

				if (errors.Any(x => x.IsError))
					return new ErrorResult<IEnumerable<IResult>>(errors, "Error during commit operation.");
			}
			

			return new SuccessResult<IEnumerable<IResult>>(errors);
		}

		#region IPublishHandler

		/// <summary>
		/// Publishes the given message to all end points. Overrides broadcast configuration.
		/// </summary>
		/// <typeparam name="T">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be published.</param>
		/// <returns>Returns <see cref="IResult{T}"/> indicating success or failure. And if exists a result message.</returns>
		public IResult<T> Publish<T>(T message) where T : class, IDataTransportType
		{
			return Publish(message, false);
		}

		/// <summary>
		/// Publishes the given message to all end points. Overrides broadcast configuration.
		/// </summary>
		/// <typeparam name="T">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be published.</param>
		/// <param name="onlyIfChanged">Check for data change before sending to RTIDDS.</param>
		/// <returns>Returns <see cref="IResult{T}"/> indicating success or failure. And if exists a result message.</returns>
		public IResult<T> Publish<T>(T message, bool onlyIfChanged) where T : class, IDataTransportType
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			Ensure.That(message, "message").IsNotNull();
			if (!CheckGuard(typeof(T), out var result))
				return new ErrorResult<T>(result);

			lock (_syncRoot)
			{
				// The lambda captures the message reference, so changes made to the object before
				// BulkPublish are what gets sent.
				_bulkCache.Add(() => _publishHandler.Publish(message, onlyIfChanged));
			}

			return new SuccessResult<T>(message);
		}

		/// <summary>
		/// Publishes the given message to all end points. Overrides broadcast configuration.
		/// </summary>
		/// <param name="message">Transport message that should be published.</param>
		/// <returns>Returns <see cref="IResult"/> indicating success or failure.</returns>
		public IResult Publish(IDataTransportType message)
		{
			return Publish(message, false);
		}

		/// <summary>
		/// Publishes the given message to all end points. Overrides broadcast configuration.
		/// </summary>
		/// <param name="message">Transport message that should be published.</param>
		/// <param name="onlyIfChanged">Check for data change before sending to RTIDDS.</param>
		/// <returns>Returns <see cref="IResult"/> indicating success or failure.</returns>
		public IResult Publish(IDataTransportType message, bool onlyIfChanged)
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			// Unlike the generic overloads, a null message here throws ArgumentNullException
			// instead of going through EnsureThat.
			if (message == null) { throw new ArgumentNullException("Parameter message could not be null."); }
			// The runtime type is checked, so a derived message type must be registered itself,
			// not only its base.
			if (!CheckGuard(message.GetType(), out var result))
				return result;

			lock (_syncRoot)
			{
				_bulkCache.Add(() => _publishHandler.Publish(message, onlyIfChanged));
			}

			return new SuccessResult();
		}

		/// <summary>
		/// Removes the given message from all end points because it is no longer valid.
		/// </summary>
		/// <typeparam name="T">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be removed.</param>
		/// <returns>Returns <see cref="IResult"/> indicating success or failure.</returns>
		public IResult<T> Remove<T>(T message) where T : class, IDataTransportType
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			Ensure.That(message, "message").IsNotNull();
			if (!CheckGuard(typeof(T), out var result))
				return new ErrorResult<T>(result);

			lock (_syncRoot)
			{
				_bulkCache.Add(() => _publishHandler.Remove(message));
			}

			return new SuccessResult<T>(message);
		}

		/// <summary>
		/// Removes the given message from all end points because it is no longer valid.
		/// </summary>
		/// <param name="message">Transport message that should be removed.</param>
		/// <returns>Returns <see cref="IResult"/> indicating success or failure.</returns>
		public IResult Remove(IDataTransportType message)
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			if (message == null) { throw new ArgumentNullException("Parameter message could not be null."); }
			if (!CheckGuard(message.GetType(), out var result))
				return result;

			lock (_syncRoot)
			{
				_bulkCache.Add(() => _publishHandler.Remove(message));
			}

			return new SuccessResult();
		}

		/// <summary>
		/// Adds or updates the given message at all end points. If the message does not exist at an end point it will be added, otherwise it will be updated.
		/// </summary>
		/// <typeparam name="TMessage">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be added or updated.</param>
		/// <param name="updateDelegate">Action that updates the message.</param>
		/// <returns>Returns <see cref="IResult{TMessage}"/> indicating success or failure.</returns>
		public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType
		{
			return AddOrUpdate<TMessage>(message, updateDelegate, false);
		}

		/// <summary>
		/// Adds or updates the given message at all end points. If the message does not exist at an end point it will be added, otherwise it will be updated.
		/// </summary>
		/// <typeparam name="TMessage">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be added or updated.</param>
		/// <param name="updateDelegate">Action that updates the message.</param>
		/// <param name="onlyIfChanged">Check for data change before sending to RTIDDS.</param>
		/// <returns>Returns <see cref="IResult{TMessage}"/> indicating success or failure.</returns>
		public IResult<TMessage> AddOrUpdate<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged)
			where TMessage : class, IDataTransportType
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			Ensure.That(message, "message").IsNotNull();
			if (!CheckGuard(typeof(TMessage), out var result))
				return new ErrorResult<TMessage>(result);

			lock (_syncRoot)
			{
				// The update delegate is not called now; it runs only when BulkPublish replays the
				// cache.
				_bulkCache.Add(() => _publishHandler.AddOrUpdate(message, updateDelegate, onlyIfChanged));
			}

			return new SuccessResult<TMessage>(message);
		}

		/// <summary>
		/// Updates the given message at all end points.
		/// </summary>
		/// <typeparam name="TMessage">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be updated.</param>
		/// <param name="updateDelegate">Action that updates the message.</param>
		/// <returns>Returns <see cref="IResult{TMessage}"/> indicating success or failure.</returns>
		public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate) where TMessage : class, IDataTransportType
		{
			return Update<TMessage>(message, updateDelegate, false);
		}

		/// <summary>
		/// Updates the given message at all end points.
		/// </summary>
		/// <typeparam name="TMessage">Type of the transport type.</typeparam>
		/// <param name="message">Transport message that should be updated.</param>
		/// <param name="updateDelegate">Action that updates the message.</param>
		/// <param name="onlyIfChanged">Check for data change before sending to RTIDDS.</param>
		/// <returns>Returns <see cref="IResult{TMessage}"/> indicating success or failure.</returns>
		public IResult<TMessage> Update<TMessage>(TMessage message, Action<TMessage> updateDelegate, bool onlyIfChanged) where TMessage : class, IDataTransportType
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			Ensure.That(message, "message").IsNotNull();
			if (!CheckGuard(typeof(TMessage), out var result))
				return new ErrorResult<TMessage>(result);

			lock (_syncRoot)
			{
				_bulkCache.Add(() => _publishHandler.Update(message, updateDelegate, onlyIfChanged));
			}

			return new SuccessResult<TMessage>(message);
		}

		/// <summary>
		/// Checks if a publisher for this transport type exists.
		/// </summary>
		/// <param name="transportType">Type of the transport type.</param>
		/// <returns>Returns true if a publisher exists otherwise false.</returns>
		public bool HasPublisher(Type transportType)
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			return _publishHandler.HasPublisher(transportType);
		}
		#endregion

		#region IBulkOperation

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Disposing an open batch cancels it first, then drops the cache, so any call after
		/// Dispose that touches the cache fails.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (!_isCommitted && !_isReverted)
					Cancel();

				lock (_syncRoot)
				{
					_bulkCache = null;
				}
			}
		}

		/// <summary>
		/// Flags are set without the lock; CheckGuard reads them outside the lock too, so a request
		/// racing with this call may still be queued or rejected.
		/// </summary>
		public IResult<IEnumerable<IResult>> BulkPublish()
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			_isCommitting = true;
			// Running on the thread pool and blocking on Result means the coherent-set monitor is
			// entered and left on one pool thread, not on the caller's thread.
			var result = Task.Run(() => DoPublish()).Result;
			// The batch counts as committed even when DoPublish failed, so it can never be retried
			// or cancelled afterwards.
			_isCommitted = true;
			_isCommitting = false;
			return result;
		}

		public IResult Cancel()
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			try
			{
				lock (_syncRoot)
				{
					// Clearing is under the lock so no request is added between the clear and the
					// reverted flag; requests arriving after are rejected by CheckGuard.
					_bulkCache.Clear();
				}
				_isReverted = true;
				
				return new SuccessResult();
			}
			catch (Exception ex)
			{
				_loggingApplicationHandler.Error(ex);
				return new ErrorResult(ex.Message);
			}
		}
		#endregion

		#region InternalBulkOperation
		/// <summary>
		/// Must run before any other member; every public method asserts Initialized. The channel
		/// map for the group is read once here and not refreshed.
		/// </summary>
		public void Initialize(IPublishHandler publishHandler, string topicGroupName)
		{
			Ensure.That(publishHandler, "publishHandler").IsNotNull();
			Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
			_publishHandler = publishHandler;
			_availableTopics = _transportChannelManager.GetTransportChannels(topicGroupName);
			Initialized = true;
		}

		public bool Initialized
		{
			get;
			private set;
		}

		#endregion

		#region private

		private bool IsExceptional(Type type)
		{
			// These two types bypass the coherent-set support check in CheckGuard.
			var exceptional = new List<Type> { typeof(Marker), typeof(Heartbeat) };
			Ensure.That(type, "type").IsNotNull();
			return exceptional.Any(p => p == type);
		}
		#endregion
	}
}
