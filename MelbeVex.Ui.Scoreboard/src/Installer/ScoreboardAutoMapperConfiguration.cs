/*
 * Sets up AutoMapper maps for the scoreboard settings contracts. A load response fills
 * ScoreboardSettingsViewModel, and the view model maps back into a save request.
 */
using MelbeVex.Ui.Infrastructure.Permissions;
using DevExpress.Mvvm.Native;
using Prism.Commands;
using AutoMapper;
using ScoreBoard = ServiceContracts.ScoreBoard;
using MelbeVex.Ui.Scoreboard.ViewModels;

namespace MelbeVex.Ui.Scoreboard.Installer
{
    public class ScoreboardAutoMapperConfiguration : Profile
    {
        public ScoreboardAutoMapperConfiguration()
        {
            // These two members are ignored, so the map never looks for matching response members
            // and never overwrites them on the view model.
            CreateMap<ScoreBoard.LoadScbSettingsResponse, ScoreboardSettingsViewModel>()
                .ForMember(x => x.SendNamesUpdateCommand, opt => opt.Ignore())
                .ForMember(x => x.PermissionProvider, opt => opt.Ignore());

            CreateMap<ScoreboardSettingsViewModel, ScoreBoard.SaveScbSettingsRequest>();
        }
    }
}
