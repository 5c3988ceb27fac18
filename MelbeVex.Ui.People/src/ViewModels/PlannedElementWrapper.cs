/*
 * Exposes a PlannedElement for editing: each property reads and writes the wrapped Item directly
 * and raises PropertyChanged. The wrapper keeps no copy, so the element it was given carries every
 * edit. The parameterless constructor starts a blank element.
 */
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts.Athletes.PerformanceDetails;

namespace MelbeVex.Ui.People.ViewModels
{
    public class PlannedElementWrapper : DirtyIndicationViewModel
    {
        #region Public properties
        public decimal BaseValue
        {
            get => Item.BaseValue;
            set
            {
                Item.BaseValue = value;
                RaisePropertyChanged();
            }
        }

        public int ElementNo
        {
            get => Item.ElementNo;
            set
            {
                Item.ElementNo = value;
                RaisePropertyChanged();
            }
        }

        public PlannedElement Item { get; }

        public string LongName
        {
            get => Item.LongName;
            set
            {
                Item.LongName = value;
                RaisePropertyChanged();
            }
        }

        public string Transition
        {
            get => Item.Transition;
            set
            {
                Item.Transition = value;
                RaisePropertyChanged();
            }
        }

        public string UnitName
        {
            get => Item.UnitName;
            // LongName is notified too, so bindings re-read it after the unit changes.
            set
            {
                Item.UnitName = value;
                RaisePropertyChanged();
                RaisePropertyChanged(nameof(LongName));
            }
        }
        #endregion

        #region Constructor
        public PlannedElementWrapper()
        {
            Item = new PlannedElement();
        }

        /// <summary>
        /// The given element is kept by reference, not copied, and must not be null because every
        /// property dereferences Item.
        /// </summary>
        public PlannedElementWrapper(PlannedElement plannedElement)
        {
            Item = plannedElement;
        }
        #endregion
    }
}
