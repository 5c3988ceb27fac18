/*
 * Keeps a collection-level IsDirty flag and DirtyChanged event over items that track their own
 * dirtiness. Inserting, replacing or removing an item marks the collection dirty and attaches or
 * detaches the item's DirtyChanged handler. When an item's flag changes, the collection recomputes
 * its flag as whether any item is dirty. ResetDirty resets every item, then the collection, and
 * asks WPF to re-query the CanExecute state of commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class DirtyObservableCollection<T> : ObservableCollection<T> where T : DirtyIndicationViewModel
    {
        public delegate void DirtyChangedHandler(object sender, EventArgs args);

        public bool IsDirty { get; private set; }
        public event DirtyChangedHandler DirtyChanged;

        /// <summary>
        /// This hides the base Add rather than overriding it. base.Add still goes through
        /// InsertItem, which has already subscribed the item and marked the collection dirty.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            SetDirty(true);
        }

        public new void Remove(T item)
        {
            base.Remove(item);
            item.DirtyChanged -= ItemOnDirtyChanged;
            SetDirty(true);
        }

        public void ResetDirty()
        {
            // Each Reset raises the item's DirtyChanged, which recomputes the flag along the way.
            // The SetDirty(false) that follows fixes the final state.
            foreach (var item in Items)
                item.Reset();
            SetDirty(false);
            CommandManager.InvalidateRequerySuggested();
        }

        protected override void ClearItems()
        {
            // Handlers are detached while the items are still enumerable, before the base empties
            // the list. Unlike the other changes, clearing does not mark the collection dirty.
            foreach (var item in this)
                item.DirtyChanged -= ItemOnDirtyChanged;
            base.ClearItems();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null)
                item.DirtyChanged += ItemOnDirtyChanged;
            SetDirty(true);
        }

        protected override void RemoveItem(int index)
        {
            this[index].DirtyChanged -= ItemOnDirtyChanged;
            base.RemoveItem(index);
            SetDirty(true);
        }

        protected void SetDirty(bool value)
        {
            IsDirty = value;
            DirtyChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].DirtyChanged -= ItemOnDirtyChanged;
            base.SetItem(index, item);
            if (item != null)
                item.DirtyChanged += ItemOnDirtyChanged;
            SetDirty(true);
        }

        private void ItemOnDirtyChanged(object sender, EventArgs args)
        {
            // Example: item A is dirty and item B is clean. When B raises DirtyChanged, the
            // collection's flag stays true because A is dirty.
            SetDirty(Items.Any(i => i.IsDirty));
        }
    }
}
