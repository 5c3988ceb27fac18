/*
 * Exposes the flexible competition data view model through a settable property and holds nothing
 * else.
 */
using Prism.Commands;
using MelbeVex.Ui.Infrastructure.Properties;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    public class FlexibleCompetitionGlobalActionsViewModel
    {
        public IFlexibleCompetitionDataViewModel FlexibleCompetitionDataViewModel { get; set; }
    }
}
