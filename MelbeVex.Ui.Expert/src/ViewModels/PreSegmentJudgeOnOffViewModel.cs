/*
 * Reuses the judge on/off behaviour unchanged, under its own type and registration name.
 */
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using ServiceContracts.ExpertLegacy;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Expert.ViewModels
{
    public class PreSegmentJudgeOnOffViewModel : JudgeOnOffViewModel
    {
        public PreSegmentJudgeOnOffViewModel(IEventAggregator eventAggregator, IServiceFactory factory) : base(eventAggregator, factory)
        {
        }
    }
}
