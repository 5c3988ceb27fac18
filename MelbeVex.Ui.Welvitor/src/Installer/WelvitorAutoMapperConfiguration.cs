/*
 * Registers an AutoMapper profile that copies a Welvitor connection response onto the connection
 * view model.
 */
using AutoMapper;
using MelbeVex.Ui.Welvitor.ViewModels;
using ServiceContracts.Welvitor;

namespace MelbeVex.Ui.Welvitor.Installer
{
    public class WelvitorAutoMapperConfiguration : Profile
    {
        public WelvitorAutoMapperConfiguration() => CreateMap<WelvitorConnectionResponse, WelvitorConnectionViewModel>();
    }
}
