using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace DradeZa.Calvilia.Base.Utility.Collections
{
    // ReSharper disable once InconsistentNaming
    [GeneratedCode("Utility", "1.0")]
    [ExcludeFromCodeCoverage]
    internal class TransformingObservableCollection<TSource, TTarget, TUnderlying> : IReadOnlyList<TTarget>, INotifyCollectionChanged
        where TUnderlying : IReadOnlyCollection<TSource>, INotifyCollectionChanged
    {
        private readonly TUnderlying _underlyingCollection;
        private readonly List<TTarget> _delegatedImplementation;
        private readonly Func<TSource, TTarget> _transform;

        public TransformingObservableCollection(TUnderlying underlyingCollection, Func<TSource, TTarget> transform)
        {
            Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
            Guard.ArgumentNotNull(transform, nameof(transform));

            _underlyingCollection = underlyingCollection;
            _transform = transform;
            _delegatedImplementation = new List<TTarget>();

            foreach (TSource sourceItem in underlyingCollection)
            {
                TTarget tf = _transform(sourceItem);
                _delegatedImplementation.Add(tf);
            }

            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
        }

        private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    int idx = e.NewStartingIndex;
                    var addedTargetItems = new List<TTarget>();
                    foreach (TSource item in e.NewItems.Cast<TSource>())
                    {
                        TTarget tf = _transform(item);
                        _delegatedImplementation.Insert(idx, tf);
                        addedTargetItems.Add(tf);
                        idx++;
                    }

                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, addedTargetItems, e.NewStartingIndex));

                    break;

                case NotifyCollectionChangedAction.Remove:
                    var removedTargetItems = new List<TTarget>(e.OldItems.Count);
                    for (int i = e.OldItems.Count; i > 0; i--)
                    {
                        removedTargetItems.Add(_delegatedImplementation[e.OldStartingIndex]);
                        _delegatedImplementation.RemoveAt(e.OldStartingIndex);
                    }

                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedTargetItems, e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Replace:
                    int replaceIdx = e.OldStartingIndex;
                    var replacedTargetItems = new List<TTarget>(e.OldItems.Count);
                    var replacementTargetItems = new List<TTarget>(e.OldItems.Count);
                    foreach (TSource item in e.NewItems.Cast<TSource>())
                    {
                        TTarget tf = _transform(item);
                        replacementTargetItems.Add(tf);
                        replacedTargetItems.Add(_delegatedImplementation[replaceIdx]);
                        _delegatedImplementation[replaceIdx] = tf;
                        replaceIdx++;
                    }

                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, replacementTargetItems, replacedTargetItems, e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Move:
                    var movedTargetItems = new List<TTarget>(e.OldItems.Count);
                    int removeFrom = e.OldStartingIndex;
                    for (int i = e.OldItems.Count; i != 0; i--)
                    {
                        movedTargetItems.Add(_delegatedImplementation[removeFrom]);
                        _delegatedImplementation.RemoveAt(removeFrom);
                    }

                    int insertTo = e.NewStartingIndex;
                    foreach (TTarget targeItem in movedTargetItems)
                    {
                        _delegatedImplementation.Insert(insertTo, targeItem);
                        insertTo++;
                    }

                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, movedTargetItems, e.NewStartingIndex, e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Reset:
                    _delegatedImplementation.Clear();
                    foreach (TSource sourceItem in _underlyingCollection)
                        _delegatedImplementation.Add(_transform(sourceItem));

                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(e), "NotifyCollectionChangedEventArgs.Action is out of the range of allowed values.");
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public IEnumerator<TTarget> GetEnumerator()
        {
            return _delegatedImplementation.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _delegatedImplementation.GetEnumerator();
        }

        public int Count => _delegatedImplementation.Count;

        protected virtual void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        public TTarget this[int index] => _delegatedImplementation[index];
    }
}
