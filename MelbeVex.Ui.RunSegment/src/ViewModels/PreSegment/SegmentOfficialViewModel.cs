/*
 * Same shape for segment officials: the SegmentOfficialType is fixed by the constructor. Official,
 * the only notifying property, holds the SegmentOfficialDto currently assigned to that role.
 */
using ServiceContracts.Events.Officials;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;

namespace MelbeVex.Ui.RunSegment.ViewModels.PreSegment
{
    public class SegmentOfficialViewModel: ViewModelBase
    {
        private SegmentOfficialDto _segmentOfficial;

        public SegmentOfficialType Function { get; private set; }

        public SegmentOfficialDto Official 
        { 
            get => _segmentOfficial;
            set 
            { 
                _segmentOfficial = value;
                RaisePropertyChanged();
            }
        }
        public SegmentOfficialViewModel(SegmentOfficialType function)
        {
            Function = function;
        }
    }
}
