using System;
using System.Collections.Specialized;
using System.Reactive;
using System.Reactive.Linq;

using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions
{
    public static class RxExtensions
    {
        /// <summary>
        /// Creates a temporal join operation:
        /// Streams from two sources are bound with a database operation-like "Join". Unlike a traditional join operation, combinations of data
        /// elements from the left source will happen with new elements from the right source, and vice-versa  - this is possible because RX queries 
        /// are not executed on a closed data set, but rather on observable elements  left sources (which are databases with elements created and 
        /// deleted at will, which is prototypical domain for rx).
        /// </summary>
        /// <typeparam name="TLeft">Type of left source elements</typeparam>
        /// <typeparam name="TRight">Type of right source elements</typeparam>
        /// <typeparam name="TResult">Type of result elements</typeparam>
        /// <param name="left">Left source, also addressed as "outer" sequence</param>
        /// <param name="right">Right source, also addressed as "inner" sequence</param>
        /// <param name="resultSelector">Cotains the logic of joing two elements into one result element (called for every combination betwen left and right elements)</param>
        /// <returns>the transformed observable stream</returns>
        /// <exception cref="Exception">the subscription can not be completed by any means</exception>
        public static IObservable<TResult> Join<TLeft, TRight, TResult>(this IObservable<TLeft> left, IObservable<TRight> right,
            Func<TLeft, TRight, TResult> resultSelector)
        {
            Guard.ArgumentNotNull(left, nameof(left));
            Guard.ArgumentNotNull(right, nameof(right));
            Guard.ArgumentNotNull(resultSelector, nameof(resultSelector));

            // Wraps selector failures in an InvalidOperationException and keeps the original as
            // the inner exception, so the error surfaces through the joined stream.
            Func<TLeft, TRight, TResult> wrappedResultFunc = (l, r) =>
            {
                try
                {
                    return resultSelector(l, r);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("The execution of the 'resultSelector' function has caused an exception to be thrown.", ex);
                }
            };

            // Duration selectors that never end keep every element open for good. Every left
            // element is paired with every past and future right element: 2 lefts and 3 rights
            // give 6 results. Memory grows with both streams and is never released.
            return left.Join(right, l => Observable.Never<Unit>(), r => Observable.Never<Unit>(), wrappedResultFunc);
        }

        /// <summary>
        /// Combines two instances of <see cref="IObservable{T}"/> the same way as Rx 'Join'.
        /// <para>
        /// Depending on the nature of streams being attached, events of one stream might not be propagated to subscribers
        /// because a counterpart is not available at the moment. 
        /// </para>
        /// <para>
        /// This dependency is caused by the 5th argument of 'Observable.Join', which defines a moment when an event ont
        /// one stream is dropped. This dependency must be in sync with the nature of streams. 
        /// </para>
        /// </summary>
        public static IObservable<TResult> Combine<T1, T2, TKey, TResult>(this IObservable<T1> first, IObservable<T2> second,
            Func<T1, TKey> firstKeySelector, Func<T2, TKey> secondKeySelector, Func<T1, T2, TResult> resultSelector)
        {
            Guard.ArgumentNotNull(first, nameof(first));
            Guard.ArgumentNotNull(second, nameof(second));
            Guard.ArgumentNotNull(firstKeySelector, nameof(firstKeySelector));
            Guard.ArgumentNotNull(secondKeySelector, nameof(secondKeySelector));
            Guard.ArgumentNotNull(resultSelector, nameof(resultSelector));

            // Unlike Join, pairing here is by key. The CombiningObservable decides how long
            // unmatched elements stay pending.
            return new CombiningObservable<T1, T2, TKey, TResult>(first, second, firstKeySelector, secondKeySelector, resultSelector);
        }

        /// <summary>
        /// An extension of standard <see cref="Combine{T1,T2,TKey,TResult}(IObservable{T1},IObservable{T2},Func{T1,TKey},Func{T2,TKey},Func{T1,T2,TResult})"/>
        /// that defines a timespan for cache of the second stream.
        /// </summary>
        public static IObservable<ItemizedCollectionChangedEventArgs<TResult>> Combine<T1, T2, TKey, TResult>(this IObservable<ItemizedCollectionChangedEventArgs<T1>> first,
            IObservable<ItemizedCollectionChangedEventArgs<T2>> second, Func<T1, TKey> firstKeySelector, Func<T2, TKey> secondKeySelector,
            Func<T1, T2, TResult> resultSelector)
        {
            Guard.ArgumentNotNull(first, nameof(first));
            Guard.ArgumentNotNull(second, nameof(second));
            Guard.ArgumentNotNull(firstKeySelector, nameof(firstKeySelector));
            Guard.ArgumentNotNull(secondKeySelector, nameof(secondKeySelector));
            Guard.ArgumentNotNull(resultSelector, nameof(resultSelector));

            // Same argument checks as the plain overload, but expiry of cached second-stream
            // elements is left to CacheExpiringCombiningObservable.
            return new CacheExpiringCombiningObservable<T1, T2, TKey, TResult>(first, second, firstKeySelector, secondKeySelector, resultSelector);
        }

        /// <summary>
        /// Transforms an <see cref="INotifyCollectionChanged"/> into an observable stream that supports multiple subsribers at the same 
        /// time. Triggered events are of type <see cref="ItemizedCollectionChangedEventArgs{T}"/>
        /// </summary>
        public static IObservable<ItemizedCollectionChangedEventArgs<T>> ToObservable<T, TCollection>(this TCollection underlyingCollection)
            where TCollection : INotifyCollectionChanged, System.Collections.Generic.IEnumerable<T>
        {
            // Each call builds a new wrapper with its own event handler and snapshot; two calls on
            // one collection do not share state.
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));

            return new NotifyCollectionChangedObservable<T, TCollection>(underlyingCollection);
        }
    }
}
