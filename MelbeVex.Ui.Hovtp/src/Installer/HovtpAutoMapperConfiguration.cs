/*
 * AutoMapper profile that maps setting DTOs to and from the current-setting view model, and client
 * settings to DTOs.
 */
using AutoMapper;
using ServiceContracts.Hovtp.Models;
using MelbeVex.Ui.Hovtp.ViewModels;

namespace MelbeVex.Ui.Hovtp.Installer
{
    public class HovtpAutoMapperConfiguration : Profile
    {
        public HovtpAutoMapperConfiguration()
        {
            // ConnectionState is ignored when mapping from a DTO, so the view model keeps its own
            // value.
            CreateMap<SettingDto, CurrentSettingViewModel>().ForMember(model => model.ConnectionState, expression => expression.Ignore());
            CreateMap<CurrentSettingViewModel, SettingDto>();
            // Id is not taken from the client setting, so it keeps the DTO's default.
            CreateMap<ServiceContracts.Hovtp.ClientSetting, SettingDto>().ForMember(dto => dto.Id, expression => expression.Ignore());
        }
    }
}
