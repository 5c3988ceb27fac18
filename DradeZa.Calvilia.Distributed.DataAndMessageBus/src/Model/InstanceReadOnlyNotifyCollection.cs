/*
 * Exposes an InstanceDictionaryBasedNotifyCollection as a read-only notifying collection. It has
 * no mutating members, reads Count and items straight from the wrapped instance, and re-raises the
 * wrapped collection's change events with itself as sender. The constructor subscribes to both
 * events of the wrapped collection, so each change made there reaches this object's listeners
 * synchronously, on the thread that made it. Collection events are rebuilt with item lists
 * filtered to TTransportType, and property events are forwarded only for Count.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using DradeZa.Calvilia.Base.Utility;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    internal class InstanceReadOnlyNotifyCollection<TTransportType> : 
        IReadOnlyNotifyCollection<TTransportType> 
        where TTransportType : IDataTransportType, new()
    {
        private readonly InstanceDictionaryBasedNotifyCollection<TTransportType> _wrappedCollection;

        public InstanceReadOnlyNotifyCollection(InstanceDictionaryBasedNotifyCollection<TTransportType> baseCollection)
        {
            Guard.ArgumentNotNull(baseCollection, nameof(baseCollection));

            this._wrappedCollection = baseCollection;
            // Through these handlers the wrapped collection holds a reference to this wrapper, so
            // the wrapper stays reachable for as long as the wrapped collection is.
            _wrappedCollection.CollectionChanged += this.WrappedCollectionOnCollectionChanged;
            _wrappedCollection.PropertyChanged += WrappedCollectionOnPropertyChanged;
        }

        private void WrappedCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            NotifyCollectionChangedEventArgs newEventArgs = null;

            // NewItems and OldItems are null when the event carries none. OfType also drops null
            // entries and items of other types, so the copied lists can be shorter than the
            // originals.
            var addedItems = notifyCollectionChangedEventArgs.NewItems?.OfType<TTransportType>().ToList();
            var removedItems = notifyCollectionChangedEventArgs.OldItems?.OfType<TTransportType>().ToList();

            switch (notifyCollectionChangedEventArgs.Action)
            {
                // An Add from the wrapped collection carries a single item, which is re-raised
                // here as a one-element list.
                case NotifyCollectionChangedAction.Add:
                {
                    newEventArgs = new NotifyCollectionChangedEventArgs(notifyCollectionChangedEventArgs.Action, addedItems);
                    break;
                }
                // For a Remove of a handle that was not found, the source event holds a default
                // item; if that item is null, OfType leaves an empty list here.
                case NotifyCollectionChangedAction.Remove:
                {
                    newEventArgs = new NotifyCollectionChangedEventArgs(notifyCollectionChangedEventArgs.Action, removedItems);
                    break;
                }
                case NotifyCollectionChangedAction.Replace:
                {
                    // New and old lists are passed in that order to match the (action, newItems,
                    // oldItems) constructor.
                    newEventArgs = new NotifyCollectionChangedEventArgs(notifyCollectionChangedEventArgs.Action, addedItems, removedItems);
                    break;
                }
                case NotifyCollectionChangedAction.Reset:
                {
                    newEventArgs = new NotifyCollectionChangedEventArgs(notifyCollectionChangedEventArgs.Action);
                    break;
                }
                case NotifyCollectionChangedAction.Move:
                {
                    // Move keeps both starting indexes and uses the new items when present,
                    // otherwise the old ones.
                    var changedItems = (IList)addedItems ?? removedItems;
                    newEventArgs = new NotifyCollectionChangedEventArgs(notifyCollectionChangedEventArgs.Action, changedItems, notifyCollectionChangedEventArgs.NewStartingIndex, notifyCollectionChangedEventArgs.OldStartingIndex);
                    break;
                }
            }

            this.OnCollectionChanged(newEventArgs);
        }

        private void WrappedCollectionOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Other property names raised by the wrapped collection are ignored.
            if (propertyChangedEventArgs.PropertyName == nameof(Count))
            {
                // The original arguments are reused, so listeners see the name Count.
                this.OnPropertyChanged(propertyChangedEventArgs);
            }
        }

        public IEnumerator<TTransportType> GetEnumerator()
        {
            // The cast to the generic interface is needed because the wrapped collection
            // implements that enumerator explicitly; the result is then wrapped with an identity
            // conversion.
            return new ConvertingEnumerator<TTransportType, TTransportType>(((IEnumerable<TTransportType>)_wrappedCollection).GetEnumerator(), type => type);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Reads through to the wrapped dictionary, so the new value is already visible when the
        /// Count notification arrives.
        /// </summary>
        public int Count => _wrappedCollection.Count;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling member's name when no name is passed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var eventArgs = new PropertyChangedEventArgs(propertyName);
            this.OnPropertyChanged(eventArgs);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs propertyChangedEventArgs)
        {
            PropertyChanged?.Invoke(this, propertyChangedEventArgs);
        }
    }
}
