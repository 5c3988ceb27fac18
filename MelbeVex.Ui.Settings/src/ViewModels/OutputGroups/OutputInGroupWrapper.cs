/*
 * Exposes the fields of one output-in-group DTO as bindable properties. Every setter writes
 * straight into the DTO held by Item, so that DTO always shows the current edits and can be saved
 * without copying. Each setter raises PropertyChanged even when the value is unchanged.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Settings.ViewModels.OutputGroups
{
    public class OutputInGroupWrapper : DirtyIndicationViewModel
    {
        public bool Distribute
        {
            get { return Item.Distribute; }
            set
            {
                Item.Distribute = value;
                RaisePropertyChanged ();
            }
        }

        /// <summary>
        /// The same DTO instance that sits in the owning group's DTO Outputs list.
        /// </summary>
        public OutputInGroupDto Item { get; }

        public OutputMode Mode
        {
            get { return Item.Mode; }
            set
            {
                Item.Mode = value;
                RaisePropertyChanged ();
            }
        }

        public int NumberOfCopies
        {
            get { return Item.NumberOfCopies; }
            set
            {
                Item.NumberOfCopies = value;
                RaisePropertyChanged ();
            }
        }

        public bool ReOpen
        {
            get { return Item.ReOpen; }
            set
            {
                Item.ReOpen = value;
                RaisePropertyChanged ();
            }
        }

        /// <summary>
        /// The owning group's OutputsView sorts live on this property, so setting it moves the row;
        /// move and remove logic in the settings page keeps values numbered 1..Count.
        /// </summary>
        public int SortOrder
        {
            get { return Item.SortOrder; }
            set
            {
                Item.SortOrder = value;
                RaisePropertyChanged ();
            }
        }

        public OutputInGroupWrapper (OutputInGroupDto outputInGroup)
        {
            Item = outputInGroup;
        }
    }
}
