#region Resharper (Directives)
// ReSharper disable once RedundantUsingDirective.Global
using System;
// ReSharper disable once RedundantUsingDirective
using System.Collections.Generic;
using System.Collections.Specialized;
// ReSharper disable once RedundantUsingDirective.Global
using System.Linq;

using DradeZa.Calvilia.Base.Utility.Attributes;
#endregion

namespace DradeZa.Calvilia.Base.Utility.Collections
{
  
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  
  [System.CodeDom.Compiler.GeneratedCode("Utility", "1.0")]
  internal class TransformingObservableCollection<TSource, TTarget, TUnderlying> : IReadOnlyList<TTarget>, INotifyCollectionChanged
    where TUnderlying : IReadOnlyCollection<TSource>, INotifyCollectionChanged
  {
    #region Fields

    private readonly TUnderlying _underlyingCollection;
    private readonly List<TTarget> _delegatedImplementation;
    private readonly Func<TSource, TTarget> _transform;

    #endregion

    #region Constructor/Destructor

    public TransformingObservableCollection(TUnderlying underlyingCollection, [NotNull] Func<TSource, TTarget> transform)
    {
      
      Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
      
      
      Guard.ArgumentNotNull(transform, nameof(transform));
      

      _underlyingCollection = underlyingCollection;
      _transform = transform;
      
      _delegatedImplementation = new List<TTarget>();
      foreach (var sourceItem in underlyingCollection)
      {
        var targetItem = _transform(sourceItem);
        _delegatedImplementation.Add(targetItem);
      }

      _underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
    }

    private void UnderlyingCollectionOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      switch (e.Action)
      {
        case NotifyCollectionChangedAction.Add:
          {
            var insertionIndex = e.NewStartingIndex;
            var newItems = new List<TTarget>();

            foreach (var newItem in e.NewItems.Cast<TSource>())
            {
              var transformedItem = _transform(newItem);
              _delegatedImplementation.Insert(insertionIndex, transformedItem);
              
              newItems.Add(transformedItem);

              insertionIndex++;
            }

            FireCollectionChanged(
              new NotifyCollectionChangedEventArgs(
                  NotifyCollectionChangedAction.Add, newItems, e.NewStartingIndex));
          }
          return;
        case NotifyCollectionChangedAction.Remove:
          {
            var oldItems = new List<TTarget>(e.OldItems.Count);
            for (var i = e.OldItems.Count; i > 0; i--)
            {
              oldItems.Add(_delegatedImplementation[e.OldStartingIndex]);
              _delegatedImplementation.RemoveAt(e.OldStartingIndex);
            }

            FireCollectionChanged(
              new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Remove, oldItems, e.OldStartingIndex));
          }
          return;
        case NotifyCollectionChangedAction.Replace:
          {
            var replaceIndex = e.OldStartingIndex;
            var oldItems = new List<TTarget>(e.OldItems.Count);
            var newItems = new List<TTarget>(e.OldItems.Count);

            foreach (var newItem in e.NewItems.Cast<TSource>())
            {
              var newTargetItem = _transform(newItem);
              newItems.Add(newTargetItem);
              
              oldItems.Add(_delegatedImplementation[replaceIndex]);
              _delegatedImplementation[replaceIndex] = newTargetItem;

              replaceIndex++;
            }

            FireCollectionChanged(
              new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Replace, newItems, oldItems, e.OldStartingIndex));

          }
          return;
        case NotifyCollectionChangedAction.Move:
          {
            var movedItems = new List<TTarget>(e.OldItems.Count);

            // move items in slave collection out
            var removeIndex = e.OldStartingIndex;
            var leftToRemove = e.OldItems.Count;
            while (leftToRemove != 0)
            {
              movedItems.Add(_delegatedImplementation[removeIndex]);
              _delegatedImplementation.RemoveAt(removeIndex);

              leftToRemove--;
            }

            // put items back in
            var insertIndex = e.NewStartingIndex;
            foreach (var movedItem in movedItems)
            {
              _delegatedImplementation.Insert(insertIndex, movedItem);
              insertIndex++;
            }

            FireCollectionChanged(
              new NotifyCollectionChangedEventArgs(
                NotifyCollectionChangedAction.Move, movedItems, e.NewStartingIndex, e.OldStartingIndex));
          }
          return;
        case NotifyCollectionChangedAction.Reset:
          _delegatedImplementation.Clear();
          foreach (var atomicData in _underlyingCollection)
          {
            _delegatedImplementation.Add(_transform(atomicData));
          }

          FireCollectionChanged(
            new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

          return;

        default:
          throw new ArgumentOutOfRangeException(nameof(e), @"NotifyCollectionChangedEventArgs.Action is out of the range of allowed values.");

      }
    }

    #endregion

    #region Events

    public event NotifyCollectionChangedEventHandler CollectionChanged;

    #endregion

    #region IReadOnlyList<out TTarget> Members

    public IEnumerator<TTarget> GetEnumerator()
    {
      return _delegatedImplementation.GetEnumerator();
    }

    // Explicit interface implementation for non-generic interface
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return _delegatedImplementation.GetEnumerator();
    }

    #endregion

    #region IReadOnlyCollection<out TTarget> Members

    public int Count => _delegatedImplementation.Count;

    #endregion

    #region Overloaded Methods

    protected virtual void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
      CollectionChanged?.Invoke(this, e);
    }

    #endregion

    #region IReadOnlyList<out TTarget> Members

    public TTarget this[int index] => _delegatedImplementation[index];

    #endregion
  }
}
