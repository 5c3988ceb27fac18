/*
 * Registers the AutoMapper maps that turn people-module service DTOs and responses into view-model
 * wrappers and save requests. Most maps go one way and match members by name. The team and
 * synchronized-team maps also run in reverse, so edited wrappers can become DTOs again.
 */
using System.Linq.Expressions;
using AutoMapper;
using MelbeVex.Ui.People.ViewModels;
using MelbeVex.Ui.People.ViewModels.Couples;
using MelbeVex.Ui.People.ViewModels.People;
using MelbeVex.Ui.People.ViewModels.SynchronizedTeams;
using MelbeVex.Ui.People.ViewModels.Teams;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Athletes.Statistic;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Athletes.UniversityFields;

namespace MelbeVex.Ui.People.Installer {
    public class PeopleAutoMapper : Profile {
        public PeopleAutoMapper()
        {
            CreateMap<TeamDto, SaveTeamRequest>();
            // ReverseMap makes this map two-way. The ForMember after it applies to the reversed
            // direction, so a TeamDto built from a TeamWrapper takes its Id from the wrapper's
            // CompetitorIdentifier.Id.
            CreateMap<TeamDto, TeamWrapper>()
                .ReverseMap()
                .ForMember(d => d.Id, s => s.MapFrom(d => d.CompetitorIdentifier.Id));

            // Same two-way setup as the team map: going back to the DTO, Id is filled from
            // CompetitorIdentifier.Id.
            CreateMap<SynchronizedTeamDto, SynchronizedTeamWrapper>()
                .ReverseMap()
                .ForMember(d => d.Id, s => s.MapFrom(d => d.CompetitorIdentifier.Id));

            CreateMap<TeamDetailsDto, SaveTeamMembersRequest>();

            CreateMap<SaveTeamResponse, TeamDto>();
            CreateMap<SaveSynchronizedTeamResponse, SynchronizedTeamDto>();
            CreateMap<SaveTeamMembersResponse, TeamMemberDto>();

            CreateMap<PersonDto, TeamMemberDto>();
            CreateMap<PersonDto, PersonWrapper>();
            CreateMap<StatisticDto, ViewModels.StatisticViewModel>();
            CreateMap<AccreditationDto, AccreditationWrapper>();
            CreateMap<GetUniversityNamesResponse, UniversityFieldsViewModel>();
            CreateMap<CoupleDto, CoupleWrapper>();
            CreateMap<CoupleWrapper, SaveCoupleDto>();
        }
    }
}
