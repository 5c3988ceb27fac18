/*
 * Extends SegmentDto with change notification for its two status properties, ResultStatus and
 * SegmentStatus, so bound views update when either one is reassigned. The overrides keep their
 * values in their own fields and raise PropertyChanged on every set, even when the value is the
 * same. Other inherited members raise nothing.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class SegmentTreeItemWrapper : SegmentDto, INotifyPropertyChanged
    {
        private ResultStatusDto _resultStatus;

        private ScheduleStatusDto _segmentStatus;

        public override ResultStatusDto ResultStatus
        {
            get => _resultStatus;
            set
            {
                _resultStatus = value;
                RaisePropertyChanged();
            }
        }

        public override ScheduleStatusDto SegmentStatus
        {
            get => _segmentStatus;
            set
            {
                _segmentStatus = value;
                RaisePropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
