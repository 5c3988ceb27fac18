/*
 * Registers the AutoMapper conversions between the domain model (athletes, competitions,
 * categories, segments, elements, schedules, ODF messages, print tables) and the service-contract
 * DTOs. All maps are declared in the profile constructor, so AutoMapper picks them up when the
 * profile is added to a mapper configuration. Several maps delegate to resolver or converter
 * types, and others run AfterMap/BeforeMap helpers of this partial class, which execute after or
 * before member mapping. Two member conditions read ApplicationConfiguration.IqConfiguration at
 * mapping time, so toggling those flags changes results without rebuilding the configuration.
 */
using AutoMapper;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Print;
using MelbeVex.Infrastructure.DomainModel.Publisher.Keys;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Athletes.Statistic;
using ServiceContracts.Athletes.UniversityFields;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Categories.Parameter;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Odf.Models;
using ServiceContracts.Print;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.Setup;
using ServiceContracts.TimeSchedule;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Infrastructure.DtoConverter;

public partial class AutoMapperConfiguration : Profile
{
    /// <summary>
    /// Order of registration matters only where one map is chained onto another, as with the
    /// AfterMap calls on the Segment to SegmentDto map, which run in the order listed.
    /// </summary>
    public AutoMapperConfiguration()
    {
        // Plain two-way maps copy members with matching names in each direction; any destination
        // member without a source match would fail configuration validation.
        CreateMap<OutputGroup, OutputGroupDto>();
        CreateMap<OutputGroupDto, OutputGroup>();

        CreateMap<OutputInGroup, OutputInGroupDto>();
        CreateMap<OutputInGroupDto, OutputInGroup>();

        CreateMap<NationDto, Nation>();
        CreateMap<Nation, NationDto>();

        CreateMap<Club, ClubDto>();
        CreateMap<ClubDto, Club>();

        // ConvertUsing hands the whole ElementDto to Element conversion to ElementTypeConverter,
        // so no member-level settings apply to this pair; the typed ElementDto maps below are
        // separate registrations.
        CreateMap<ElementDto, Element>().ConvertUsing<ElementTypeConverter>();
        // Self-map used to copy one ice dance element onto another; the destination keeps its own
        // Id, so copying never changes the identity of the target row.
        CreateMap<ElementIceDance, ElementIceDance>().ForMember(element => element.Id, o => o.Ignore());
        // Group and Type are ignored so they stay as the destination already has them rather than
        // being overwritten from the DTO.
        CreateMap<ElementDto, ElementIceDance>()
           .ForMember(element => element.Group, opt => opt.Ignore())
           .ForMember(element => element.Type, opt => opt.Ignore())
           .MapBase();
        CreateMap<ElementSoloIceDance, ElementSoloIceDance>().ForMember(element => element.Id, o => o.Ignore());
        CreateMap<ElementDto, ElementSoloIceDance>()
           .ForMember(element => element.Group, opt => opt.Ignore())
           .ForMember(element => element.Type, opt => opt.Ignore())
           .MapBase();
        CreateMap<ElementSinglePair, ElementSinglePair>().ForMember(element => element.Id, o => o.Ignore());
        CreateMap<ElementDto, ElementSinglePair>()
           .ForMember(element => element.Group, opt => opt.Ignore())
           .ForMember(element => element.Type, opt => opt.Ignore())
           .MapBase();
        // DifficultyCombinations is ignored in addition to Id, so copying one synchronized skating
        // element onto another leaves the target's combinations untouched.
        CreateMap<ElementSynchronizedSkating, ElementSynchronizedSkating>()
           .ForMember(element => element.Id, o => o.Ignore())
           .ForMember(skating => skating.DifficultyCombinations, o => o.Ignore());
        CreateMap<ElementDto, ElementSynchronizedSkating>()
           .ForMember(element => element.Group, opt => opt.Ignore())
           .ForMember(element => element.Type, opt => opt.Ignore())
           .ForMember(element => element.DifficultyCombinations, opt => opt.Ignore())
           .MapBase();

        // Type and Names come from resolvers instead of same-named members; GoeMinus and GoePlus
        // are excluded from source validation because no DTO member receives them.
        CreateMap<Element, ElementDto>()
           .ForMember(dto => dto.Type, opt => opt.MapFrom<ElementTypeResolver>())
           .ForSourceMember(element => element.GoeMinus, opts => opts.DoNotValidate())
           .ForSourceMember(element => element.GoePlus, opts => opts.DoNotValidate())
           .ForMember(dto => dto.Names, opt => opt.MapFrom<ElementTranslationNameResolver>());
        // IncludeBase reuses the Element to ElementDto member rules (resolvers and source
        // exclusions) for the synchronized skating subtype instead of repeating them.
        CreateMap<ElementSynchronizedSkating, ElementDto>().IncludeBase<Element, ElementDto>();

        CreateMap<DifficultyCombination, DifficultyCombinationDto>();
        CreateMap<DifficultyCombinationDto, DifficultyCombination>();
        // Participation, NocCode and Club are read through the person's Team, not from members on
        // Person itself; MapPersonBirthDate then runs after all members are set.
        CreateMap<Person, PersonDto>()
           .ForMember(dto => dto.Accreditations, opt => opt.MapFrom<AccreditationResolver>())
           .ForMember(dto => dto.Participation, opt => opt.MapFrom(p => p.Team.Category.ToTranslatedString()))
           .ForMember(dto => dto.NocCode, opt => opt.MapFrom(p => p.Team.Nation.IocCode))
           .ForMember(dto => dto.Club, opt => opt.MapFrom(p => p.Team.Club))
           .ForMember(dto => dto.Coaches, opt => opt.MapFrom<CoachesResolver>())
           .AfterMap(MapPersonBirthDate);

        CreateMap<AccreditationStatus, AccreditationStatusDto>();
        CreateMap<AccreditationStatusDto, AccreditationStatus>();

        // Accreditations are built from the flat NocCode, Status and StatusText fields; Nation,
        // Club and Id are ignored so the mapped Person keeps whatever the destination already
        // holds for them.
        CreateMap<SavePerson, Person>()
           .ForMember(person => person.Accreditations, opt => opt.MapFrom(dto => SeveralItemsGenerator.GenerateAccreditations(dto.NocCode, dto.Status, dto.StatusText)))
           .ForMember(person => person.Nation, o => o.Ignore())
           .ForMember(person => person.Club, o => o.Ignore())
           .ForMember(person => person.Id, o => o.Ignore())
           .AfterMap(MapPersonBirthDate);

        CreateMap<SaveEventRequest, CompetitionEvent>();
        CreateMap<CompetitionEvent, SaveEventResponse>();

        // The BeforeMap action type runs before any member is mapped; CustomLevels is filled by
        // its resolver only while the Condition holds.
        CreateMap<CompetitionEvent, CompetitionDto>()
          .BeforeMap<CompetitionEventCompetitionResultAvailableMapping>()
          .ForMember(dto => dto.CustomLevels, o =>
           {
               o.MapFrom<CustomLevelsResultResolver>();
               // The condition reads UseLevels on every mapping call; when it is false
               // CustomLevels is not assigned and keeps the destination's value.
               o.Condition(_ => ApplicationConfiguration.IqConfiguration.UseLevels);
           });

        // IsMultiSportCompetition is true for a NumberOfEvents of 1 or more, e.g. 0 gives false
        // and 1 gives true; IsInternationalCompetition is true only for EntityType.International.
        CreateMap<CompetitionSetting, CompetitionDto>()
           .ForMember(dto => dto.IsMultiSportCompetition,
                      opt => opt.MapFrom(settings => settings.NumberOfEvents >= 1))
           .ForMember(dto => dto.IsInternationalCompetition,
                      opt => opt.MapFrom(settings => settings.EntityType == EntityType.International))
           .ForMember(dto => dto.SettingsId, opt => opt.MapFrom(settings => settings.Id));

        // SettingsId and Nation are taken from the event's PrimaryCompetitionSetting, with Nation
        // reduced to its IOC code; MapCompetitionOdf completes the DTO afterwards.
        CreateMap<CompetitionEvent, CompetitionDetailsDto>()
           .ForMember(dto => dto.SettingsId, opt => opt.MapFrom(primary => primary.PrimaryCompetitionSetting.Id))
           .ForMember(dto => dto.Nation, opt => opt.MapFrom(primary => primary.PrimaryCompetitionSetting.Nation.IocCode))
           .AfterMap(MapCompetitionOdf);

        // Categories are produced by CategoryResolver; SetSettingsInCategory runs as an AfterMap,
        // so it sees the categories the resolver has already assigned.
        CreateMap<CompetitionDetailsDto, CompetitionEvent>()
           .ForMember(@event => @event.Id, o => o.Ignore())
           .ForMember(@event => @event.Categories, opt => opt.MapFrom<CategoryResolver>())
           .AfterMap(SetSettingsInCategory);

        // Nation is looked up by NationResolver rather than built from the DTO string; Id is
        // ignored so an existing setting keeps its key.
        CreateMap<CompetitionDetailsDto, CompetitionSetting>()
           .ForMember(setting => setting.Id, o => o.Ignore())
           .ForMember(setting => setting.Nation, opt => opt.MapFrom<NationResolver>())
           .AfterMap(MapOdfCompetition);
        // Setting names differ from DTO names, so CompetitionName and ShortCompetitionName are
        // mapped explicitly onto Name and ShortName.
        CreateMap<CompetitionSetting, CompetitionDetailsDto>()
           .ForMember(dto => dto.Id, opt => opt.MapFrom(setting => setting.Id))
           .ForMember(dto => dto.Nation, opt => opt.MapFrom(setting => setting.Nation.IocCode))
           .ForMember(dto => dto.Name, opt => opt.MapFrom(setting => setting.CompetitionName))
           .ForMember(dto => dto.ShortName, opt => opt.MapFrom(setting => setting.ShortCompetitionName));

        // CompetitionType comes from the ODF competition's DiscriminatorValue; the linked
        // CompetitionSetting is excluded from source validation because the DTO has no member for
        // it.
        CreateMap<OdfCompetition, CompetitionDetailsDto>()
           .ForSourceMember(competition => competition.CompetitionSetting, opt => opt.DoNotValidate())
           .ForMember(dto => dto.Id, opt => opt.MapFrom(competition => competition.Id))
           .ForMember(dto => dto.CompetitionType, opt => opt.MapFrom(competition => competition.DiscriminatorValue));

        // CompetitionSetting is ignored so mapping onto an existing ODF competition never replaces
        // its link to the setting.
        CreateMap<CompetitionDetailsDto, OdfCompetition>()
           .ForMember(competition => competition.Id, opt => opt.MapFrom(dto => dto.Id))
           .ForMember(competition => competition.CompetitionSetting, opt => opt.Ignore());

        CreateMap<SaveCategoryRequest, Category>();
        // The parameter DTO calls the value Index while the entity calls it CodeIndex, so the
        // value is mapped explicitly without any offset.
        CreateMap<CategoryParameterDto, Category>()
           .ForMember(category => category.CodeIndex, opt => opt.MapFrom(categoryDto => categoryDto.Index));
        CreateMap<Category, SaveCategoryResponse>();
        // CodeIndex is 0-based on Category and 1-based on the DTO: a category with CodeIndex 2 is
        // shown as 3. Segments are left to MapCategoryToDto, which runs after the members.
        CreateMap<Category, CategoryDto>()
           .ForMember(dto => dto.ParentEventType, opt => opt.MapFrom<ParentEventTypeResolver>())
           .ForMember(dto => dto.CodeIndex, opt => opt.MapFrom(category => category.CodeIndex + 1))
           .ForSourceMember(category => category.Segments, opt => opt.DoNotValidate())
           .AfterMap(MapCategoryToDto);

        // Each segment DTO may expand into several Segment entities through ToSegments, and
        // SelectMany flattens them into one list.
        CreateMap<CategoryDto, Category>()
           .ForMember(category => category.Segments, opt => opt.MapFrom(categoryDto => categoryDto.Segments.SelectMany(dto => dto.ToSegments())))
           .ForMember(category => category.Id, o => o.Ignore())
           .ForMember(category => category.CodeIndex, o => o.MapFrom(dto => Convert.ToInt32(dto.CodeIndex) - 1))
           .ForMember(category => category.AllowMixedGender, o => o.MapFrom(dto => dto.Type == Category.Types.Couples));

        CreateMap<SaveSegmentRequest, Segment>();
        CreateMap<Segment, SaveSegmentResponse>();
        CreateMap<Segment, SegmentDetailDto>()
           .AfterMap(MapSegmentToDetails);
        // BeforeMapParameter runs before the DTO members are copied onto the segment and
        // MapDetailsToSegment runs after them.
        CreateMap<SegmentDetailDto, Segment>()
           .BeforeMap(BeforeMapParameter)
           .AfterMap(MapDetailsToSegment);
        // ExternalSegmentId concatenates CategoryIndex and Index without a separator, e.g.
        // CategoryIndex 2 and Index 1 give "S21".
        CreateMap<Segment, SegmentDto>()
           .ForMember(dto => dto.ExternalSegmentId, o => o.MapFrom(s => $"S{s.CategoryIndex}{s.Index}"))
           .AfterMap(MapSegmentInformation)
           .AfterMap(MapPreviousSegment);

        // The parameter DTO's Id carries the segment's Index, not its database Id. IsCustom is
        // true only when NrOfPlays is exactly 1.
        CreateMap<Segment, SegmentParameterDto>()
           .ForMember(dto => dto.Id, opt => opt.MapFrom(segment => segment.Index))
           .ForMember(dto => dto.IsCustom, opt => opt.MapFrom(segment => segment.NrOfPlays == 1));
        // The reverse direction puts parameter.Index into Segment.Id, which is not symmetric with
        // the Index-to-Id rule above.
        CreateMap<SegmentParameterDto, Segment>()
           .ForMember(segment => segment.Id, opt => opt.MapFrom(parameter => parameter.Index));

        // NocCode, Participation and Coaches are all read from the Man's team; the lady's team is
        // not consulted.
        CreateMap<Couple, CoupleDto>()
           .ForMember(dto => dto.NocCode, opt => opt.MapFrom(couple => couple.Man.Team.Nation.IocCode))
           .ForMember(dto => dto.Participation, opt => opt.MapFrom(couple => couple.Man.Team.Name))
           .ForMember(dto => dto.Coaches, opt => opt.MapFrom(couple => couple.Man.Team.Coaches.Select(athlete => new PersonDto
                                                                                                {
                                                                                                    FirstName = athlete.FirstName,
                                                                                                    LastName = athlete.LastName,
                                                                                                    StatusText = athlete.StatusText
                                                                                                })
                                                                               .ToSet()))
           .ForMember(dto => dto.Accreditations, opt => opt.MapFrom(competitor => competitor.Accreditations.Select(competition => new AccreditationDto
                                                                                            {
                                                                                                Competition = competition.Key.ShortCompetitionName,
                                                                                                Status = competition.Value.AccreditationStatus.ToString(),
                                                                                                StatusText = competition.Value.Status,

                                                                                            })
                                                                                       .ToList()))
           .AfterMap(AfterMapCoupleToCoupleDto);

        // CompetitorResolver receives the value of the named source member (LadyId, ManId or
        // CoachIds) and returns the Person or persons to assign; Id is ignored so an existing
        // couple keeps its key.
        CreateMap<SaveCoupleDto, Couple>()
           .ForMember(couple => couple.Lady, opt => opt.MapFrom<CompetitorResolver, Person>(nameof(SaveCoupleDto.LadyId)))
           .ForMember(couple => couple.Man, opt => opt.MapFrom<CompetitorResolver, Person>(nameof(SaveCoupleDto.ManId)))
           .ForMember(couple => couple.Coaches, opt => opt.MapFrom<CompetitorResolver, IEnumerable<Person>>(nameof(SaveCoupleDto.CoachIds)))
           .ForMember(couple => couple.Accreditations, opt => opt.MapFrom(competitor => SeveralItemsGenerator.GenerateAccreditations(competitor.NocCode, competitor.Status, competitor.StatusText)))
           .ForMember(couple => couple.Id, o => o.Ignore());

        // The three ODF message maps share the same rules: OdfType comes from MessageType,
        // AlreadySend keeps the header's value, and MessageContent is excluded from source
        // validation so it is never copied into the header.
        CreateMap<OdfMessageCompetition, OdfMessageHeader>()
           .ForMember(header => header.AlreadySend, opt => opt.Ignore())
           .ForMember(header => header.OdfType, opt => opt.MapFrom(message => message.MessageType))
           .ForSourceMember(header => header.MessageContent, opt => opt.DoNotValidate());
        CreateMap<OdfMessageSegment, OdfMessageHeader>()
           .ForMember(header => header.AlreadySend, opt => opt.Ignore())
           .ForMember(header => header.OdfType, opt => opt.MapFrom(message => message.MessageType))
           .ForSourceMember(header => header.MessageContent, opt => opt.DoNotValidate());
        CreateMap<OdfMessageCategory, OdfMessageHeader>()
           .ForMember(header => header.AlreadySend, opt => opt.Ignore())
           .ForMember(header => header.OdfType, opt => opt.MapFrom(message => message.MessageType))
           .ForSourceMember(header => header.MessageContent, opt => opt.DoNotValidate());
        // NocCode and Participation come from the person's team, the latter from the team name.
        CreateMap<Person, CompetitionOfficialDto>()
           .ForMember(model => model.NocCode, opt => opt.MapFrom(person => person.Team.Nation.IocCode))
           .ForMember(model => model.Id, opt => opt.MapFrom(person => person.Id))
           .ForMember(model => model.Participation, opt => opt.MapFrom(person => person.Team.Name));

        // Sort fields are filled from the result's Name and NameTeam; Noc takes FullName, and Id
        // is the competitor's Id, not the result's.
        CreateMap<CompetitorResult, StartListCompetitorDto>()
           .ForMember(dto => dto.SortName, opt => opt.MapFrom(result => result.Name))
           .ForMember(dto => dto.SortNameTeam, opt => opt.MapFrom(result => result.NameTeam))
           .ForMember(dto => dto.Noc, opt => opt.MapFrom(result => result.FullName))
           .ForMember(dto => dto.Id, opt => opt.MapFrom(result => result.Competitor.Id));
        // ConvertUsing replaces member mapping; passing context.Mapper lets
        // PopulatePersonEntryResult map nested objects with this same configuration.
        CreateMap<Single, PersonEntryDto>().ConvertUsing((single, data, context) => PopulatePersonEntryResult(single, data, context.Mapper));
        // Entry is an Identifier built from the person's Id with the Participations kind.
        CreateMap<Person, PersonEntryDto>().ForMember(model => model.Entry, opt => opt.MapFrom(model => new Identifier(model.Id, Identifiers.Participations)));
        // A NocSort of 0 means unset and falls back to the nation's TvSortIndex; e.g. NocSort 0
        // with TvSortIndex 14 gives 14, while NocSort 5 stays 5.
        CreateMap<Team, PersonEntryDto>()
           .ForMember(model => model.NocCode, opt => opt.MapFrom(t => t.Nation.IocCode))
           .ForMember(model => model.NocSort, opt => opt.MapFrom(t => t.NocSort.Equals(0) ? t.Nation.TvSortIndex: t.NocSort));
        CreateMap<Team, CoupleEntryDto>()
           .ForMember(model => model.NocCode, opt => opt.MapFrom(t => t.Nation.IocCode))
           .ForMember(model => model.NocSort, opt => opt.MapFrom(t => t.NocSort.Equals(0) ? t.Nation.TvSortIndex: t.NocSort))
           .ForMember(model => model.Name, opt => opt.MapFrom(t => t.Name));
        // Same NocSort fallback as above; Entry pairs the team Id with the Teams identifier kind.
        CreateMap<Team, TeamEntryDto>()
           .ForMember(model => model.NocCode, opt => opt.MapFrom(t => t.Nation.IocCode))
           .ForMember(model => model.NocSort, opt => opt.MapFrom(t => t.NocSort.Equals(0) ? t.Nation.TvSortIndex: t.NocSort))
           .ForMember(model => model.Entry, opt => opt.MapFrom(team => new Identifier(team.Id, Identifiers.Teams)));
        // Unlike the CompetitorResult map, Id here is the entry's own Id, and CompetitorId and
        // Status are copied explicitly.
        CreateMap<Entry, StartListCompetitorDto>()
           .ForMember(dto => dto.SortName, opt => opt.MapFrom(result => result.Name))
           .ForMember(dto => dto.SortNameTeam, opt => opt.MapFrom(result => result.NameTeam))
           .ForMember(dto => dto.Noc, opt => opt.MapFrom(result => result.FullName))
           .ForMember(dto => dto.Id, opt => opt.MapFrom(result => result.Id))
           .ForMember(dto => dto.Status, opt => opt.MapFrom(result => result.Status))
           .ForMember(dto => dto.CompetitorId, opt => opt.MapFrom(result => result.CompetitorId));

        CreateMap<Person, SegmentOfficialDto>()
           .ForMember(dto => dto.NocCode, opt => opt.MapFrom(person => person.Team.Nation.IocCode));
        // The official's Function, Index and Id are mapped onto OfficialType, OfficialIndex and
        // Id, which have different names on the DTO.
        CreateMap<OfficialInSegment, SegmentOfficialDto>()
           .ForMember(dto => dto.OfficialType, opt => opt.MapFrom(official => official.Function))
           .ForMember(dto => dto.OfficialIndex, opt => opt.MapFrom(official => official.Index))
           .ForMember(dto => dto.Id, opt => opt.MapFrom(official => official.Id));

        // NocCode comes from the couple's own Nation here, not from the Man's team as in the
        // CoupleDto map; SetLadiesAndMenOrderForEntry runs afterwards.
        CreateMap<Couple, CoupleEntryDto>()
           .ForMember(e => e.NocCode, o => o.MapFrom(competitor => competitor.Nation.IocCode))
           .AfterMap(SetLadiesAndMenOrderForEntry);

        CreateMap<SynchronizedTeam, SynchronizedTeamEntryDto>()
           .ForMember(dto => dto.NocCode, opt => opt.MapFrom(team => team.Nation.IocCode))
           .AfterMap(SetLadiesAndMenOrderForEntry);

        // A PrintTable is turned into a single string by ReportMapper.
        CreateMap<PrintTable, string>()
           .ConvertUsing<ReportMapper>();

        CreateMap<AccreditationDto, Accreditation>();
        CreateMap<Accreditation, AccreditationDto>();
        // The cast goes through int, so each Gender value maps to the EventGender with the same
        // numeric value; a value with no counterpart yields an unnamed enum value rather than an
        // exception.
        CreateMap<Gender, EventGender>()
           .ConvertUsing(gender => (EventGender)(int)gender);
        // Official functions are rendered as strings by dedicated converter types rather than by
        // enum name.
        CreateMap<OfficialFunction, string>()
           .ConvertUsing<OfficialFunctionConverter>();
        CreateMap<SegmentOfficialFunction, string>()
           .ConvertUsing<OfficialFunctionSegmentFunctionConverter>();

        // Category level, type and name are read from ParentCategory; SegmentName takes the
        // segment Type and SegmentId takes its Index.
        CreateMap<Segment, SegmentScheduleDto>()
           .ForMember(dto => dto.Id, o => o.MapFrom(segment => segment.Id))
           .ForMember(dto => dto.CategoryLevel, opt => opt.MapFrom(segment => segment.ParentCategory.CategoryLevel))
           .ForMember(dto => dto.CategoryType, opt => opt.MapFrom(segment => segment.ParentCategory.Type))
           .ForMember(dto => dto.SegmentName, opt => opt.MapFrom(segment => segment.Type))
           .ForMember(dto => dto.CategoryName, opt => opt.MapFrom(segment => segment.ParentCategory.Name))
           .ForMember(dto => dto.SegmentId, opt => opt.MapFrom(segment => segment.Index));
        CreateMap<ISegmentRule, SegmentSchedule>();
        // StartSecondHalf on the DTO is filled from the rule's FractionCutOffTime.
        CreateMap<ISegmentRule, SegmentParameterDto>()
           .ForMember(dto => dto.StartSecondHalf, o => o.MapFrom(m => m.FractionCutOffTime));
        CreateMap<SaveSegmentScheduleDto, Segment>()
           .ForMember(segment => segment.Id, o => o.Ignore());
        // Warmup groups become a dictionary keyed by GroupNumber with NrSkaters as value; two
        // groups with the same GroupNumber make ToDictionary throw an ArgumentException.
        CreateMap<SaveSegmentScheduleDto, SegmentSchedule>()
           .ForMember(schedule => schedule.WarmupGroups, opt => opt.MapFrom(dto => dto.WarmupGroups.ToDictionary(group => group.GroupNumber, group => group.NrSkaters)))
           .ForMember(schedule => schedule.IceResurfacings, opt =>
            {
                // Resurfacings are keyed by Order with StartTime as value; duplicate Order values
                // throw the same way. The condition leaves IceResurfacings unassigned when
                // UseIceResurfacing is off.
                opt.MapFrom(dto => dto.IceResurfacings.ToDictionary(resurfacing => resurfacing.Order, resurfacing => resurfacing.StartTime));
                opt.Condition(_ => ApplicationConfiguration.IqConfiguration.UseIceResurfacing);
            })
           .BeforeMap((dto, _) => dto.WarmupGroups = dto.WarmupGroups ?? [])
           .BeforeMap((dto, _) => dto.IceResurfacings = dto.IceResurfacings ?? [])
           .AfterMap(MapScheduleDtoToSegment);
        CreateMap<SegmentSchedule, SegmentScheduleDto>()
           .ForMember(dto => dto.WarmupGroups, opt =>
            {
                // Each dictionary entry becomes one WarmupGroupDto, e.g. key 2 with value 6 gives
                // group 2 with 6 skaters.
                opt.MapFrom(schedule => schedule.WarmupGroups.Select(group => new WarmupGroupDto
                                                                               {
                                                                                   GroupNumber = group.Key,
                                                                                   NrSkaters = group.Value
                                                                               })
                                                .ToList());
                // MapAtRuntime keeps this member's expression out of the compiled mapping plan and
                // evaluates it when the map runs.
                opt.MapAtRuntime();
            })
           .ForMember(dto => dto.IceResurfacings, opt =>
            {
                // Name numbers resurfacings by their position in the dictionary enumeration, not
                // by Order: the second entry is named "IR 2" whatever its key.
                opt.MapFrom(schedule => schedule.IceResurfacings.Select((item, index) => new IceResurfacingDto
                                                                                         {
                                                                                             Order = item.Key,
                                                                                             StartTime = item.Value,
                                                                                             Name = $"IR {index + 1}"
                                                                                         })
                                                .ToList());
                opt.MapAtRuntime();
            })
           .BeforeMap((source, _) => source.WarmupGroups = source.WarmupGroups ?? new Dictionary<int, int>())
           .BeforeMap((source, _) => source.IceResurfacings = source.IceResurfacings ?? new Dictionary<int, TimeSpan>())
           .AfterMap(MapSegmentToScheduleDto);

        CreateMap<ScheduleStatusDto, Segment.ScheduleStatus>();
        CreateMap<Segment.ScheduleStatus, ScheduleStatusDto>();

        CreateMap<Statistic, StatisticDto>();
        CreateMap<StatisticDto, Statistic>();
        // Self-map used to copy one University onto another while the destination keeps its Id.
        CreateMap<University, University>()
           .ForMember(university => university.Id, o => o.Ignore());
        // PersonId and NocCode are read through the linked Person and that person's team nation.
        CreateMap<University, GetUniversityNamesResponse>()
           .ForMember(response => response.PersonId, opt => opt.MapFrom(university => university.Person.Id))
           .ForMember(response => response.NocCode, opt => opt.MapFrom(university => university.Person.Team.Nation.IocCode));

        CreateMap<SaveUniversityNamesRequest, University>();
        CreateMap<TimeEntryDto, TimeEntry>();
        // MapTimeEntryToTimeEntryDto adjusts the DTO after the matching members are copied.
        CreateMap<TimeEntry, TimeEntryDto>()
           .AfterMap(MapTimeEntryToTimeEntryDto);
        // Copies statistics onto an existing instance without changing its Id.
        CreateMap<Statistic, Statistic>()
           .ForMember(statistic => statistic.Id, o => o.Ignore());

        // These enum maps cast through int, so the two enums must keep matching numeric values for
        // each member.
        CreateMap<CategoryTypeDto, Category.Types>()
           .ConvertUsing(type => (Category.Types)(int)type);
        CreateMap<MusicGroupDto, MusicGroup>()
           .ConvertUsing(dto => (MusicGroup)(int)dto);
        CreateMap<MusicGroup, MusicGroupDto>()
           .ConvertUsing(@group => (MusicGroupDto)(int)@group);
        // Id and UnitScoreLegacy are ignored, so mapping onto an existing Unit keeps both values.
        CreateMap<UnitInfoDto, Unit>()
           .ForMember(unit => unit.Id, o => o.Ignore())
           .ForMember(unit => unit.UnitScoreLegacy, o => o.Ignore());
        CreateMap<Unit, UnitInfoDto>();
        // Self-map that copies a connection response while leaving the destination's InternalIds,
        // Ips and Ports as they are.
        CreateMap<ConnectionResponse, ConnectionResponse>()
           .ForMember(response => response.InternalIds, o => o.Ignore())
           .ForMember(response => response.Ips, o => o.Ignore())
           .ForMember(response => response.Ports, o => o.Ignore());

        CreateMap<Ceremony, CeremonyDto>();
        CreateMap<CeremonyDto, Ceremony>();
        CreateMap<Dance, DanceDto>();
        // The parameter keeps factors under SegmentDeductions and SegmentSkatingComponents, which
        // the DTO calls DeductionFactors and ComponentFactors.
        CreateMap<SegmentParameter, SegmentParameterDto>()
           .ForMember(dto => dto.DeductionFactors, opt => opt.MapFrom(parameter => parameter.SegmentDeductions))
           .ForMember(dto => dto.ComponentFactors, opt => opt.MapFrom(parameter => parameter.SegmentSkatingComponents));
        // Id takes the DTO's Index, matching the parameter map direction; AfterFunction runs once
        // the factor collections are mapped.
        CreateMap<SegmentParameterDto, SegmentParameter>()
           .ForMember(parameter => parameter.SegmentDeductions, opt => opt.MapFrom(dto => dto.DeductionFactors))
           .ForMember(parameter => parameter.SegmentSkatingComponents, opt => opt.MapFrom(dto => dto.ComponentFactors))
           .ForMember(parameter => parameter.Id, opt => opt.MapFrom(dto => dto.Index))
           .AfterMap(AfterFunction);
        // Component and deduction rules map both to their DTOs and directly to the per-segment
        // entities, so a segment's factors can be created from the rules or from edited DTOs.
        CreateMap<SegmentSkatingComponentRule, ComponentFactorDto>();
        CreateMap<ComponentFactorDto, SegmentSkatingComponent>();
        CreateMap<SegmentSkatingComponent, ComponentFactorDto>();
        CreateMap<SegmentSkatingComponentRule, SegmentSkatingComponent>();
        CreateMap<SegmentDeductionRule, DeductionFactorDto>();
        CreateMap<DeductionFactorDto, SegmentDeduction>();
        CreateMap<SegmentDeduction, DeductionFactorDto>();
        CreateMap<SegmentDeductionRule, SegmentDeduction>();
        CreateMap<Setup, SetupDto>();
        // Self-map for copying one custom level DTO onto another.
        CreateMap<CustomLevelDto, CustomLevelDto>();
    }
}
