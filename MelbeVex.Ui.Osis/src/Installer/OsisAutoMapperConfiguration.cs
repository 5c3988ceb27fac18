/*
 * Converts OSIS connection settings in both directions between the service contract and the view
 * model. The response's nested Main and Backup endpoints are flattened into four view model
 * properties for display. On save, those four properties are regrouped into two
 * ClientConnectionInformation objects for the save request.
 */
using AutoMapper;
using MelbeVex.Ui.Osis.ViewModels;
using ServiceContracts.Osis;

namespace MelbeVex.Ui.Osis.Installer
{
    public class OsisAutoMapperConfiguration : Profile
    {
        public OsisAutoMapperConfiguration()
        {
            CreateMap<OsisConnectionSettingsResponse, OsisMainViewModel>()
                .ForMember(dest => dest.MainAddress, opt => opt.MapFrom(src => src.Main.Address))
                .ForMember(dest => dest.MainPort, opt => opt.MapFrom(src => src.Main.Port))
                .ForMember(dest => dest.BackupAddress, opt => opt.MapFrom(src => src.Backup.Address))
                .ForMember(dest => dest.BackupPort, opt => opt.MapFrom(src => src.Backup.Port));


            // A new ClientConnectionInformation is built from the current view model values each
            // time this map runs.
            CreateMap<OsisMainViewModel, SaveOsisConnectionSettingsRequest>()
                .ForMember(
                    x => x.Main,
                    opt => opt.MapFrom(model => new ServiceContracts.ExpertLegacy.ClientConnectionInformation
                    {
                        Address = model.MainAddress,
                        Port = model.MainPort
                    }))
                .ForMember(
                    x => x.Backup,
                    opt => opt.MapFrom(model => new ServiceContracts.ExpertLegacy.ClientConnectionInformation
                    {
                        Address = model.BackupAddress,
                        Port = model.BackupPort
                    }));
        }
    }
}
