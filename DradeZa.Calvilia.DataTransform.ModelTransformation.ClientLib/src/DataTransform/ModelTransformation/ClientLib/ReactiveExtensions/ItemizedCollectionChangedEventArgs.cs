/*
 * Carries a single item together with whether it was added to or removed from a collection.
 */
using System.ComponentModel;

namespace DradeZa.Calvilia.DataTransform.ModelTransformation.ClientLib.ReactiveExtensions
{
	public class ItemizedCollectionChangedEventArgs<T>
	{
		public CollectionChangeAction ItemAction { get; }
		public T Item { get; }

		public ItemizedCollectionChangedEventArgs(CollectionChangeAction action, T item)
		{
			Item = item;
			ItemAction = action;
		}
	}
}
