/*
 * Editable view model for one deduction. The constructor copies the name, flags, index, value,
 * count and fall counts from a Deduction and then clears the dirty flag. Later edits through
 * Count, FallIn, FallOut or Value ignore unchanged values. Otherwise they store the new value,
 * mark the model dirty and rerun validation before notifying the view. The three counts are stored
 * as int, with zero standing for empty, and are exposed as nullable.
 */
using ServiceContracts.Publisher.LiveScores.Deductions;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    using MelbeVex.Ui.Infrastructure.ViewModels;
    using MelbeVex.Ui.RunSegment.Properties;

    public class DeductionViewModel : DirtyIndicationViewModel
    {
        private int _count;
        private int _fallIn;
        private int _fallOut;
        private string _invalidCountMessage;
        private string _invalidValueMessage;
        private bool _isFall;
        private bool _isInvalidCount;
        private bool _isInvalidValue;
        private string _name;
        private decimal _value;

        public int? Count
        {
            // Zero and empty are the same state here. A stored 0 reads back as null, and setting
            // null stores 0.
            get => _count != 0 ? _count : (int?) null;
            set
            {
                // The stored int is compared with the nullable input. When the stored count is 0,
                // setting null is not equal, so it still marks the model dirty and revalidates.
                if (_count == value)
                {
                    return;
                }

                _count = value.GetValueOrDefault();
                SetDirty(true);
                ValidateCount(value);
                RaisePropertyChanged();
            }
        }

        public int DeductionIndex { get; }

        public int? FallIn
        {
            get => _fallIn != 0 ? _fallIn : (int?) null;
            set
            {
                if (_fallIn == value)
                {
                    return;
                }

                _fallIn = value.GetValueOrDefault();
                SetDirty(true);
                // FallIn, FallOut and Count share ValidateCount, so all three write the same
                // IsInvalidCount flag and message. The most recent edit decides the flag.
                ValidateCount(value);
                RaisePropertyChanged();
            }
        }

        public int? FallOut
        {
            get => _fallOut != 0 ? _fallOut : (int?) null;
            set
            {
                if (_fallOut == value)
                {
                    return;
                }

                _fallOut = value.GetValueOrDefault();
                SetDirty(true);
                ValidateCount(value);
                RaisePropertyChanged();
            }
        }

        public string InvalidCountMessage
        {
            get => _invalidCountMessage;
            set
            {
                _invalidCountMessage = value;
                RaisePropertyChanged();
            }
        }

        public string InvalidValueMessage
        {
            get => _invalidValueMessage;
            set
            {
                _invalidValueMessage = value;
                RaisePropertyChanged();
            }
        }

        public bool IsFall
        {
            get => _isFall;
            set
            {
                _isFall = value;
                RaisePropertyChanged();
            }
        }

        public bool IsInvalidCount
        {
            get => _isInvalidCount;
            set
            {
                _isInvalidCount = value;
                RaisePropertyChanged();
            }
        }
        
        public bool IsInvalidValue
        {
            get => _isInvalidValue;
            set
            {
                _isInvalidValue = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Set only in the constructor, from the source deduction.
        /// </summary>
        public bool IsMajority { get; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged();
            }
        }

        public decimal Value
        {
            get => _value;
            set
            {
                if (_value == value)
                {
                    return;
                }

                _value = value;
                SetDirty(true);
                // Only negative values raise IsInvalidValue; zero is accepted.
                ValidateValue(value);
                RaisePropertyChanged();
            }
        }

        public DeductionViewModel(Deduction deduction)
        {
            Name = deduction.Name;
            IsMajority = deduction.IsMajority;
            IsFall = deduction.IsFall;
            DeductionIndex = deduction.DeductionIndex;
            // The constructor assigns these fields directly rather than through the setters. This
            // skips the dirty marking and validation that the setters perform.
            _value = deduction.Value;
            _count = deduction.Count;
            _fallOut = deduction.FallsOut;
            _fallIn = deduction.FallsIn;
            // Called last so that the model starts clean after loading from the deduction.
            SetDirty(false);
        }

        private void ValidateCount(int? count)
        {
            // A null count compares as false, so an empty count is valid and only negatives are
            // flagged. The message text is assigned on every call whatever the result, so
            // IsInvalidCount alone says whether it applies.
            IsInvalidCount = count < 0;
            InvalidCountMessage = Resources.ValueEmptyOrGreaterThanZero;
        }
        
        private void ValidateValue(decimal value)
        {
            // As with counts, the message is set every time, and IsInvalidValue decides whether it
            // is relevant.
            IsInvalidValue = value < 0;
            InvalidValueMessage = Resources.ValueGreaterThanZero;
        }
    }
}
