/*
 * Wraps an output group DTO for editing: the name is read and written straight on the DTO, and
 * outputs appear as wrapper objects in a dirty-tracking collection. Adds and removes on that
 * collection are copied into the DTO's own Outputs list, so Item can be sent as it stands on save.
 * Outputs are also shown through a view sorted by SortOrder.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
    public class OutputGroupWrapper : DirtyIndicationViewModel
    {
        private ListCollectionView _outputsView;

        public OutputGroupDto Item { get; }

        public string Name
        {
            get { return Item.Name; }
            set
            {
                Item.Name = value;
                RaisePropertyChanged ();
            }
        }

        public DirtyObservableCollection<OutputInGroupWrapper> Outputs { get; }

        /// <summary>
        /// Created on first read only. Live sorting on SortOrder means a changed SortOrder moves
        /// the row without a manual refresh.
        /// </summary>
        public ICollectionView OutputsView
        {
            get
            {
                if (_outputsView == null)
                {
                    _outputsView = new ListCollectionView (Outputs);
                    _outputsView.SortDescriptions.Add (new SortDescription (nameof (OutputInGroupWrapper.SortOrder), ListSortDirection.Ascending));
                    _outputsView.IsLiveSorting = true;
                }

                return _outputsView;
            }
        }

        public OutputGroupWrapper (OutputGroupDto outputGroup)
        {
            Item = outputGroup;
            Outputs = new DirtyObservableCollection<OutputInGroupWrapper> ();
            // Filled before the CollectionChanged handler is attached, so these initial wrappers
            // are not added a second time to Item.Outputs.
            Item.Outputs.ForEach (o => Outputs.Add (new OutputInGroupWrapper (o)));


            // Only Add and Remove actions are copied into the DTO, each using the first changed
            // item. Because of this, a wrapper added to or removed from Outputs also adds or
            // removes its DTO.
            Outputs.CollectionChanged += (sender, args) =>
            {
                if (args.Action == NotifyCollectionChangedAction.Remove)
                    Item.Outputs.Remove (((OutputInGroupWrapper) args.OldItems[0])?.Item);
                if (args.Action == NotifyCollectionChangedAction.Add)
                    Item.Outputs.Add (((OutputInGroupWrapper) args.NewItems[0])?.Item);
            };

            // Any dirty change inside the collection marks the whole group dirty, which lets the
            // settings page notice edits to an output's fields.
            Outputs.DirtyChanged += (sender, args) => SetDirty (true);
        }
    }
}
