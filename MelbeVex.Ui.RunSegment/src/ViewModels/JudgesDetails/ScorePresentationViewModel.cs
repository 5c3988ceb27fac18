/*
 * Holds one editable judge cell value, validates it by column type and tracks whether it differs
 * from the value it was created with. Setting Value runs ValidateScore and then CheckDirty. The
 * constructor and ResetToInitialValue write the backing field directly, so neither validates nor
 * marks the cell dirty. Detail cells accept whole numbers from -5 to 5, component cells accept 0
 * to 10 in quarter steps, and an empty value is valid for both.
 */
using System;
using System.Globalization;
using MelbeVex.Ui.Infrastructure;
// ReSharper disable ExplicitCallerInfoArgument

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class ScorePresentationViewModel : Prism.Mvvm.BindableBase
    {
        private readonly object _initialValue;
        private readonly DynamicJudgeColumnType _type;
        private string _invalidMessage;
        private bool _isDirty;
        private bool _isInvalid;
        private object _value;

        public string InvalidMessage
        {
            get => _invalidMessage;
            set
            {
                _invalidMessage = value;
                RaisePropertyChanged(nameof(InvalidMessage));
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged(nameof(IsDirty));
            }
        }

        public bool IsEnabled { get; set; }

        public bool IsInvalid
        {
            get => _isInvalid;
            set
            {
                _isInvalid = value;
                RaisePropertyChanged(nameof(IsInvalid));
            }
        }

        public int JudgeIndex { get; set; }

        public object Value
        {
            get => _value;
            set
            {
                // Both sides are object, so this compares references; PropertyChanged is still
                // raised when nothing changed.
                if (_value != value)
                {
                    _value = value;
                    ValidateScore(value);
                    CheckDirty();
                }

                RaisePropertyChanged(nameof(Value));
            }
        }

        public ScorePresentationViewModel(int key, object value, DynamicJudgeColumnType type, bool isEnabled = true)
        {
            _initialValue = value;
            _type = type;
            JudgeIndex = key;
            IsEnabled = isEnabled;
            _value = value;
        }

        public void ResetToInitialValue()
        {
            _value = _initialValue;
            IsInvalid = false;
            IsDirty = false;
            RaisePropertyChanged(nameof(Value));
        }

        private void CheckDirty()
        {
            // Column types other than Detail and Components become dirty on any change.
            if (_type == DynamicJudgeColumnType.Detail || _type == DynamicJudgeColumnType.Components)
            {
                if (_initialValue != null)
                {
                    // Both sides are parsed as doubles in the current culture, and a failed parse
                    // yields 0, so an initial "3" and a new "3.0" count as clean.
                    double.TryParse(_initialValue.ToString(), out var valueToCompareOne);
                    double.TryParse(Convert.ToString(Value), out var valueToCompareTwo);

                    // An empty initial value stays dirty even when the new value parses to the
                    // same 0, for example a new value of "0".
                    if (_initialValue.ToString() == string.Empty && valueToCompareOne.Equals(valueToCompareTwo))
                    {
                        IsDirty = true;
                        return;
                    }

                    // Convert.ToString turns a null Value into an empty string, so clearing an
                    // initial "0" compares 0 with 0 yet is still marked dirty by the empty check.
                    IsDirty = !valueToCompareOne.Equals(valueToCompareTwo) ||
                              (valueToCompareOne == 0 && Convert.ToString(Value) == string.Empty);
                    return;
                }

                // With no initial value, any change is dirty.
                IsDirty = true;
                return;
            }

            IsDirty = true;
        }

        private static bool IsValidComponentScore(decimal parsedValue)
        {
            // True only for multiples of 0.25: 7.75 gives 31 / 4 = 7.75 and a difference of 0,
            // while 7.8 gives 7.75 and a difference of 0.05.
            return parsedValue - (Math.Floor(parsedValue * 4.0m) / 4.0m) == 0;
        }

        private void ValidateScore(object value)
        {
            switch (_type)
            {
                case DynamicJudgeColumnType.None:
                    // IsInvalid is left as it is for this type.
                    InvalidMessage = string.Empty;
                    break;
                case DynamicJudgeColumnType.Detail:
                    // Detail values must be strings or null for these casts; "2.5" fails the
                    // integer parse and is marked invalid, as is "6".
                    var detailValueSuccessfullyParsed = int.TryParse((string) Value, out var detailIntValue);
                    if (string.IsNullOrEmpty((string) value) ||
                        detailValueSuccessfullyParsed && detailIntValue <= 5 && detailIntValue >= -5)
                    {
                        IsInvalid = false;
                        InvalidMessage = string.Empty;
                    }
                    else
                    {
                        IsInvalid = true;
                        InvalidMessage = Properties.Resources.ValueBetweenMinusFiveAndFive;
                    }

                    break;
                case DynamicJudgeColumnType.Components:
                {
                    // Invariant culture with only a decimal point allowed, so "7.5" parses but
                    // "7,5" and any signed value do not; values outside 0 to 10 or off quarter
                    // steps are invalid.
                    var componentValueSuccessfullyParsed = decimal.TryParse(Value?.ToString(), NumberStyles.AllowDecimalPoint,
                        CultureInfo.InvariantCulture, out var componentDecimalValue);

                    if (string.IsNullOrEmpty((string) value) || componentValueSuccessfullyParsed &&
                        componentDecimalValue <= 10 && componentDecimalValue >= 0 &&
                        IsValidComponentScore(componentDecimalValue))
                    {
                        IsInvalid = false;
                        InvalidMessage = string.Empty;
                    }
                    else
                    {
                        IsInvalid = true;
                        InvalidMessage = Properties.Resources.ValueBetweenZeroAndTenUsingQuarterSteps;
                    }

                    break;
                }
            }
        }
    }
}
