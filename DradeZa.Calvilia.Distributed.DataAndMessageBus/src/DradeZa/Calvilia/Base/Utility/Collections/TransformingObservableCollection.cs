using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace DradeZa.Calvilia.Base.Utility.Collections
{
    /// <summary>
    /// Collection that dynamically reacts on a source collections' content.
    /// </summary>
    /// <typeparam name="TSource">Source type.</typeparam>
    /// <typeparam name="TTarget">Target type.</typeparam>
    /// <typeparam name="TUnderlying">Type of the underlying collection.</typeparam>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal class TransformingObservableCollection<TSource, TTarget, TUnderlying> : IReadOnlyList<TTarget>, INotifyCollectionChanged
        where TUnderlying : IReadOnlyCollection<TSource>, INotifyCollectionChanged
    {
        private readonly TUnderlying _underlyingCollection;
        private readonly List<TTarget> _delegatedImplementation;
        private readonly Func<TSource, TTarget> _transform;

        /// <summary>
        /// Creates a new instance of <see cref="TransformingObservableCollection{TSource,TTarget,TUnderlying}"/>.
        /// </summary>
        /// <param name="underlyingCollection">The underlying collection to transform.</param>
        /// <param name="transform">The transformation function.</param>
        public TransformingObservableCollection(TUnderlying underlyingCollection, Func<TSource, TTarget> transform)
        {
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
            Guard.ArgumentNotNull(transform, nameof(transform));

            _underlyingCollection = underlyingCollection;
            _transform = transform;
            _delegatedImplementation = new List<TTarget>();
            foreach (TSource item in underlyingCollection)
            {
                TTarget transformed = _transform(item);
                _delegatedImplementation.Add(transformed);
            }

            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
        }

        private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                //Add: NewItem contains transformed new item, NewStartingIndex is index of insertion, OldItem is null, OldStartingIndex is -1.
                case NotifyCollectionChangedAction.Add:
                    int index = e.NewStartingIndex;
                    var listOfAddedItems = new List<TTarget>();
                    foreach (TSource item in e.NewItems.Cast<TSource>())
                    {
                        TTarget transformed = _transform(item);
                        _delegatedImplementation.Insert(index, transformed);
                        listOfAddedItems.Add(transformed);
                        index = index + 1;
                    }
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, listOfAddedItems, e.NewStartingIndex));
                    break;

                //Remove: OldItem contains transformed old item, NewItem is null, OldStartingIndex is index of removal, NewStartingIndex is -1.
                case NotifyCollectionChangedAction.Remove:
                    var listOfRemoveItems = new List<TTarget>(e.OldItems.Count);
                    for (int i = e.OldItems.Count; i > 0; i--)
                    {
                        listOfRemoveItems.Add(_delegatedImplementation[e.OldStartingIndex]);
                        _delegatedImplementation.RemoveAt(e.OldStartingIndex);
                    }
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, listOfRemoveItems, e.OldStartingIndex));
                    break;

                //Replace: NewItem contains transformed new item, OldItem contains transformed old item, NewStartingIndex and OldStartingIndex are equal and indicate location.
                case NotifyCollectionChangedAction.Replace:
                    //For some strange reason NotifyCollectionChangedAction.Replace does not pass the NewStartingIndex to replace the new item at.
                    //Thus we take the OldStartingIndex instead as replace-mechanism is about removing the old item at the position and storing
                    //it in the old list and taking the new transformed item and storing it at the same position and store it in the new items.
                    index = e.OldStartingIndex;
                    var listOfOldItems = new List<TTarget>(e.OldItems.Count);
                    var listOfReplaceItems = new List<TTarget>(e.OldItems.Count);
                    foreach (TSource item in e.NewItems.Cast<TSource>())
                    {
                        TTarget transformed = _transform(item);
                        listOfReplaceItems.Add(transformed);
                        listOfOldItems.Add(_delegatedImplementation[index]);
                        _delegatedImplementation[index] = transformed;
                        index = index + 1;
                    }
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, listOfReplaceItems, listOfOldItems, e.OldStartingIndex));
                    break;

                //Move: NewItem and OldItem contain transformed item, NewStartingIndex and OldStartingIndex indicate old and new location.
                case NotifyCollectionChangedAction.Move:
                    //First prepare data structure used for firing collection changed event.
                    var oldItems = new List<TTarget>(e.OldItems.Count);
                    int oldRemovalTargetIndex = e.OldStartingIndex;
                    for (int i = e.OldItems.Count; i > 0; i--)
                    {
                        oldItems.Add(_delegatedImplementation[oldRemovalTargetIndex]);
                        _delegatedImplementation.RemoveAt(oldRemovalTargetIndex);
                    }
                    int insertionTargetIndex = e.NewStartingIndex;
                    foreach (var oldItem in oldItems)
                    {
                        _delegatedImplementation.Insert(insertionTargetIndex, oldItem);
                        insertionTargetIndex = insertionTargetIndex + 1;
                    }
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, oldItems, e.NewStartingIndex, e.OldStartingIndex));
                    break;

                //Reset: All other fields than Action are null and -1.
                case NotifyCollectionChangedAction.Reset:
                    _delegatedImplementation.Clear();
                    TUnderlying underlyingCollection = _underlyingCollection;
                    foreach (TSource item in underlyingCollection)
                    {
                        _delegatedImplementation.Add(_transform(item));
                    }
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(e), "NotifyCollectionChangedEventArgs.Action is out of the range of allowed values.");
            }
        }

        /// <summary>
        /// Event is signaled when underlying collection is modified.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <inheritdoc />
        public IEnumerator<TTarget> GetEnumerator()
        {
            return _delegatedImplementation.GetEnumerator();
        }

        /// <inheritdoc />
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)_delegatedImplementation).GetEnumerator();
        }

        /// <inheritdoc />
        public int Count => _delegatedImplementation.Count;

        /// <summary>
        /// Call this method to fire <see cref="CollectionChanged"/> event.
        /// </summary>
        /// <param name="e">Collection data.</param>
        protected virtual void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <inheritdoc />
        public TTarget this[int index] => _delegatedImplementation[index];
    }
}
