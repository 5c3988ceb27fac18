/*
 * Keeps a live result of a predicate query over an observed indexed list of samples. The first
 * read of ResultSet runs the query and subscribes to the list's collection changes and to every
 * sample's property changes. From then on each added, replaced, removed or edited sample is
 * re-tested and the cached result adjusted, and QueryResultChanged is raised whenever it changes.
 * One lock guards the result and the disposed flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.DataObserving
{
	internal class QueryObserver<T> : IQueryObserver<T> where T : IDataTransportType
	{
		private readonly object _syncRoot = new object();

		private IObservingSampleIndexedList _source;
		/// <summary>
		/// Null until the first ResultSet read runs the query, and set back to null on disposal.
		/// </summary>
		private IList<T> _queryResult;
		private readonly Expression<Func<T, bool>> _predicate;
		/// <summary>
		/// Compiled once so that events can test single samples cheaply; _predicate itself is kept
		/// for the indexed query, for logging and for ExpressionEquals.
		/// </summary>
		private readonly Func<T, bool> _compiledPredicate;
		private bool _isDisposed;
		private readonly ILoggingApplicationHandler _loggingApplicationHandler;
		private IExecutionPlan _executionPlan;

		public event EventHandler QueryResultChanged;

		public QueryObserver(IObservingSampleIndexedList source, Expression<Func<T, bool>> predicate, ILoggingApplicationHandler loggingApplicationHandler)
		{
			_source = source;
			_predicate = predicate;
			_compiledPredicate = predicate.Compile();
			_loggingApplicationHandler = loggingApplicationHandler;
		}

		private void ExecuteQuery()
		{
			lock (_syncRoot)
			{
				// Subscribing inside the lock means a collection change that arrives during the
				// query waits for the lock and then updates the finished result.
				_source.CollectionChanged += SourceOnCollectionChanged;
				_queryResult = ((IIndexedList<T>)_source).Where(_predicate, out var plan).ToList();
				_executionPlan = plan;
				// Handlers go on every source sample, not only matches, so a sample that starts to
				// satisfy the predicate after an edit can join the result.
				AttachPropertyChanged((IEnumerable<T>)_source);
			}
		}

		/// <summary>
		/// Watches each sample of the source for property changes; detaching first keeps a single
		/// handler per sample.
		/// </summary>
		private void AttachPropertyChanged(IEnumerable<T> items)
		{
			foreach (var item in items.OfType<INotifyPropertyChanged>())
			{
				item.PropertyChanged -= ItemOnPropertyChanged;
				item.PropertyChanged += ItemOnPropertyChanged;
			}
		}

		private void DetachPropertyChanged(IEnumerable<T> items)
		{
			foreach (var item in items.OfType<INotifyPropertyChanged>())
				item.PropertyChanged -= ItemOnPropertyChanged;
		}

		private void RaiseQueryResultChanged(object c = null)
		{
			_loggingApplicationHandler.Info($"Query Result in Type {typeof(T).Name} condition : {_predicate} changed. Current Result Count {_queryResult?.Count}");


			QueryResultChanged?.Invoke(this, EventArgs.Empty);
		}

		private void ItemOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The sender must be a T; the predicate runs outside the lock, so a slow predicate
			// does not hold up other updates.
			var sampleObject = (T)sender;

			var satifiesCondition = _compiledPredicate(sampleObject);

			var resultChanged = false;

			lock (_syncRoot)
			{
				if (_isDisposed)
					return;

				if (!satifiesCondition && QueryResultContainsItem(sampleObject))
				{
					_queryResult.Remove(sampleObject);
					resultChanged = true;
				}
				else if (satifiesCondition && !QueryResultContainsItem(sampleObject))
				{
					_queryResult.Add(sampleObject);
					resultChanged = true;
				}
			}

			// Raised on a thread pool thread here, whereas collection changes raise it on the
			// notifying thread; the optional parameter lets the method serve as a WaitCallback.
			if (resultChanged)
				ThreadPool.QueueUserWorkItem(RaiseQueryResultChanged);
		}

		private bool QueryResultContainsItem(T item)
		{
			// The lock is re-entrant, so callers that already hold _syncRoot can call this.
			lock (_syncRoot)
			{
				return !_isDisposed && _queryResult.Contains(item);
			}
		}

		/// <summary>
		/// Adds each new sample that satisfies the predicate and is not yet in the result, and
		/// returns true if any was added; after disposal it returns false.
		/// </summary>
		private bool CheckIfNewItemsWouldBeAffected(IEnumerable<T> newItems)
		{
			var resultChanged = false;

			lock (_syncRoot)
			{
				if (_isDisposed)
					return false;

				var filteredItems = newItems.Where(_compiledPredicate);

				foreach (var item in filteredItems)
				{
					if (!QueryResultContainsItem(item))
					{
						_queryResult.Add(item);
						resultChanged = true;
					}
				}
			}

			return resultChanged;
		}

		/// <summary>
		/// Drops the removed samples from the result and returns true if any of them was in it.
		/// </summary>
		private bool CheckIfQueryResultContainsRemovedElements(IEnumerable<T> removedElements)
		{
			lock (_syncRoot)
			{
				if (_isDisposed)
					return false;

				var resultChanged = false;

				foreach (var item in removedElements)
				{
					if (QueryResultContainsItem(item))
					{
						_queryResult.Remove(item);
						resultChanged = true;
					}
				}

				return resultChanged;
			}
		}

		private void SourceOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					AttachPropertyChanged(e.NewItems.OfType<T>());
					var result = CheckIfNewItemsWouldBeAffected(e.NewItems.OfType<T>());
					if (result)
						RaiseQueryResultChanged();
					break;
				case NotifyCollectionChangedAction.Replace:

					DetachPropertyChanged(e.OldItems.OfType<T>());
					AttachPropertyChanged(e.NewItems.OfType<T>());
					var change1 = CheckIfQueryResultContainsRemovedElements(e.OldItems.OfType<T>());
					var change2 = CheckIfNewItemsWouldBeAffected(e.NewItems.OfType<T>());

					if (change1 || change2)
						RaiseQueryResultChanged();
					break;
				case NotifyCollectionChangedAction.Remove:
					DetachPropertyChanged(e.OldItems.OfType<T>());
					var elementsHaveBeenRemoved = CheckIfQueryResultContainsRemovedElements(e.OldItems.OfType<T>());
					if (elementsHaveBeenRemoved)
						RaiseQueryResultChanged();
					break;
				case NotifyCollectionChangedAction.Reset:
					lock (_syncRoot)
					{
						// Reset only empties the result and does not re-run the query, so samples
						// come back only through later adds or property changes.
						_queryResult.Clear();
					}

					RaiseQueryResultChanged();
					break;
			}
		}

		public bool ExpressionEquals(Expression<Func<T, bool>> predicate)
		{
			// Compares the expressions' printed text, not their structure or any captured values.
			return predicate.ToString() == _predicate.ToString();
		}

		public override string ToString()
		{
			lock (_syncRoot)
			{
				return $"Query for Type {typeof(T).Name} Condition {_predicate} Result Count: {_queryResult?.Count ?? 0}";
			}
		}

		#region IDisposable
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Dispose(false) does nothing; only the explicit Dispose path unhooks the events.
			if (!disposing)
				return;
			
			lock (_syncRoot)
			{
				if (_isDisposed)
					return;

				_source.CollectionChanged -= SourceOnCollectionChanged;
				// Removes property handlers from the samples still in the source; samples that
				// left earlier were already detached by the Remove and Replace cases.
				DetachPropertyChanged((IEnumerable<T>)_source);
				_source = null;
				_queryResult = null;
				_isDisposed = true;
			}
		}

		#endregion

		#region Properties
		public Type ItemType => typeof(T);

		public IExecutionPlan UsedExecutionPlan => _executionPlan;

		public IEnumerable<T> ResultSet
		{
			get
			{
				lock (_syncRoot)
				{
					if (_isDisposed)
						return Enumerable.Empty<T>();
					else
					{
						if (_queryResult == null)
							ExecuteQuery();

						// A copy is handed out so callers can enumerate it while events keep
						// changing the result.
						var result = new List<T>(_queryResult);

						return result;
					}
				}
			}
		}
		#endregion
	}
}
