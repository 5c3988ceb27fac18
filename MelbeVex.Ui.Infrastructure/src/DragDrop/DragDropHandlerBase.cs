/*
 * Implements a drop target that accepts items of either of two types, or sequences of them, and
 * offers it only when the source and target collections differ. DragOver offers a move with an
 * insert adorner. Drop turns the data into an array, removes those items from the source list,
 * then inserts the mapped items at the drop index in the target. Subclasses supply MapT1 and
 * MapT2, which turn items of one type into the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    public abstract class DragDropHandlerBase<T1, T2> : IDropTarget
    {
        /// <summary>
        /// Converts dropped T1 items for insertion and receives an array that is already
        /// materialised.
        /// </summary>
        protected abstract IEnumerable<T2> MapT1(IEnumerable<T1> source);

        protected abstract IEnumerable<T1> MapT2(IEnumerable<T2> source);

        public void DragOver(DropInfo dropInfo)
        {
            // disable drop on source
            if (DisableSelfDrop(dropInfo))
                return;
            // check data type
            if (!CheckDataT1(dropInfo.Data) && !CheckDataT2(dropInfo.Data))
                return;

            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
            dropInfo.Effects = DragDropEffects.Move;
        }

        public void Drop(DropInfo dropInfo)
        {
            var insertIndex = dropInfo.InsertIndex;
            var destinationList = GetList(dropInfo.TargetCollection);
            // T1 is tested first, so data that matches both types takes the T1 path.
            IEnumerable items = CheckDataT1(dropInfo.Data) ? GetItemsT1(dropInfo) : GetItemsT2(dropInfo);
            foreach (var data in items)
            {
                // Post-increment keeps dropped items in order: inserting three at index 2 places
                // them at 2, 3 and 4.
                destinationList.Insert(insertIndex++, data);
            }
        }

        public bool CheckDataT2(object data)
        {
            return data is T2 || data is IEnumerable<T2>;
        }

        private static IEnumerable<T1> CastToT1(object data)
        {
            // A single item that is not a sequence becomes a one-element sequence.
            return data as IEnumerable<T1> ?? Enumerable.Repeat((T1)data, 1);
        }

        private static IEnumerable<T2> CastToT2(object data)
        {
            return data as IEnumerable<T2> ?? Enumerable.Repeat((T2)data, 1);
        }

        private static bool CheckDataT1(object data)
        {
            return data is T1 || data is IEnumerable<T1>;
        }

        private static bool DisableSelfDrop(DropInfo dropInfo)
        {
            return dropInfo.DragInfo.SourceCollection == dropInfo.TargetCollection;
        }

        private IEnumerable GetItemsT1(DropInfo dropInfo)
        {
            var t1Items = CastToT1(dropInfo.Data);
            // Materialised once, so mapping and removal see the same items.
            var items = t1Items as T1[] ?? t1Items.ToArray();
            var mapT1 = MapT1(items);
            // Removal from the source runs before Drop enumerates the mapped result.
            RemoveItemsFromSourceList(items, dropInfo.DragInfo.SourceCollection);
            return mapT1;
        }

        private IEnumerable GetItemsT2(DropInfo dropInfo)
        {
            var t2Items = CastToT2(dropInfo.Data);
            var items = t2Items as T2[] ?? t2Items.ToArray();
            var mapT2 = MapT2(items);
            RemoveItemsFromSourceList(items, dropInfo.DragInfo.SourceCollection);
            return mapT2;
        }

        private static IList GetList(IEnumerable enumerable)
        {
            // For a collection view, the underlying source collection is edited, not the view.
            var collectionView = enumerable as ICollectionView;
            if (collectionView != null)
                return collectionView.SourceCollection as IList;

            return enumerable as IList;
        }

        private static void RemoveItemsFromSourceList(IEnumerable source, IEnumerable sourceCollection)
        {
            var sourceList = GetList(sourceCollection);
            foreach (var item in source.Cast<object>().Where(sourceList.Contains))
            {
                sourceList.Remove(item);
            }
        }
    }
}
