/*
 * Presents one judge slot's score as either a components or an elements value, and decides from
 * the slot key and a maximum judge index whether the slot is shown; SetData and SetMaxJudgeIndex
 * raise the notifications for the derived properties.
 */
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public class JudgeScorePresentationViewModel : Prism.Mvvm.BindableBase
    {
        private readonly JudgeDataType _type;
        private readonly int _judgeSlotKey;
        private JudgeScoreData _data;

        /// <summary>
        /// Slot 0 always shows; with a maximum of 5, slots 1 to 5 show and 6 does not. The maximum
        /// is 0 until SetMaxJudgeIndex is called, so until then only slot 0 shows.
        /// </summary>
        public bool IsDisplayed => _judgeSlotKey == 0 || _judgeSlotKey >= 1 && !(_judgeSlotKey > _maxJudgeIndex);
        private int _maxJudgeIndex;

        public JudgeScoreData Data
        {
            get => _data;
            set
            {
                _data = value;
                RaisePropertyChanged(nameof(Data));
            }
        }

        public string Index
        {
            get
            {
                // Falls back to the slot key when there is no data, so slot 0 reads Ref and slot 3
                // reads J3.
                var judgeIndex = _data?.JudgeIndex ?? _judgeSlotKey;
                return judgeIndex == 0
                    ? "Ref"
                    : $"J{judgeIndex}";
            }
        }

        /// <summary>
        /// Null without data; false only when JudgeNoc is N/A.
        /// </summary>
        public bool? IsValid => Data?.JudgeNoc != "N/A";

        public int? Value
        {
            get
            {
                return _type == JudgeDataType.Components
                    ? Data?.Components
                    : Data?.Elements;
            }
        }

        public JudgeScorePresentationViewModel(JudgeScoreData data, JudgeDataType type, int judgeSlotKey)
        {
            _type = type;
            _judgeSlotKey = judgeSlotKey;
            Data = data;
        }

        public void SetData(JudgeScoreData data)
        {
            Data = data;
            // The Data setter notifies only Data, so the derived properties are raised here.
            RaisePropertyChanged(nameof(Value));
            RaisePropertyChanged(nameof(Index));
            RaisePropertyChanged(nameof(IsValid));
        }

        public void SetMaxJudgeIndex(int maxJudgeIndex)
        {
            _maxJudgeIndex = maxJudgeIndex;
            RaisePropertyChanged(nameof(IsDisplayed));
        }
    }
}
