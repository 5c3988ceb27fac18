using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Subjects;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions
{
    /// <summary>
    /// An observable wrapper for collections that implement <see cref="INotifyCollectionChanged"/> in such a way that
    /// multiple subscribers are supported. It provides <see cref="ItemizedCollectionChangedEventArgs{T}"/> via <see cref="Subscribe"/>.
    /// </summary>
    /// <typeparam name="T">The items type</typeparam>
    /// <typeparam name="TCollection">The collection type</typeparam>
    public class NotifyCollectionChangedObservable<T, TCollection> : IObservable<ItemizedCollectionChangedEventArgs<T>>, IDisposable where
        TCollection : INotifyCollectionChanged, System.Collections.Generic.IEnumerable<T>
    {
        /// <summary>
        /// Kept so a Reset can re-read the full contents; the event arguments of a Reset carry no
        /// items.
        /// </summary>
        private readonly TCollection _underlyingCollection;
        private readonly Subject<ItemizedCollectionChangedEventArgs<T>> _observableImplementation;

        /// <summary>
        /// Snapshot of the items already announced, taken at construction. On Reset every cached
        /// item gets a Remove before the new contents get an Add, so subscribers can rebuild their
        /// state.
        /// </summary>
        private readonly System.Collections.Generic.List<T> _cache;

        /// <summary>
        /// Creates a new <see cref="NotifyCollectionChangedObservable{T, TCollection}"/> instance for an already existing collection.
        /// </summary>
        /// <param name="underlyingCollection">The collection that shall be observed</param>
        public NotifyCollectionChangedObservable(TCollection underlyingCollection)
        {
            // a lot of the code (especially reset support) depends on a non-null collection
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));

            _underlyingCollection = underlyingCollection;
            _observableImplementation = new Subject<ItemizedCollectionChangedEventArgs<T>>();
            // Items present before construction are never emitted as Add; a subscriber only sees
            // changes made after it subscribes.
            _cache = underlyingCollection.ToList();

            underlyingCollection.CollectionChanged += UnderlyingCollection_OnCollectionChanged;
        }

        private void UnderlyingCollection_OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Move is not handled, so reordering emits nothing.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                // Replace is handled as a Remove of each old item followed by an Add of each new
                // one. Add and Remove fall through here because whichever item list is null is
                // simply skipped.
                case NotifyCollectionChangedAction.Replace:

                    if (e.OldItems != null)
                    {
                        // OfType drops items that are not T, including null entries, so those are
                        // neither cached nor emitted.
                        foreach (var item in e.OldItems.OfType<T>())
                        {
                            // List.Remove takes only the first equal entry, so if equal items
                            // appear twice, one stays cached.
                            _cache.Remove(item);
                            _observableImplementation.OnNext(new ItemizedCollectionChangedEventArgs<T>(System.ComponentModel.CollectionChangeAction.Remove,
                                item));
                        }
                    }

                    if (e.NewItems != null)
                    {
                        foreach (var item in e.NewItems.OfType<T>())
                        {
                            _cache.Add(item);
                            _observableImplementation.OnNext(new ItemizedCollectionChangedEventArgs<T>(System.ComponentModel.CollectionChangeAction.Add,
                                item));
                        }
                    }

                    break;

                case NotifyCollectionChangedAction.Reset:
                    // Old items are emitted before the cache is cleared. Example: cache {a,b} and
                    // new contents {c} give Remove a, Remove b, Add c.
                    foreach (var item in _cache)
                    {
                        _observableImplementation.OnNext(new ItemizedCollectionChangedEventArgs<T>(System.ComponentModel.CollectionChangeAction.Remove,
                            item));
                    }

                    _cache.Clear();
                    foreach (var item in _underlyingCollection)
                    {
                        _cache.Add(item);
                        _observableImplementation.OnNext(new ItemizedCollectionChangedEventArgs<T>(System.ComponentModel.CollectionChangeAction.Add,
                            item));
                    }

                    break;
            }
        }

        /// <summary>
        /// Subscribes to changes of the underlying collection, provided as <see cref="ItemizedCollectionChangedEventArgs{T}"/> args.
        /// </summary>
        /// <param name="observer">The observer instance</param>
        /// <returns>An <see cref="IDisposable"/> that can be used to End the subscription</returns>
        /// <exception cref="ObjectDisposedException">the object is disposed</exception>
        /// <exception cref="Exception">the subscription can not be completed by any means</exception>
        public IDisposable Subscribe(IObserver<ItemizedCollectionChangedEventArgs<T>> observer)
        {
            // A Subject pushes only events raised after this call; nothing is replayed to late
            // subscribers.
            return _observableImplementation.Subscribe(observer);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The CollectionChanged handler is detached before the subject is disposed, so
                // later collection changes no longer reach the disposed subject.
                _underlyingCollection.CollectionChanged -= UnderlyingCollection_OnCollectionChanged;
                _observableImplementation.Dispose();
            }
        }
    }
}
