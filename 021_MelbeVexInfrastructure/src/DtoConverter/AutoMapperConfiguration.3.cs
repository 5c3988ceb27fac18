using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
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
        // MaxDepth(1) limits how deep nested members of the same types are mapped, which keeps
        // back-references between settings and events from recursing.
        CreateMap<CompetitionSetting, CompetitionDto>()
            .ForMember(dto => dto.IsMultiSportCompetition, un => un.MapFrom(setting => setting.IsMultiSportCompetition()))
            .ForMember(dto => dto.IsInternationalCompetition, un => un.MapFrom(setting => setting.IsInternationalCompetition()))
            .ForMember(dto => dto.OrganizerId, un => un.MapFrom(setting => setting.Id))
            .MaxDepth(1);

        // AfterMap runs after the member mappings, so values mapped from CompetitionSetting
        // overwrite any same-named members filled from the event itself, including OrganizerId
        // taken from the setting's Id.
        CreateMap<CompetitionEvent, CompetitionDto>()
            .AfterMap((@event, dto, context) => context.Mapper.Map(@event.CompetitionSetting, dto))
            .ForMember(dto => dto.CustomLevels, opt => opt.Ignore())
            .MaxDepth(1);

        CreateMap<CompetitionSetting, CompetitionDetailsDto>()
            .ForMember(dto => dto.NationCode, un => un.Ignore())
            .ForMember(dto => dto.Id, un => un.Ignore());

        // The AfterMap here likewise runs last. Because the setting map ignores Id and NationCode,
        // the event's Id and the computed NationCode survive it. A missing nation yields an empty
        // string rather than null.
        CreateMap<CompetitionEvent, CompetitionDetailsDto>().IncludeBase<CompetitionSetting, CompetitionDetailsDto>()
            .ForMember(dto => dto.NationCode, un =>
                un.MapFrom(@event => @event.CompetitionSetting.Nation == null ? string.Empty : @event.CompetitionSetting.Nation.NocCode))
            .ForMember(dto => dto.OrganizerId, un => un.MapFrom(@event => @event.CompetitionSetting.Id))
            .AfterMap((@event, dto, context) => context.Mapper.Map(@event.CompetitionSetting, dto))
            .MaxDepth(1);

        // Id and Nation are ignored so that applying a DTO onto an existing setting never replaces
        // its identity or its nation reference. Those have to be assigned separately.
        CreateMap<CompetitionDetailsDto, CompetitionSetting>().ForMember(setting => setting.Id, un => un.Ignore())
            .ForMember(setting => setting.Nation, un => un.Ignore()).IgnoreAllPropertiesWithAnInaccessibleSetter()
            .SourceMemberNamingConvention = new PascalCaseNamingConvention();

        // Categories is ignored so the incoming DTO cannot replace the event's category
        // collection. The AfterMap then pushes the same DTO into the event's existing
        // CompetitionSetting, which must therefore be non-null.
        CreateMap<CompetitionDetailsDto, CompetitionEvent>().ForMember(@event => @event.Id, un => un.Ignore())
            .ForMember(setting => setting.Categories, un => un.Ignore()).IgnoreAllPropertiesWithAnInaccessibleSetter()
            .AfterMap((dto, @event, context) => context.Mapper.Map(dto, @event.CompetitionSetting))
            .SourceMemberNamingConvention = new PascalCaseNamingConvention();

        CreateMap<OdfCompetition, CompetitionDetailsDto>()
            .ForMember(dto => dto.Id, opt => opt.Ignore())
            .ForMember(dto => dto.CompetitionType, opt => opt.Ignore());

        CreateMap<CompetitionDetailsDto, OdfCompetition>()
            .ForMember(@event => @event.Id, opt => opt.Ignore())
            .ForMember(category => category.CompetitionSetting, opt => opt.Ignore());

        CreateMap<CategoryParameterDto, Category>().ForMember(category => category.Id, un => un.Ignore());

        CreateMap<Category, CategoryDto>().ForMember(dto => dto.ParentEvent, un => un.Ignore())
            .ForMember(dto => dto.CodeIndex,
                un => un.MapFrom(category => category.CodeIndex.MapToCodeIndexValue()));

        // The CategoryDto-to-Category map recomputes AllowMixedGender from Type. The four pair,
        // dance and synchronized types keep the incoming flag, Solo is forced to true, and every
        // other type is cleared to null, so a client cannot set mixed gender for a type that does
        // not allow it.
        CreateMap<CategoryDto, Category>().ForMember(category => category.Segments, un => un.Ignore())
            .ForMember(category => category.Id, un => un.Ignore())
            .ForMember(dto => dto.CodeIndex, un => un.MapFrom(dto => dto.CodeIndex.MapToCodeIndex()))
            .ForMember(category => category.AllowMixedGender, un =>
                un.MapFrom(dto => (dto.Type == CategoryType.LadiesPairSkating) ||
                                  (dto.Type == CategoryType.MenPairSkating) ||
                                  (dto.Type == CategoryType.IceDanceCouple) ||
                                  (dto.Type == CategoryType.Synchronized)
                    ? dto.AllowMixedGender
                    : dto.Type == CategoryType.Solo
                        ? true
                        : (bool?)null));

        CreateMap<Segment, SegmentDto>().ForMember(dto => dto.SegmentId, un =>
                un.MapFrom(segment => segment.ExternalSegmentId));

        // HasSegmentParameter walks Segment.ParentCategory.ParentEvent.CompetitionSetting, so all
        // of those must be loaded and non-null. It is true only when a parameter exists and the
        // competition is not international.
        CreateMap<Segment, SegmentParameterDto>()
            .ForMember(dto => dto.SegmentId, un => un.Ignore())
            .ForMember(dto => dto.HasSegmentParameter, un =>
                un.MapFrom(segment => (segment.SegmentParameter != null) &&
                                      (!segment.ParentCategory.ParentEvent.CompetitionSetting.IsInternationalCompetition())));

        CreateMap<ISA.Person, PersonDto>()
            .ForMember(dto => dto.AccreditationDtos, un => un.Ignore())
            .AfterMap(
                (person, dto, context) =>
                {
                    // Accreditations is enumerated as key/value pairs; FirstOrDefault on an empty
                    // collection yields a default pair whose Value is null, so the check below is
                    // what keeps a person with no accreditation from throwing.
                    var keyValuePair = person.Accreditations.FirstOrDefault();

                    // Without an accreditation, AccreditationId, AccreditationStatus and
                    // MainFunctionId stay at whatever the member mapping left them, since
                    // AccreditationDtos is ignored and nothing else sets them.
                    if (keyValuePair.Value == null) return;

                    dto.AccreditationId = keyValuePair.Value.AccreditationId;
                    dto.AccreditationStatus =
                        context.Mapper.Map<AccreditationStatusDto>(
                            keyValuePair.Value.AccreditationStatus);
                    dto.MainFunctionId = keyValuePair.Value.MainFunctionId;
                })
            .ForMember(dto => dto.ParticipationId, opt => opt.MapFrom<ParticipationConverterForPeople>())
            .ForMember(dto => dto.NationNocCode,
                opt => opt.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode))
            .ForMember(dto => dto.ClubShortName,
                opt => opt.MapFrom(person => person.Club == null ? string.Empty : person.Club.ShortName))
            .ForMember(dto => dto.CoachDtos,
                opt => opt.MapFrom(person => person.Single.Coaches));

        // Accreditations, Nation, Club and StartNumber are ignored so a save request cannot
        // overwrite them. Those members are resolved outside this mapping.
        CreateMap<SavePerson, ISA.Person>()
            .ForMember(person => person.Accreditations, un => un.Ignore())
            .ForMember(person => person.Nation, opt => opt.Ignore())
            .ForMember(person => person.Club, opt => opt.Ignore())
            .ForMember(person => person.StartNumber, un => un.Ignore());

        CreateMap<ElementSinglePair, ElementDto>().IncludeBase<Element, ElementDto>()
            .ForMember(dto => dto.TypeDto, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>());

        CreateMap<ElementIceDance, ElementDto>().IncludeBase<Element, ElementDto>()
            .ForMember(dto => dto.TypeDto, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>());

        CreateMap<ElementSynchronizedSkating, ElementDto>().IncludeBase<Element, ElementDto>()
            .ForMember(dto => dto.TypeDto, un => un.Ignore())
            .ForMember(dto => dto.DifficultyCombinations, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>());

        CreateMap<ElementSoloIceDance, ElementDto>().IncludeBase<Element, ElementDto>()
            .ForMember(dto => dto.TypeDto, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>());

        // Each element subtype includes this base map, so TypeDto is ignored in the subtype maps
        // above to keep this resolver the only source for it. Name is never filled from the
        // element.
        CreateMap<Element, ElementDto>().ForMember(dto => dto.TypeDto, un => un.MapFrom<ElementTypeResolver>())
            .ForMember(dto => dto.Name, un => un.Ignore());

        // These same-type maps copy one element onto another while keeping the target's Id, so the
        // destination's stored identity is not replaced.
        CreateMap<ElementIceDance, ElementIceDance>().ForMember(element => element.Id, un => un.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementIceDance>().ForMember(dto => dto.Type, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>())
            .IncludeBase<ServiceContracts.Settings.ElementDto, Element>();

        CreateMap<ElementSinglePair, ElementSinglePair>().ForMember(element => element.Id, un => un.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSinglePair>().ForMember(dto => dto.Type, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>())
            .IncludeBase<ServiceContracts.Settings.ElementDto, Element>();

        // DifficultyCombinations is skipped both in copying and in mapping from the DTO, so the
        // target's existing combinations stay as they were.
        CreateMap<ElementSynchronizedSkating, ElementSynchronizedSkating>().ForMember(element => element.Id, un => un.Ignore())
            .ForMember(element => element.DifficultyCombinations, un => un.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSynchronizedSkating>().ForMember(dto => dto.Type, un =>
                un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>()).ForMember(dto => dto.DifficultyCombinations,
                un => un.Ignore())
            .IncludeBase<ServiceContracts.Settings.ElementDto, Element>();

        CreateMap<ElementSoloIceDance, ElementSoloIceDance>().ForMember(element => element.Id, un => un.Ignore());

        CreateMap<ServiceContracts.Settings.ElementDto, ElementSoloIceDance>().ForMember(dto => dto.Type, un => un.Ignore())
            .ForMember(dto => dto.ElementGroup, un => un.MapFrom<ElementGroupResolver>())
            .IncludeBase<ServiceContracts.Settings.ElementDto, Element>();
    }
}
