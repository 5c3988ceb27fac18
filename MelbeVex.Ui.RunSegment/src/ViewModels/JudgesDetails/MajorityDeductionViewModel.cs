/*
 * Holds one majority deduction for display. It copies the name, value, count and index from a
 * MajorityDeduction and wraps each per-judge detail in an enabled ScorePresentationViewModel with
 * the MajorityDeductions column type. Unlike DeductionViewModel, its setters only raise change
 * notifications and never mark the model dirty.
 */
using System.Collections.Generic;
using ServiceContracts.Publisher.LiveScores.Deductions;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    using MelbeVex.Ui.Infrastructure.ViewModels;

    /// <summary>
    /// The majority deduction view model.
    /// </summary>
    public class MajorityDeductionViewModel : DirtyIndicationViewModel
    {
        private string _name;

        private decimal _value;

        private int _count;

        /// <summary>
        /// Gets the deductionIndex.
        /// </summary>
        public int DeductionIndex { get; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public decimal Value
        {
            get => _value;
            set
            {
                _value = value;
                RaisePropertyChanged();
            }
        }

        public int Count
        {
            get => _count;
            set
            {
                _count = value;
                RaisePropertyChanged();
            }
        }

        public IDictionary<int, ScorePresentationViewModel> DeductionDetails { get; set; }

        public MajorityDeductionViewModel(MajorityDeduction majorityDeduction)
        {
            Name = majorityDeduction.Name;
            Value = majorityDeduction.Value;
            Count = majorityDeduction.Count;
            DeductionIndex = majorityDeduction.DeductionIndex;
            DeductionDetails = new Dictionary<int, ScorePresentationViewModel>();
            foreach (var deductionDetail in majorityDeduction.DeductionDetails)
            {
                // Each cell keeps the source key, both as its dictionary key and as the index
                // passed to the cell, so the key links the cell back to the source detail.
                DeductionDetails.Add(new KeyValuePair<int, ScorePresentationViewModel>(deductionDetail.Key, new ScorePresentationViewModel(deductionDetail.Key, deductionDetail.Value, DynamicJudgeColumnType.MajorityDeductions, true)));
            }
            // Called after all values are loaded so the model begins in the clean state.
            SetDirty(false);
        }
    }
}
