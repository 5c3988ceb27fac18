#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DradeZa.Calvilia.Base.Utility;
using DradeZa.Calvilia.Base.Utility.Attributes;
using NotNullAttribute = DradeZa.Calvilia.Base.Utility.Attributes.NotNullAttribute;

#endregion

namespace DradeZa.Calvilia.Base.Utility.Collections
{
    /// <summary>
    /// Observable collection built on top of another collection, with on the fly element transform.
    /// </summary>
    ///
    /// <typeparam name="TSource">
    /// The source element to transform.
    /// </typeparam>
    /// <typeparam name="TTarget">
    /// The target element to expose.
    /// </typeparam>
    /// <typeparam name="TUnderlying">
    /// The underlying collection.
    /// </typeparam>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    // ReSharper disable once UnusedTypeParameter
    internal class TransformingObservableCollection<TSource, TTarget, TUnderlying> : IReadOnlyList<TTarget>, INotifyCollectionChanged
        where TUnderlying : IReadOnlyCollection<TSource>, INotifyCollectionChanged
    {
        private readonly TUnderlying  _underlyingCollection;
        private readonly List<TTarget> _delegatedImplementation;
        private readonly Func<TSource, TTarget> _transform;

        /// <summary>
        /// Observable collection built from an underlying source collection and a element transform
        /// delegate.
        /// </summary>
        ///
        /// <param name="underlyingCollection">
        /// Underlying collection.
        /// </param>
        /// <param name="transform">
        /// Element transform delegate.
        /// </param>
        ///
        /// <exception cref="ArgumentException">
        /// <list type="table">
        ///     <listheader>
        ///         <term>Condition.</term>
        ///     </listheader>
        ///     <item>
        ///         <description><paramref name="underlyingCollection"/> cannot be null.</description>
        ///     </item>
        /// </list>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <list type="table">
        ///     <listheader>
        ///         <term>Condition.</term>
        ///     </listheader>
        ///     <item>
        ///         <description><paramref name="transform"/> cannot be null.</description>
        ///     </item>
        /// </list>
        /// </exception>
        public TransformingObservableCollection([NotNull] TUnderlying underlyingCollection, [NotNull] Func<TSource, TTarget> transform)
        {
            Guard.ArgumentNotNull(underlyingCollection, "underlyingCollection");
            Guard.ArgumentNotNull(transform, "transform");

            _underlyingCollection = underlyingCollection;
            _transform            = transform;
            _delegatedImplementation = new List<TTarget>();

            // Initialize with items already there.
            foreach (TSource src in underlyingCollection)
            {
                var target = _transform(src);
                _delegatedImplementation.Add(target);
            }

            // Register to changes in the underlying list.
            _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
        }

        /// <summary>
        /// Lazily transform the CollectionChanged event arguments from the underlying collection into
        /// appropriate events for the target collection.
        /// </summary>
        ///
        /// <param name="sender">
        /// Event sender.
        /// </param>
        /// <param name="e">
        /// Event arguments.
        /// </param>
        private void UnderlyingCollectionOnCollectionChanged(object sender, [NotNull] NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // e.NewStartingIndex contains the insertion index.
                    var currentIndex  = e.NewStartingIndex;
                    var newTargetList = new List<TTarget>();
                    foreach (TSource source in e.NewItems.Cast<TSource>())
                    {
                        // Transform the new element.
                        var targetItem = _transform(source);

                        // Insert it into our collection to keep it up to date...
                        _delegatedImplementation.Insert(currentIndex, targetItem);

                        // Track it for the new event to fire...
                        newTargetList.Add(targetItem);

                        ++currentIndex;
                    }

                    // Fire the event
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(
                                              NotifyCollectionChangedAction.Add,
                                              newTargetList,
                                              e.NewStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Remove:

                    // Remove items from our list and store them.
                    var oldTargetList = new List<TTarget>(e.OldItems.Count);
                    for (var i = e.OldItems.Count; i > 0; i--)
                    {
                        // Keep a copy, for the event.
                        oldTargetList.Add(_delegatedImplementation[e.OldStartingIndex]);

                        // Remove from our list...
                        _delegatedImplementation.RemoveAt(e.OldStartingIndex);
                    }

                    // Fire the event
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(
                                              NotifyCollectionChangedAction.Remove,
                                              oldTargetList,
                                              e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Replace:

                    // Keep track of the current index
                    currentIndex = e.OldStartingIndex;

                    // Process each new item...
                    var removedItems    = new List<TTarget>(e.OldItems.Count);
                    var substitutionItems = new List<TTarget>(e.OldItems.Count);
                    foreach (TSource source in e.NewItems.Cast<TSource>())
                    {
                        // Transform
                        var targetItem = _transform(source);
                        substitutionItems.Add(targetItem);

                        // Keep track of the old item
                        removedItems.Add(_delegatedImplementation[currentIndex]);

                        // Update our collection...
                        _delegatedImplementation[currentIndex] = targetItem;

                        // Update the current index
                        ++currentIndex;
                    }

                    // Fire the event
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(
                                              NotifyCollectionChangedAction.Replace,
                                              substitutionItems,
                                              removedItems,
                                              e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Move:

                    // Find the items we expect to move.
                    // Remember them and remove them from the ordered list at the same time (so that the list
                    // does not move you to another visible item, scrolling away...).
                    currentIndex   = e.OldStartingIndex;
                    var items      = new List<TTarget>(e.OldItems.Count);
                    for (var i = e.OldItems.Count; i > 0; i--)
                    {
                        items.Add(_delegatedImplementation[currentIndex]);
                        _delegatedImplementation.RemoveAt(currentIndex);
                    }

                    // Insert them at the new index...
                    var newIndex = e.NewStartingIndex;
                    foreach (TTarget su in items)
                    {
                        _delegatedImplementation.Insert(newIndex, su);
                        newIndex++;
                    }

                    // Fire the event...
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(
                                              NotifyCollectionChangedAction.Move,
                                              items,
                                              e.NewStartingIndex,
                                              e.OldStartingIndex));
                    break;

                case NotifyCollectionChangedAction.Reset:

                    // Clear the collection
                    _delegatedImplementation.Clear();

                    // Re-populate the collection.
                    foreach (TSource source in _underlyingCollection)
                    {
                        _delegatedImplementation.Add(_transform(source));
                    }

                    // Fire the event
                    FireCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    break;

                default:
                    throw new ArgumentOutOfRangeException(
                                                          "e",
                                                          "NotifyCollectionChangedEventArgs.Action is out of the range of allowed values.");
            }
        }

        #region IEnumerable (T) Implementation

        /// <summary>
        /// Get an enumerator to browse through the collection.
        /// </summary>
        ///
        /// <returns>
        /// Enumerator.
        /// </returns>
        public IEnumerator<TTarget> GetEnumerator()
        {
            return _delegatedImplementation.GetEnumerator();
        }

        /// <summary>
        /// Get an enumerator to browse through the collection.
        /// </summary>
        ///
        /// <returns>
        /// Enumerator.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _delegatedImplementation.GetEnumerator();
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        ///
        /// <returns>
        /// The number of elements contained in the collection.
        /// </returns>
        public int Count
        {
            get { return _delegatedImplementation.Count; }
        }

        /// <summary>
        /// Triggers the CollectionChanged event.
        /// </summary>
        ///
        /// <param name="e">
        /// Event arguments.
        /// </param>
        protected virtual void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }
        #endregion

        #region IReadOnlyList (T) Implementation

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        ///
        /// <returns>
        /// The element at the specified index.
        /// </returns>
        ///
        /// <param name="index">
        /// The zero-based index of the element to get.
        /// </param>
        public TTarget this[int index]
        {
            get { return _delegatedImplementation[index]; }
        }
        #endregion

        #region INotifyCollectionChanged Implementation

        /// <summary>
        /// Occurs when an item is added, removed, changed, moved, or the entire list is refreshed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        #endregion
    }
}
