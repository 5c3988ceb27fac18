using AutoMapper;
using MelbeVex.Ui.Odf.ViewModels;
using ServiceContracts.Odf;

namespace MelbeVex.Ui.Odf.Installer
{
    /// <summary>
    /// Automapper configuration class for ODF module
    /// </summary>
    public class OdfAutoMapperConfiguration : Profile
    {
        public OdfAutoMapperConfiguration()
        {
            // mapping OdfConnectionResponse to OdfConnectionViewModel
            CreateMap<OdfConnectionResponse, OdfConnectionViewModel>()
                .ForMember(dest => dest.LiveMessageInterval,
                    opt => opt.MapFrom(s => s.LiveMessageInterval.Equals(0) ? (double?)null : s.LiveMessageInterval));
        }
    }
}
