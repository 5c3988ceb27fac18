/*
 * Pairs items from two streams by key and emits a combined result each time either side delivers
 * an item whose key the other side already holds. Each side keeps only the latest item per key,
 * and entries are never removed, so a new item on one side pairs with whatever the other side last
 * sent under that key. Errors, selector failures and completion of either source end the output
 * stream and drop both subscriptions.
 */
#nullable enable

using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Subjects;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions
{
	/// <summary>
	/// Example: first sends A with key 1 and nothing is emitted; second sends B with key 1 and
	/// select(A, B) is emitted; first sends A2 with key 1, which replaces A, and select(A2, B) is
	/// emitted; second sends C with key 2 and nothing is emitted.
	/// </summary>
	public class CombiningObservable<T1, T2, TKey, TResult> : IObservable<TResult>, IDisposable
	{
		private readonly ConcurrentDictionary<TKey, T1> _firstCache;
		private readonly ConcurrentDictionary<TKey, T2> _secondCache;

		private readonly Func<T2, TKey> _secondKeySelector;
		private readonly Func<T1, T2, TResult> _resultSelector;
		private readonly Func<T1, TKey> _firstKeySelector;
		private readonly Subject<TResult> _observableImplementation;

		private IDisposable? _firstSubscription;
		private IDisposable? _secondSubscription;

		public CombiningObservable(
			IObservable<T1> first,
			IObservable<T2> second,
			Func<T1, TKey> firstKeySelector,
			Func<T2, TKey> secondKeySelector,
			Func<T1, T2, TResult> resultSelector)
		{
			Guard.ArgumentNotNull(first, nameof(first));
			Guard.ArgumentNotNull(second, nameof(second));
			Guard.ArgumentNotNull(firstKeySelector, nameof(firstKeySelector));
			Guard.ArgumentNotNull(secondKeySelector, nameof(secondKeySelector));
			Guard.ArgumentNotNull(resultSelector, nameof(resultSelector));

			_firstCache = new ConcurrentDictionary<TKey, T1>();
			_secondCache = new ConcurrentDictionary<TKey, T2>();

			// Selector failures are rethrown as InvalidOperationException with the original as
			// inner exception and reach subscribers through OnError.
			_firstKeySelector = firstSample =>
			{
				try
				{
					return firstKeySelector(firstSample);
				}
				catch(Exception e)
				{
					throw new InvalidOperationException(
						"The execution of the 'firstKeySelector' function has caused an exception to be thrown.",
						e);
				}
			};

			_secondKeySelector = secondSample =>
			{
				try
				{
					return secondKeySelector(secondSample);
				}
				catch(Exception e)
				{
					throw new InvalidOperationException(
						"The execution of the 'secondKeySelector' function has caused an exception to be thrown.",
						e);
				}
			};

			_resultSelector = (firstSample, secondSample) =>
			{
				try
				{
					return resultSelector(firstSample, secondSample);
				}
				catch(Exception e)
				{
					throw new InvalidOperationException(
						"The execution of the 'resultSelector' function has caused an exception to be thrown.",
						e);
				}
			};

			_observableImplementation = new Subject<TResult>();
			// Unlike CacheExpiringCombiningObservable, the two sources are subscribed without a
			// shared gate, so each handler runs on whatever thread its source notifies on.
			_firstSubscription = first.Subscribe(
				item => { try { UpdateFirstCache(item); } catch(Exception e) { OnError(e); } },
				OnError,
				OnCompleted);
			_secondSubscription = second.Subscribe(
				item => { try { UpdateSecondCache(item); } catch(Exception e) { OnError(e); } },
				OnError,
				OnCompleted);
		}

		/// <summary>
		/// Completion of either source completes the output, even while the other is still
		/// producing.
		/// </summary>
		private void OnCompleted()
		{
			_observableImplementation.OnCompleted();

			DisposeSubscriptions();
		}

		private void OnError(Exception error)
		{
			_observableImplementation.OnError(error);

			DisposeSubscriptions();
		}

		/// <summary>
		/// The fields are set to null so later calls, such as from Dispose, do nothing.
		/// </summary>
		private void DisposeSubscriptions()
		{
			_firstSubscription?.Dispose();
			_firstSubscription = null;
			_secondSubscription?.Dispose();
			_secondSubscription = null;
		}

		private void UpdateSecondCache(T2 instance)
		{
			// Cache the value
			var key = _secondKeySelector(instance);
			// The update callback discards the previous value, so the latest item for a key always
			// wins.
			_secondCache.AddOrUpdate(
				key,
				instance,
				(theKey, previousInstance) => instance);

			// If we have something to produce a result with, do it
			if(_firstCache.TryGetValue(key, out var firstItem))
			{
				// A result is emitted for every arrival that finds a partner, even when the same
				// pair was emitted before.
				var result = _resultSelector(firstItem, instance);
				_observableImplementation.OnNext(result);
			}
		}

		private void UpdateFirstCache(T1 instance)
		{
			// Cache the value
			var key = _firstKeySelector(instance);
			_firstCache.AddOrUpdate(
				key,
				instance,
				(theKey, previousInstance) => instance);

			// If we have something to produce a result with, do it
			if(_secondCache.TryGetValue(key, out var secondItem))
			{
				var result = _resultSelector(instance, secondItem);
				_observableImplementation.OnNext(result);
			}
		}

		/// <summary>
		///     Subscribes an observer to the <see cref="CombiningObservable{T1,T2,TKey,TResult}" /> .
		/// </summary>
		/// <param name="observer">Observer to subscribe.</param>
		/// <returns>
		///     <see cref="IDisposable" /> token whose Dispose method can be used to unsubscribe the observer from the
		///     <see cref="CombiningObservable{T1,T2,TKey,TResult}" /> .
		/// </returns>
		/// <exception cref="ArgumentNullException">observer is null.</exception>
		public IDisposable Subscribe(IObserver<TResult> observer)
		{
			return _observableImplementation.Subscribe(observer);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		[SuppressMessage(
			"Microsoft.Usage",
			"CA1816:CallGCSuppressFinalizeCorrectly",
			Justification = "Follow the base Dispose( boolean ) pattern")]
		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				// The subject is disposed before the sources are unsubscribed; cached items stay
				// in the dictionaries.
				_observableImplementation.Dispose();
				DisposeSubscriptions();
			}
		}
	}
}
