#nullable disable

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
	/// Creates an observable collection that behaves like another one, but the elements are
	/// of a different type. A user-specified transformation function is used to "translate"
	/// from the source collection to the read-only transforming collection.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[GeneratedCode("Utility", "1.0")]
	internal class TransformingObservableCollection<TSource, TTarget, TUnderlying> : IReadOnlyList<TTarget>, INotifyCollectionChanged
		where TUnderlying : IReadOnlyCollection<TSource>, INotifyCollectionChanged
	{

#region Construction

		/// <summary>
		/// Creates an instance of the TransformingObservableCollection.
		/// </summary>
		/// <param name="underlyingCollection">
		/// The collection to provide the mirrored collection of transformed items for.
		/// </param>
		/// <param name="transform">
		/// A function to use to transform the source collection's type into the projection
		/// collection's type
		/// </param>
		/// <remarks>
		/// Make sure that the <paramref name="transform"/> accepts a <typeparamref name="TSource"/>
		/// instance, and returns an instance of <typeparamref name="TTarget"/>.
		/// </remarks>
		public TransformingObservableCollection(
			TUnderlying underlyingCollection,
			Func<TSource, TTarget> transform)
		{
			Guard.ArgumentNotNull(underlyingCollection, nameof(underlyingCollection));
			Guard.ArgumentNotNull(transform, nameof(transform));

			_underlyingCollection = underlyingCollection;
			_transform = transform;
			_delegatedImplementation = new List<TTarget>();

			foreach(var sourceItem in underlyingCollection)
			{
				var transformedItem = _transform(sourceItem);
				_delegatedImplementation.Add(transformedItem);
			}

			_underlyingCollection.CollectionChanged += UnderlyingCollectionOnCollectionChanged;
		}

		private readonly TUnderlying _underlyingCollection;
		private readonly List<TTarget> _delegatedImplementation;
		private readonly Func<TSource, TTarget> _transform;

#endregion


		private void UnderlyingCollectionOnCollectionChanged(
			object sender,
			NotifyCollectionChangedEventArgs e)
		{
			switch(e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					var targetInsertIndex = e.NewStartingIndex;
					var insertedRange = new List<TTarget>();
					foreach(var newSource in e.NewItems.Cast<TSource>())
					{
						var theNewTarget = _transform(newSource);
						_delegatedImplementation.Insert(targetInsertIndex, theNewTarget);
						insertedRange.Add(theNewTarget);
						++targetInsertIndex;
					}
					FireCollectionChanged(new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Add,
						insertedRange,
						e.NewStartingIndex));
					break;

				case NotifyCollectionChangedAction.Remove:
					var removedList = new List<TTarget>(e.OldItems.Count);
					for(var i = e.OldItems.Count; i > 0; --i)
					{
						removedList.Add(_delegatedImplementation[e.OldStartingIndex]);
						_delegatedImplementation.RemoveAt(e.OldStartingIndex);
					}
					FireCollectionChanged(new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Remove,
						removedList,
						e.OldStartingIndex));
					break;

				case NotifyCollectionChangedAction.Replace:
					var replaceTargetIndex = e.OldStartingIndex;
					var removedValues = new List<TTarget>(e.OldItems.Count);
					var addedValues = new List<TTarget>(e.OldItems.Count);
					foreach(var newSource in e.NewItems.Cast<TSource>())
					{
						var theNewTarget = _transform(newSource);
						addedValues.Add(theNewTarget);
						removedValues.Add(_delegatedImplementation[replaceTargetIndex]);

						_delegatedImplementation[replaceTargetIndex] = theNewTarget;
						++replaceTargetIndex;
					}
					FireCollectionChanged(new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Replace,
						addedValues,
						removedValues,
						e.OldStartingIndex));
					break;

				case NotifyCollectionChangedAction.Move:
					var originalItemList = new List<TTarget>(e.OldItems.Count);
					var originalIndex = e.OldStartingIndex;
					for(var i = e.OldItems.Count; i != 0; --i)
					{
						// remove the item from its original location
						originalItemList.Add(_delegatedImplementation[originalIndex]);
						_delegatedImplementation.RemoveAt(originalIndex);
					}
					var newIndex = e.NewStartingIndex;
					foreach(var tmpItem in originalItemList)
					{
						// insert the translated item in the new location
						_delegatedImplementation.Insert(newIndex, tmpItem);
						++newIndex;
					}
					FireCollectionChanged(new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Move,
						originalItemList,
						e.NewStartingIndex,
						e.OldStartingIndex));
					break;

				case NotifyCollectionChangedAction.Reset:
					_delegatedImplementation.Clear();
					foreach(var source in _underlyingCollection)
						_delegatedImplementation.Add(_transform(source));

					FireCollectionChanged(new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Reset));
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(e), "NotifyCollectionChangedEventArgs.Action is out of the range of allowed values.");
			}
		}


#region INotifyCollectionChanged implementation

		/// <inheritdoc cref="INotifyCollectionChanged"/>
		public event NotifyCollectionChangedEventHandler CollectionChanged;

#endregion


#region IEnumerable implementation

		public IEnumerator<TTarget> GetEnumerator()
		{
			return _delegatedImplementation.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _delegatedImplementation.GetEnumerator();
		}

#endregion


#region IReadOnlyCollection<T> implementation

		/// <inheritdoc cref="IReadOnlyCollection{T}"/>
		public int Count => _delegatedImplementation.Count;

#endregion


		/// <summary>
		/// This function acts as the single point of communication where the
		/// <see cref="INotifyCollectionChanged"/> is fired. Because calling
		/// this function performs the invocation of the event, this is really
		/// the only place where the event should ever be fired. Implementation
		/// in derived classes that wish to override the invocation of the event
		/// should do so by overriding this function.
		/// </summary>
		/// <param name="e">
		/// The arguments to use when firing the event.
		/// </param>
		protected virtual void FireCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}

		/// <inheritdoc cref="IReadOnlyList{T}"/>
		public TTarget this[int index] => _delegatedImplementation[index];
	}
}
