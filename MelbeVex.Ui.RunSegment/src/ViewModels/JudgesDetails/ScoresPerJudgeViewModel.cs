/*
 * Groups one judge's element and component score cells with an enabled flag the view can bind to.
 * Both collections start empty and are filled by the caller.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    /// <summary>
    /// Score presentation per judge.
    /// </summary>
    public class ScoresPerJudgeViewModel : BindableBase
    {
        private bool _isEnabled;
        public ObservableCollection<ScorePresentationViewModel> ComponentScores { get; set; }
        public ObservableCollection<ScorePresentationViewModel> ElementScores { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                RaisePropertyChanged();
            }
        }

        public int JudgeIndex { get; set; }
        
        /// <summary>
        /// Index 0 is labelled "Ref", and any other index gets "J" followed by the number, so 3
        /// gives "J3".
        /// </summary>
        public string JudgeIndexString => JudgeIndex == 0 ? "Ref" : $"J{JudgeIndex}";

        /// <summary>
        /// Sorting by JudgeOrder puts index 0 last. Judges 1, 2 and 3 keep their own numbers, while
        /// 0 maps to 99.
        /// </summary>
        public int JudgeOrder => JudgeIndex == 0 ? 99 : JudgeIndex;

        public ScoresPerJudgeViewModel(int judgeIndex)
        {
            JudgeIndex = judgeIndex;
            ElementScores = new ObservableCollection<ScorePresentationViewModel>();
            ComponentScores = new ObservableCollection<ScorePresentationViewModel>();
        }
    }
}
