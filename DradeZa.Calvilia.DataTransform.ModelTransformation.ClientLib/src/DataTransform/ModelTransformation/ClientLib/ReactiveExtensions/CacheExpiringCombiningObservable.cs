/*
 * Joins two streams of keyed add and remove notifications into one stream of add and remove
 * notifications for combined results. Each incoming item is keyed by its side's selector and
 * stored in that side's dictionary; when the other dictionary holds the same key, the pair goes
 * through the result selector and an Add or Remove is pushed through the internal subject to
 * subscribers. Replacing an item under an existing key emits Remove for the old pair before Add
 * for the new one, so subscribers can mirror the set of live pairings. Both sources share one
 * lock, and any failure or either source's completion ends the output and drops both
 * subscriptions.
 */
#nullable enable

using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions
{
	/// <summary>
	/// The sources are subscribed in the constructor, so notifications can arrive before any
	/// observer subscribes; those still update the caches, but their results reach no one because
	/// the subject does not replay.
	/// </summary>
	public class CacheExpiringCombiningObservable<T1, T2, TKey, TResult>
		: IObservable<ItemizedCollectionChangedEventArgs<TResult>>, IDisposable
	{
		/// <summary>
		/// Latest item per key from each source; an entry leaves only when a Remove notification
		/// arrives for its key.
		/// </summary>
		private readonly ConcurrentDictionary<TKey, T1> _firstCache;
		private readonly ConcurrentDictionary<TKey, T2> _secondCache;

		private readonly Func<T2, TKey> _secondKeySelector;
		private readonly Func<T1, T2, TResult> _resultSelector;
		private readonly Func<T1, TKey> _firstKeySelector;
		private readonly Subject<ItemizedCollectionChangedEventArgs<TResult>> _observableImplementation;

		/// <summary>
		/// Set to null by DisposeSubscriptions so that a second call, from Dispose after completion
		/// for example, does not dispose again.
		/// </summary>
		private IDisposable? _firstSubscription;
		private IDisposable? _secondSubscription;

		public CacheExpiringCombiningObservable(
			IObservable<ItemizedCollectionChangedEventArgs<T1>> first,
			IObservable<ItemizedCollectionChangedEventArgs<T2>> second,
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

			// Each selector is wrapped so that its exception surfaces as an
			// InvalidOperationException naming the failing selector, with the original as inner
			// exception; the handlers below then pass it to subscribers through OnError.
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

			_observableImplementation = new Subject<ItemizedCollectionChangedEventArgs<TResult>>();
			// Synchronize with one shared gate lets only one notification from either source run
			// at a time, so reading one cache and updating the other cannot interleave with the
			// other side's handler.
			var gate = new object();
			// Exceptions thrown while updating a cache, including wrapped selector failures and
			// unsupported actions, are routed to OnError instead of escaping into the source.
			_firstSubscription = first.Synchronize(gate).Subscribe(
				item => { try { UpdateFirstCache(item); } catch(Exception e) { OnError(e); } },
				OnError,
				OnCompleted);
			_secondSubscription = second.Synchronize(gate).Subscribe(
				item => { try { UpdateSecondCache(item); } catch(Exception e) { OnError(e); } },
				OnError,
				OnCompleted);
		}

		/// <summary>
		/// An error from either source, or from a handler, is forwarded and both subscriptions are
		/// dropped, so one failing side ends the combined stream.
		/// </summary>
		private void OnError(Exception error)
		{
			_observableImplementation.OnError(error);

			DisposeSubscriptions();
		}

		/// <summary>
		/// Completion of either source completes the output, even while the other source is still
		/// active.
		/// </summary>
		private void OnCompleted()
		{
			_observableImplementation.OnCompleted();

			DisposeSubscriptions();
		}

		private void DisposeSubscriptions()
		{
			_firstSubscription?.Dispose();
			_firstSubscription = null;
			_secondSubscription?.Dispose();
			_secondSubscription = null;
		}

		private void UpdateSecondCache(ItemizedCollectionChangedEventArgs<T2> instance)
		{
			var key = _secondKeySelector(instance.Item);
			// The partner is looked up before this side's cache changes and decides whether
			// anything is emitted; without a partner the item is only cached, and its Add appears
			// later when an item with the same key arrives on the first source.
			var tryGetValueReturnValue =  _firstCache.TryGetValue(key, out var firstItem);
			T2? previousItem;
			bool previousItemFound;


			switch(instance.ItemAction)
			{
				case CollectionChangeAction.Add:
					previousItemFound = false;
					previousItem = default;
					// The update callback runs only when the key is already cached, recording the
					// replaced item so its old pairing can be retracted. Example: the first cache
					// holds A and the second holds B, both under key 7; an Add of B2 with key 7
					// emits Remove of select(A, B), then Add of select(A, B2).
					var newItem = _secondCache.AddOrUpdate(
						key,
						instance.Item,
						(theKey, previousInstance) =>
						{
							previousItem = previousInstance;
							previousItemFound = true;
							return instance.Item;
						});

					// Cache was modified, we have to notify subscribers...
					if(tryGetValueReturnValue)
					{
						if(previousItemFound)
						{
							// The key was already in, the item has swapped place.
							var resultRemove = _resultSelector(firstItem!, previousItem!);
							_observableImplementation.OnNext(
								new ItemizedCollectionChangedEventArgs<TResult>(
									CollectionChangeAction.Remove,
									resultRemove));
						}

						var resultAdd = _resultSelector(firstItem!, newItem);
						_observableImplementation.OnNext(
							new ItemizedCollectionChangedEventArgs<TResult>(
								CollectionChangeAction.Add,
								resultAdd));
					}
					break;

				case CollectionChangeAction.Remove:
					// The pair is rebuilt from the cached item rather than the incoming one, so
					// the Remove carries the same result that was added earlier; a Remove for a
					// key that is not cached emits nothing.
					if(_secondCache.TryRemove(key, out var removedItem))
					{
						// An item was removed...
						if(tryGetValueReturnValue)
						{
							// We had the other item, we need to notify that the combination is no longer there...
							var resultRemove = _resultSelector(firstItem!, removedItem!);
							_observableImplementation.OnNext(
								new ItemizedCollectionChangedEventArgs<TResult>(
									CollectionChangeAction.Remove,
									resultRemove));
						}
					}
					break;
				// Actions other than Add and Remove throw; the constructor's handler turns this
				// into OnError, which ends the stream.
				default:
					throw new InvalidOperationException("The action sent by underlying IObservable is not supported");
			}
		}

		/// <summary>
		/// Same steps as UpdateSecondCache with the roles swapped; the first source's item always
		/// goes into the result selector as its first argument, on both sides.
		/// </summary>
		private void UpdateFirstCache(ItemizedCollectionChangedEventArgs<T1> instance)
		{
			var key = _firstKeySelector(instance.Item);
			var tryGetValueReturnValue =  _secondCache.TryGetValue(key, out var secondItem);
			T1? previousItem;
			bool previousItemFound;

			switch(instance.ItemAction)
			{
				case CollectionChangeAction.Add:
					previousItem = default;
					previousItemFound = false;
					var newItem = _firstCache.AddOrUpdate(
						key,
						instance.Item,
						(theKey, previousInstance) =>
						{
							previousItem = previousInstance;
							previousItemFound = true;
							return instance.Item;
						});

					// Cache was modified, we have to notify subscribers...
					if(tryGetValueReturnValue)
					{
						if(previousItemFound)
						{
							// The key was already in, the item has swapped place.
							var resultRemove = _resultSelector(previousItem!, secondItem!);
							_observableImplementation.OnNext(
								new ItemizedCollectionChangedEventArgs<TResult>(
									CollectionChangeAction.Remove,
									resultRemove));
						}

						// Cache was modified, we have to notify subscribers...
						var resultAdd = _resultSelector(newItem!, secondItem!);
						_observableImplementation.OnNext(
							new ItemizedCollectionChangedEventArgs<TResult>(
								CollectionChangeAction.Add,
								resultAdd));
					}
					break;

				case CollectionChangeAction.Remove:
					if(_firstCache.TryRemove(key, out var removedItem))
					{
						// An item was removed...
						if(tryGetValueReturnValue)
						{
							// We had the other item, we need to notify that the combination is no longer there...
							var resultRemove = _resultSelector(removedItem!, secondItem!);
							_observableImplementation.OnNext(
								new ItemizedCollectionChangedEventArgs<TResult>(
									CollectionChangeAction.Remove,
									resultRemove));
						}
					}
					break;

				default:
					throw new InvalidOperationException("The action sent by underlying IObservable is not supported");
			}
		}

		/// <summary>
		///     Subscribes an observer to the <see cref="CacheExpiringCombiningObservable{T1,T2,TKey,TResult}" /> .
		/// </summary>
		/// <param name="observer">Observer to subscribe.</param>
		/// <returns>
		///     <see cref="IDisposable" /> token whose Dispose method can be used to unsubscribe the observer from the
		///     <see cref="CacheExpiringCombiningObservable{T1,T2,TKey,TResult}" /> .
		/// </returns>
		/// <exception cref="ArgumentNullException">observer is null.</exception>
		public IDisposable Subscribe(IObserver<ItemizedCollectionChangedEventArgs<TResult>> observer)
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
				// The subject is disposed before the source subscriptions, and the caches are left
				// as they are.
				_observableImplementation.Dispose();
				DisposeSubscriptions();
			}
		}
	}
}
