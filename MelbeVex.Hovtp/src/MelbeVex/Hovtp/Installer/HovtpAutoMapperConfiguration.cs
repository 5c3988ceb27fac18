/*
 * AutoMapper profile that maps the client status enum onto ConnectionState and converts the
 * connect and disconnect contracts to and from SettingDto.
 */
using AutoMapper;
using ServiceContracts.Hovtp;
using ServiceContracts.Hovtp.Models;
using DradeZa.HttpOvtp;

namespace MelbeVex.Hovtp.Installer;

public class HovtpAutoMapperConfiguration : Profile
{
    public HovtpAutoMapperConfiguration()
    {
        CreateMap<HttpOvtpClientStatus, ConnectionState>();

        // Id is ignored in these four maps, so neither SettingDto nor the responses take an Id
        // from the source.
        CreateMap<ConnectClientRequest, SettingDto>()
            .ForMember(dto => dto.Id, expression => expression.Ignore());
        CreateMap<DisconnectClientRequest, SettingDto>()
            .ForMember(dto => dto.Id, expression => expression.Ignore());

        CreateMap<SettingDto, ConnectClientResponse>()
            .ForMember(dto => dto.Id, expression => expression.Ignore());
        CreateMap<SettingDto, DisconnectClientResponse>()
            .ForMember(dto => dto.Id, expression => expression.Ignore());
    }
}
