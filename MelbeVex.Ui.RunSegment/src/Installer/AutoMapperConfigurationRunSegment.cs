/*
 * Declares AutoMapper maps for the run-segment views: element details become ElementDetailModel,
 * and ranking and team ranking details become their wrapper types.
 */
using AutoMapper;
using MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails;
using MelbeVex.Ui.RunSegment.ViewModels.Result;
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Ui.RunSegment.Installer
{
    public class AutoMapperConfigurationRunSegment : Profile
    {
        #region Constructors and Destructors

        public AutoMapperConfigurationRunSegment()
        {
            // Properties are matched by AutoMapper's name conventions.
            CreateMap<ElementDetail, ElementDetailModel>();
            CreateMap<RankingDetail, RankingWrapper>();
            CreateMap<RankingDetailTeam, TeamRankingWrapper>();
        }

        #endregion
    }
}
