using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Statistic;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Names;
using ServiceContracts.Settings;
using ServiceContracts.Setup;
using ISA = MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Infrastructure.DtoConverter;

public partial class AutoMapperConfiguration : Profile
{
    /// <summary>
    ///     Competitions, categories, segments, people and elements
    /// </summary>
    private void HandleCompetitionsCategoriesPeopleAndElements()
    {
        // MaxDepth counts every nesting level below the mapped object (MaxDepth(1) maps no nested
        // object at all), which keeps back-references between settings and events from recursing.
        CreateMap<CompetitionSetting, CompetitionDto>()
            .ForMember(dto => dto.IsMultiSportCompetition, opt => opt.MapFrom(setting => setting.IsMultiSportCompetition()))
            .ForMember(dto => dto.IsInternationalCompetition, opt => opt.MapFrom(setting => setting.IsInternationalCompetition()))
            .ForMember(dto => dto.SettingsId, opt => opt.MapFrom(setting => setting.Id))
            .ForMember(dto => dto.Id, opt => opt.Ignore())
            .MaxDepth(1);

        // AfterMap runs after the member mappings, so values mapped from CompetitionSetting
        // overwrite any same-named members filled from the event itself; the setting map ignores
        // Id, so the event's own Id survives, while SettingsId is taken from the setting's Id.
        // MaxDepth(2) lets the categories (with their segments) under the event be mapped.
        CreateMap<CompetitionEvent, CompetitionDto>()
            .AfterMap((@event, dto, context) => context.Mapper.Map(@event.CompetitionSetting, dto))
            .ForMember(dto => dto.CustomLevels, opt => opt.Ignore())
            .MaxDepth(2);

        CreateMap<CompetitionSetting, CompetitionDetailsDto>()
            .ForMember(dto => dto.Nation, opt => opt.Ignore())
            .ForMember(dto => dto.Id, opt => opt.Ignore());

        // The AfterMap here likewise runs last. Because the setting map ignores Id and Nation,
        // the event's Id and the computed Nation survive it. A missing nation yields an empty
        // string rather than null.
        CreateMap<CompetitionEvent, CompetitionDetailsDto>()
            .ForMember(dto => dto.Nation, opt =>
                opt.MapFrom(@event => @event.CompetitionSetting.Nation == null ? string.Empty : @event.CompetitionSetting.Nation.NocCode))
            .ForMember(dto => dto.SettingsId, opt => opt.MapFrom(@event => @event.CompetitionSetting.Id))
            .AfterMap((@event, dto, context) => context.Mapper.Map(@event.CompetitionSetting, dto))
            .MaxDepth(1);

        // Id and Nation are ignored so that applying a DTO onto an existing setting never replaces
        // its identity or its nation reference. Those have to be assigned separately.
        CreateMap<CompetitionDetailsDto, CompetitionSetting>().ForMember(setting => setting.Id, opt => opt.Ignore())
            .ForMember(setting => setting.Nation, opt => opt.Ignore()).IgnoreAllPropertiesWithAnInaccessibleSetter();

        // Categories is ignored so the incoming DTO cannot replace the event's category
        // collection. The AfterMap then pushes the same DTO into the event's existing
        // CompetitionSetting, which must therefore be non-null.
        CreateMap<CompetitionDetailsDto, CompetitionEvent>().ForMember(@event => @event.Id, opt => opt.Ignore())
            .ForMember(@event => @event.Categories, opt => opt.Ignore()).IgnoreAllPropertiesWithAnInaccessibleSetter()
            .AfterMap((dto, @event, context) => context.Mapper.Map(dto, @event.CompetitionSetting));

        CreateMap<OdfCompetition, CompetitionDetailsDto>()
            .ForMember(dto => dto.Id, opt => opt.Ignore())
            .ForMember(dto => dto.CompetitionType, opt => opt.Ignore());

        CreateMap<CompetitionDetailsDto, OdfCompetition>()
            .ForMember(competition => competition.Id, opt => opt.Ignore())
            .ForMember(competition => competition.CompetitionSetting, opt => opt.Ignore());

        CreateMap<CategoryParameterDto, Category>().ForMember(category => category.Id, opt => opt.Ignore());

        CreateMap<Category, CategoryDto>().ForMember(dto => dto.ParentEventType, opt =>
                opt.MapFrom(category => category.ParentEvent.IsTeamCompetition ? ParentEventType.TeamEvent : ParentEventType.Event))
            .ForMember(dto => dto.CodeIndex,
                opt => opt.MapFrom(category => category.CodeIndex.MapToCodeIndexValue()));

        // The CategoryDto-to-Category map recomputes AllowMixedGender from Type. The pair,
        // dance and synchronized types keep the incoming flag, Solo is forced to true, and every
        // other type is cleared to null, so a client cannot set mixed gender for a type that does
        // not allow it.
        CreateMap<CategoryDto, Category>().ForMember(category => category.Segments, opt => opt.Ignore())
            .ForMember(category => category.Id, opt => opt.Ignore())
            .ForMember(category => category.CodeIndex, opt => opt.MapFrom(dto => dto.CodeIndex.MapToCodeIndex()))
            .ForMember(category => category.AllowMixedGender, opt =>
                opt.MapFrom(dto => (dto.Type == CategoryTypeDto.Pairs) ||
                                  (dto.Type == CategoryTypeDto.IceDance) ||
                                  (dto.Type == CategoryTypeDto.SynchronizedSkating)
                    ? dto.AllowMixedGender
                    : dto.Type == CategoryTypeDto.SoloIceDance
                        ? true
                        : (bool?)null));

        CreateMap<Segment, SegmentDto>().ForMember(dto => dto.ExternalSegmentId, opt =>
                opt.MapFrom(segment => segment.ExternalSegmentId));
        // A segment without a stored parameter still gets one, filled from the segment's own fields.
        CreateMap<Segment, SegmentDetailDto>().IncludeBase<Segment, SegmentDto>()
            .AfterMap((segment, dto, context) => dto.SegmentParameter ??= context.Mapper.Map<SegmentParameterDto>(segment));
        // An unset date (DateTime.MinValue) is stored as null; the mapped parameter points back to its segment.
        CreateMap<SegmentDetailDto, Segment>().AfterMap((dto, segment) =>
        {
            if (segment.StartTime.GetValueOrDefault() == default(DateTime)) segment.StartTime = null;
            if (segment.SegmentParameter != null) segment.SegmentParameter.Segment = segment;
        });

        CreateMap<Segment, SegmentParameterDto>()
            .ForMember(dto => dto.Id, opt => opt.Ignore());
        // A custom rule updates the segment it is applied to, which keeps its own Id.
        CreateMap<SegmentParameterDto, Segment>()
            .ForMember(segment => segment.Id, opt => opt.Ignore());
        CreateMap<AccreditationDto, Accreditation>();
        CreateMap<Accreditation, AccreditationDto>()
            .ForMember(dto => dto.SettingsId, opt => opt.MapFrom(accreditation => accreditation.Setting.Id));
        CreateMap<Ceremony, CeremonyDto>();
        CreateMap<CeremonyDto, Ceremony>();
        CreateMap<ISA.Statistic, StatisticDto>();
        CreateMap<StatisticDto, ISA.Statistic>();

        CreateMap<ISA.Person, PersonDto>()
            .ForMember(dto => dto.Accreditations, opt => opt.Ignore())
            .AfterMap(
                (person, dto, context) =>
                {
                    // Accreditations is enumerated as key/value pairs; FirstOrDefault on an empty
                    // collection yields a default pair whose Value is null, so the check below is
                    // what keeps a person with no accreditation from throwing.
                    var keyValuePair = person.Accreditations.FirstOrDefault();

                    // Without an accreditation, AccreditationId, AccreditationStatus and
                    // MainFunctionId stay at whatever the member mapping left them, since
                    // Accreditations is ignored and nothing else sets them.
                    if (keyValuePair.Value == null) return;

                    dto.AccreditationId = keyValuePair.Value.AccreditationId;
                    dto.AccreditationStatus =
                        context.Mapper.Map<AccreditationStatusDto>(
                            keyValuePair.Value.AccreditationStatus);
                    dto.MainFunctionId = keyValuePair.Value.MainFunctionId;
                })
            .ForMember(dto => dto.Participation, opt => opt.MapFrom<ParticipationConverterForPeople>())
            .ForMember(dto => dto.NocCode,
                opt => opt.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode))
            .ForMember(dto => dto.Club,
                opt => opt.MapFrom(person => person.Club == null ? string.Empty : person.Club.ShortName))
            .ForMember(dto => dto.Coaches,
                opt => opt.MapFrom(person => person.Single.Coaches));

        // Accreditations, Nation and Club are ignored so a save request cannot
        // overwrite them. Those members are resolved outside this mapping.
        CreateMap<SavePerson, ISA.Person>()
            .ForMember(person => person.Accreditations, opt => opt.Ignore())
            .ForMember(person => person.Nation, opt => opt.Ignore())
            .ForMember(person => person.Club, opt => opt.Ignore());

        CreateMap<ElementSinglePair, ElementDto>().IncludeBase<Element, ElementDto>();

        CreateMap<ElementIceDance, ElementDto>().IncludeBase<Element, ElementDto>();

        CreateMap<ElementSynchronizedSkating, ElementDto>().IncludeBase<Element, ElementDto>()
            .ForMember(dto => dto.DifficultyCombinations, opt => opt.Ignore());

        CreateMap<ElementSoloIceDance, ElementDto>().IncludeBase<Element, ElementDto>();

        // Each element subtype includes this base map, so this resolver is the only source for
        // Type. Names are never filled from the element.
        CreateMap<Element, ElementDto>().ForMember(dto => dto.Type, opt => opt.MapFrom<ElementTypeResolver>())
            .ForMember(dto => dto.Names, opt => opt.Ignore());

        // An element DTO is turned into the concrete element class by the type converter, which
        // uses the per-class maps below.
        CreateMap<ServiceContracts.Settings.ElementDto, Element>().ConvertUsing<ElementTypeConverter>();

        // These same-type maps copy one element onto another while keeping the target's Id, so the
        // destination's stored identity is not replaced.
        CreateMap<ElementIceDance, ElementIceDance>().ForMember(element => element.Id, opt => opt.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementIceDance>().ForMember(element => element.Type, opt => opt.Ignore())
            .ForMember(element => element.Group, opt => opt.MapFrom<ElementGroupResolver>());

        CreateMap<ElementSinglePair, ElementSinglePair>().ForMember(element => element.Id, opt => opt.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSinglePair>().ForMember(element => element.Type, opt => opt.Ignore())
            .ForMember(element => element.Group, opt => opt.MapFrom<ElementGroupResolver>());

        // DifficultyCombinations is skipped both in copying and in mapping from the DTO, so the
        // target's existing combinations stay as they were.
        CreateMap<ElementSynchronizedSkating, ElementSynchronizedSkating>().ForMember(element => element.Id, opt => opt.Ignore())
            .ForMember(element => element.DifficultyCombinations, opt => opt.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSynchronizedSkating>().ForMember(element => element.Type, opt =>
                opt.Ignore())
            .ForMember(element => element.Group, opt => opt.MapFrom<ElementGroupResolver>()).ForMember(element => element.DifficultyCombinations,
                opt => opt.Ignore());

        CreateMap<ElementSoloIceDance, ElementSoloIceDance>().ForMember(element => element.Id, opt => opt.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSoloIceDance>().ForMember(element => element.Type, opt => opt.Ignore())
            .ForMember(element => element.Group, opt => opt.MapFrom<ElementGroupResolver>());
    }
}
