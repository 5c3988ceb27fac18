/*
 * Pairs an official function fixed at construction with the assigned CompetitionOfficialDto. Only
 * Official raises change notification, so assigning a different official updates the view while
 * Function stays constant.
 */
using ServiceContracts.Events.Officials;
using DevExpress.Mvvm;

namespace MelbeVex.Ui.RunSegment.ViewModels.PreSegment
{
    public class CompetitionOfficialViewModel: ViewModelBase
    {
        private CompetitionOfficialDto _competitionOfficial;

        public CompetitionOfficialDto Official 
        { 
            get => _competitionOfficial;
            set
            {
                _competitionOfficial = value;
                RaisePropertyChanged();
            }
        }

        public OfficialFunctionDto Function { get; private set; }

        public CompetitionOfficialViewModel(OfficialFunctionDto function)
        {
            Function = function;
        }
    }
}
