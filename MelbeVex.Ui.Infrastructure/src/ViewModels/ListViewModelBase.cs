/*
 * Generic base for a list-and-detail editor. Items holds the list and SelectedItem holds the entry
 * being shown or edited, while derived classes supply the load, save, delete and revert
 * operations. CachedItem keeps an earlier selection so that a new or deleted entry can fall back
 * to it. Changing the selection during editing first asks the user to confirm discarding changes.
 * Entries that are an Identifier with Id 0 count as new and never saved.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Commands;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public abstract class ListViewModelBase<T> : EditModeViewModelBase
    {
        private bool _hasSelectedItem;
        /// <summary>
        /// Earlier selection, set by CreateNew, by selection changes outside edit mode, and by
        /// RevertSelectedItem. Cancelling or deleting falls back to it.
        /// </summary>
        protected T CachedItem;
        protected T CachedSelectedItem;

        protected ListViewModelBase()
        {
            Items = new ObservableCollection<T>();
            SelectionChanged = new DelegateCommand<T>(HandleSelectionChanged);
        }

        public bool HasSelectedItem
        {
            get => _hasSelectedItem;
            set
            {
                _hasSelectedItem = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<T> Items { get; set; }
        public IPrismMessageBox PrismMessageBox { get; set; }

        public T SelectedItem
        {
            get => CachedSelectedItem;
            set
            {
                SetProperty(ref CachedSelectedItem, value);
                // HasSelectedItem is refreshed on every set, even when SetProperty finds the value
                // unchanged.
                HasSelectedItem = CachedSelectedItem != null;
            }
        }

        public DelegateCommand<T> SelectionChanged { get; }

        public void CancelItemEdit()
        {
            // An Id of 0 means there is nothing stored to reload, so the earlier selection is
            // restored instead. A T that is not an Identifier yields null, which does not equal 0,
            // so it is reverted.
            if ((SelectedItem as Identifier)?.Id == 0)
                ChangeSelectedItemTo(CachedItem);
            else
                RevertSelectedItem(true);
        }

        public void CreateNew()
        {
            CachedItem = SelectedItem;
            // Activator.CreateInstance needs T to have a public parameterless constructor, or it
            // throws.
            SelectedItem = Activator.CreateInstance<T>();
            HasSelectedItem = true;
            HandleEnableEditMode();
        }

        public async void DeleteItem()
        {
            await DeleteItemFromDatabase(SelectedItem);
            Items.Remove(SelectedItem);
            // After removal the selection falls back to CachedItem. If the deleted entry was
            // itself the cached one, a fresh blank T is selected instead.
            ChangeSelectedItemTo(!Equals(SelectedItem, CachedItem) ? CachedItem : Activator.CreateInstance<T>());
        }

        public void GetAllItems()
        {
            Items.Clear();
            // LoadItemsFromDb pushes each loaded entry through AddToItems.
            LoadItemsFromDb(AddToItems);
            HasSelectedItem = SelectedItem != null;
        }

        public async void SaveCurrentItem(bool updateOutputs = false)
        {
            if (SelectedItem == null) return;
            var saved = await SaveItemToDatabase(SelectedItem, updateOutputs);
            HandleDisableEditMode();
            // The instance returned by the save is stored in the list, at the old position if an
            // equal entry is already there.
            AddToItems(saved);
            ChangeSelectedItemTo(saved);
        }

        protected virtual void ChangeSelectedItemTo(T item)
        {
            SelectedItem = item;
            HandleDisableEditMode();
        }

        private void AddToItems(T item)
        {
            // Matching uses T's equality. An entry equal to but distinct from the list entry
            // replaces it at the same index, e.g. a match at index 2 is removed and the new
            // instance is inserted at 2.
            var i = Items.IndexOf(item);
            if (i >= 0)
            {
                Items.Remove(item);
                Items.Insert(i, item);
            }
            else
            {
                Items.Add(item);
            }
        }

        protected abstract Task DeleteItemFromDatabase(T tobeDeleted);
        protected abstract void LoadItemsFromDb(Action<T> addItem);

        private async void HandleSelectionChanged(T item)
        {
            HasSelectedItem = item != null;

            // Outside edit mode, the current selection is remembered and the new item is simply
            // applied.
            if (!IsEditMode)
            {
                CachedItem = SelectedItem;
                ChangeSelectedItemTo(item);
            }
            else if (Equals(CachedSelectedItem, item))
            {
                // Re-selecting the entry being edited keeps edit mode on. ChangeSelectedItemTo
                // turns edit mode off, and the command then turns it back on from a worker thread.
                ChangeSelectedItemTo(item);
                await Task.Run(() => { EnableEditMode.Execute(); });
            }
            else
            {
                // Choosing a different entry during editing asks for confirmation. Only when the
                // user confirms is the edited entry reverted and the new one selected.
                PrismMessageBox.AskUserConfirmation(Properties.Properties.UnsavedChanges,
                    Properties.Properties.DiscardChanges,
                    () =>
                    {
                        // RevertSelectedItem reads SelectedItem before its first await, so it
                        // reverts the entry that was being edited, not the newly chosen one.
                        RevertSelectedItem();
                        ChangeSelectedItemTo(item);
                    });
            }
        }

        protected async void RevertSelectedItem(bool change = false)
        {
            // A new unsaved entry has no stored copy to revert to, so it is left as it is.
            if ((SelectedItem as Identifier)?.Id == 0) return;
            var saved = await RevertItem(SelectedItem);
            AddToItems(saved);
            // The reverted copy becomes the fallback selection.
            CachedItem = saved;
            if(change)
                ChangeSelectedItemTo(saved);
        }
        protected abstract Task<T> RevertItem(T item);
        protected abstract Task<T> SaveItemToDatabase(T toBeSavedItem, bool updateOutputs = false);

        protected override bool SetProperty<TP>(ref TP storage, TP value, [CallerMemberName] string propertyName = null)
        {
            // When the value is unchanged, this still raises PropertyChanged, named "SetProperty"
            // rather than after the property, and returns false.
            if (Equals(storage, value))
            {
                RaisePropertyChanged(nameof(SetProperty));
                return false;
            }

            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
