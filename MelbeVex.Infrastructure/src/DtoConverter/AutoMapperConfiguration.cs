using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using ServiceContracts.Athletes.UniversityFields;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Print;
using ServiceContracts.Publisher;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.Infrastructure.DtoConverter
{
  public partial class AutoMapperConfiguration : Profile
  {
    public AutoMapperConfiguration()
    {
      // Id and UnitScoreLegacy are ignored so mapping unit info onto an existing Unit never overwrites
      // its identity or its score.
      CreateMap<UnitInfoDto, Unit>().ForMember(unit => unit.Id, expression => expression.Ignore())
        .ForMember(unit => unit.UnitScoreLegacy, expression => expression.Ignore());
      CreateMap<Unit, UnitInfoDto>();
      CreateMap<SaveUniversityNamesRequest, University>();
      // Same-type maps copy values onto an existing instance; Id is ignored so the target keeps
      // its own identity.
      CreateMap<University, University>().ForMember(university => university.Id, expression => expression.Ignore());

      // A university with no nation gets an empty code rather than a null.
      CreateMap<University, GetUniversityNamesResponse>()
        .ForMember(response => response.NocCode, expression => expression.MapFrom(university => university.Nation == null ? string.Empty : university.Nation.NocCode));
      CreateMap<Statistic, Statistic>().ForMember(s => s.Id, expression => expression.Ignore());
      // Internal ids, IPs and ports are never copied between connection responses.
      CreateMap<ConnectionResponse, ConnectionResponse>()
        .ForMember(destination => destination.InternalIds, expression => expression.Ignore())
        .ForMember(destination => destination.Ips, expression => expression.Ignore())
        .ForMember(destination => destination.Ports, expression => expression.Ignore());

      // PARAMETER
      CreateMap<SegmentParameterDto, SegmentParameter>()
        .ForMember(parameter => parameter.SegmentDeductions, expression => expression.Ignore())
        .ForMember(parameter => parameter.SegmentSkatingComponents, expression => expression.Ignore())
        .ForMember(parameter => parameter.Id, expression => expression.Ignore());
      // Components and deductions map to the factor lists by name here, while the reverse map
      // ignores them.
      CreateMap<SegmentParameter, SegmentParameterDto>()
        .ForMember(dto => dto.ComponentFactors, expression => expression.MapFrom(parameter => parameter.SegmentSkatingComponents))
        .ForMember(dto => dto.DeductionFactors, expression => expression.MapFrom(parameter => parameter.SegmentDeductions));
      CreateMap<SegmentSkatingComponentRule, ComponentFactorDto>();
      CreateMap<ComponentFactorDto, SegmentSkatingComponent>();
      CreateMap<SegmentSkatingComponent, ComponentFactorDto>();
      CreateMap<SegmentSkatingComponentRule, SegmentSkatingComponent>();
      CreateMap<SegmentDeductionRule, DeductionFactorDto>();
      CreateMap<DeductionFactorDto, SegmentDeduction>();
      CreateMap<SegmentDeduction, DeductionFactorDto>();
      CreateMap<SegmentDeductionRule, SegmentDeduction>();

      //Schedule
      CreateMap<Segment, SegmentScheduleDto>()
        .ForMember(dto => dto.SegmentId, expression => expression.MapFrom(segment => segment.Id));
      // Lets a rule fill the same parameter DTO; HalfTime is mapped explicitly from the rule.
      CreateMap<ISegmentRule, SegmentParameterDto>()
        .ForMember(dto => dto.StartSecondHalf, expression => expression.MapFrom(rule => rule.HalfTime));
      CreateMap<ISegmentRule, SegmentSchedule>();
      CreateMap<SaveSegmentScheduleDto, Segment>()
        .ForMember(segment => segment.Id, expression => expression.Ignore());

      // Warmup groups and ice resurfacings are not filled from the schedule, and any times already
      // in the DTO are cleared after mapping.
      CreateMap<SegmentSchedule, SegmentScheduleDto>()
        .ForMember(dto => dto.WarmupGroups, expression => expression.Ignore())
        .ForMember(dto => dto.IceResurfacings, expression => expression.Ignore())
        .AfterMap((schedule, dto) => dto.Times?.Clear()); // delete times that are still for the saving in the dto => workaround
      // Lets the Times above be mapped (and so end as an empty list, not null) before they are cleared.
      CreateMap<TimeEntry, TimeEntryDto>();
      // Times are ignored and then cleared, so a mapped schedule always ends with an empty Times
      // collection; nothing from the save DTO is kept there. Warm-up groups and ice resurfacings
      // are stored by group number, so each group number may appear only once in the DTO lists.
      CreateMap<SaveSegmentScheduleDto, SegmentSchedule>()
        .ForMember(schedule => schedule.Times, expression => expression.Ignore())
        .ForMember(schedule => schedule.WarmupGroups, expression => expression.MapFrom(dto => dto.WarmupGroups.ToDictionary(group => group.GroupNumber, group => group.GroupCount)))
        .ForMember(schedule => schedule.IceResurfacings, expression => expression.MapFrom(dto => dto.IceResurfacings.ToDictionary(resurfacing => resurfacing.GroupNumber, resurfacing => resurfacing.Duration)))
        .BeforeMap((dto, _) => dto.WarmupGroups ??= [])
        .BeforeMap((dto, _) => dto.IceResurfacings ??= [])
        .AfterMap((dto, schedule) => schedule.Times?.Clear());
      // Same rule as the save DTO: the target's Times are emptied after mapping.
      CreateMap<SegmentScheduleDto, SegmentSchedule>()
        .ForMember(schedule => schedule.Times, expression => expression.Ignore())
        .AfterMap((dto, schedule) => schedule.Times?.Clear());

      // The name depends on the segment and competitor, so it goes through a resolver rather than
      // a member copy.
      CreateMap<Entry, StartListCompetitorDto>()
        .ForMember(dto => dto.Id, expression => expression.MapFrom(new IdConverter<Entry>()))
        .ForMember(dto => dto.DisplayName,
          expression => expression.MapFrom(new DisplayedNameConverter<Entry>()));
      CreateMap<CompetitorResult, StartListCompetitorDto>()
        .ForMember(dto => dto.Id, expression => expression.MapFrom(new IdConverter<CompetitorResult>()))
        .ForMember(dto => dto.DisplayName,
          expression => expression.MapFrom(new DisplayedNameConverter<CompetitorResult>()));

      // PRINT
      CreateMap<OutputGroup, OutputGroupDto>();
      CreateMap<OutputGroupDto, OutputGroup>();
      CreateMap<OutputInGroup, OutputInGroupDto>();
      CreateMap<OutputInGroupDto, OutputInGroup>();
      // A request is versioned against its wider owner; the caller sets the owner's ids.
      CreateMap<CreatePdfRequest, CreatePdfCategoryRequest>();
      CreateMap<CreatePdfRequest, CreatePdfCompetitionRequest>();

      // The maps kept in the other files of this class.
      HandleCompetitionsCategoriesPeopleAndElements();
      HandleCouple();
      HandleCoupleToEntryDto();
      HandleOdf();
      HandleOfficialInSegment();
      HandleCompetitionOfficial();
      HandleSingleToSingleEntryDto();
      HandleTeamToTeamEntryDto();
      HandleSynchronizedTeamToSynchronizedTeamEntryDto();
    }
  }
}
