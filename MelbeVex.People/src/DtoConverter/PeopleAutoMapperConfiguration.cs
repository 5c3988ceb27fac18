/*
 * Defines AutoMapper mappings between athlete domain models and service-contract DTOs for teams,
 * team members, synchronized teams, competitors, persons and planned elements. Members with
 * matching names are copied by convention. Computed values come from domain methods such as
 * GetNocCode and GetClubShort. Members marked Ignore keep whatever the destination already holds.
 * For synchronized teams, an after-map step fills the accreditation id once the other members are
 * mapped.
 */
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DtoConverter;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Athletes.Teams;
using PerformanceDetails = ServiceContracts.Athletes.PerformanceDetails;

namespace MelbeVex.People.DtoConverter
{
  public class PeopleAutoMapperConfiguration : Profile
  {
    public PeopleAutoMapperConfiguration()
    {
      CreateMap<GetTeamMembersRequest, GetTeamMembersResponse>();
      // Club is ignored in this direction; the reverse map builds it from GetClubShort, so the
      // club text is never written back into the Team.
      CreateMap<TeamDto, Team>()
        .ForMember(response => response.Club, expression => expression.Ignore());

      CreateMap<Team, TeamDto>()
        .ForMember(response => response.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
        .ForMember(response => response.Club, expression => expression.MapFrom(team => team.GetClubShort()));

      // IncludeBase reuses the Team-to-TeamDto rules, so NocCode and Club are mapped here too.
      // Members flattens the dictionary's values into the DTO list.
      CreateMap<Team, TeamDetailsDto>()
        .IncludeBase<Team, TeamDto>()
        .ForMember(dto => dto.Members, expression => expression.MapFrom(team => team.Members.Values));

      CreateMap<TeamMember, TeamMemberDto>()
        .ForMember(dto => dto.Type, expression => expression.MapFrom(member => member.ParticipationType))
        .ForMember(dto => dto.NocCode, expression => expression.MapFrom(member => member.GetNocCode()));

      // Competitor is ignored, so an incoming member DTO never sets or replaces the Competitor
      // reference.
      CreateMap<TeamMemberDto, TeamMember>()
        .ForMember(dto => dto.ParticipationType, expression => expression.MapFrom(member => member.Type))
        .ForMember(dto => dto.Competitor, expression => expression.Ignore());

      CreateMap<Team, SaveTeamMembersResponse>()
        .ForMember(response => response.Members, expression => expression.MapFrom(team => team.Members.Values));

      CreateMap<Competitor, ServiceContracts.Settings.Identifier>()
        .ForMember(identifier => identifier.Id, expression => expression.MapFrom(competitor => competitor.GetExternalId()));

      // Id and the relationship members are ignored, so mapping onto an existing SynchronizedTeam
      // keeps its identity, coaches, accreditations, club and nation.
      CreateMap<SaveSynchronizedTeamDto, SynchronizedTeam>()
        .ForMember(team => team.Id, expression => expression.Ignore())
        .ForMember(team => team.Coaches, expression => expression.Ignore())
        .ForMember(team => team.Accreditations, expression => expression.Ignore())
        .ForMember(team => team.Club, expression => expression.Ignore())
        .ForMember(team => team.Nation, expression => expression.Ignore());

      CreateMap<SynchronizedTeam, SynchronizedTeamDto>()
        .ForMember(dto => dto.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
        .ForMember(dto => dto.Club, expression => expression.MapFrom(team => team.GetClubShort()))
        .ForMember(dto => dto.Participation, expression => expression.MapFrom<ParticipationConverterForSynchronizedTeams>())
        .ForMember(dto => dto.Accreditations, expression => expression.Ignore())
        .ForMember(dto => dto.FreeMusicTitle, expression => expression.Ignore())
        .ForMember(dto => dto.ShortMusicTitle, expression => expression.Ignore())
        .AfterMap(AfterManSynchronizedTeamToSynchronizedTeamDto);

      // Copies one Person onto another while keeping the target's Id and its related collections
      // and references.
      CreateMap<Person, Person>()
        .ForMember(person => person.Id, expression => expression.Ignore())
        .ForMember(person => person.Accreditations, expression => expression.Ignore())
        .ForMember(person => person.AdditionalNames, expression => expression.Ignore())
        .ForMember(person => person.Nation, expression => expression.Ignore())
        .ForMember(person => person.OfficialInCompetition, expression => expression.Ignore())
        .ForMember(person => person.OfficialsInSegment, expression => expression.Ignore())
        .ForMember(person => person.Single, expression => expression.Ignore());

      CreateMap<PlannedElement, PerformanceDetails.PlannedElement>();
      CreateMap<PerformanceDetails.PlannedElement, PlannedElement>();
    }

    private static void AfterManSynchronizedTeamToSynchronizedTeamDto(SynchronizedTeam synchronizedTeam, SynchronizedTeamDto dto)
    {
      var biggestAccreditation = synchronizedTeam.Accreditations.FirstOrDefault();
      // On an empty collection, FirstOrDefault gives a default pair whose Value is null, and the
      // method returns without setting AccreditationId. The cast to object makes this a reference
      // comparison.
      if ((object)biggestAccreditation.Value == null) return;
      dto.AccreditationId = biggestAccreditation.Value.AccreditationId;
    }
  }
}
