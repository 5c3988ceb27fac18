/*
 * Builds part of an AutoMapper profile that turns domain entities (couples, teams, singles,
 * persons, officials, entries, competitor results, segments and ODF messages) into
 * service-contract DTOs, plus one reverse map from a save DTO to a couple. Each private method
 * registers its maps with CreateMap. Members not configured are filled by AutoMapper's name
 * matching, and members marked Ignore keep their default values. Several maps rely on other maps
 * at mapping time, through IncludeBase, ConvertUsing or context.Mapper, or on resolver types such
 * as NocConverter and DisplayedNameConverter. Those maps and types must therefore be part of the
 * same configuration, or the mapping fails at runtime.
 */
using System;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;
using ServiceContracts.TimeSchedule;
using CategoryDto = ServiceContracts.Events.Categories.CategoryDto;
using CompetitionOfficialDto = ServiceContracts.Events.Officials.CompetitionOfficialDto;
using OdfMessageCategory = MelbeVex.Infrastructure.DomainModel.Odf.OdfMessageCategory;
using OdfMessageCompetition = MelbeVex.Infrastructure.DomainModel.Odf.OdfMessageCompetition;
using OdfMessageSegment = MelbeVex.Infrastructure.DomainModel.Odf.OdfMessageSegment;
using PersonDto = ServiceContracts.Athletes.PersonDto;
using SegmentOfficialDto = ServiceContracts.Events.Officials.SegmentOfficialDto;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;
using StartListCompetitorDto = ServiceContracts.Events.Segments.StartListCompetitorDto;
using Team = MelbeVex.Infrastructure.DomainModel.Athletes.Team;
using TeamDto = ServiceContracts.Athletes.Teams.TeamDto;
using TeamEntryDto = ServiceContracts.Events.Entries.TeamEntryDto;

namespace MelbeVex.Infrastructure.DtoConverter;

public partial class AutoMapperConfiguration : Profile
{
    /// <summary>
    ///     Convert the couple - both direction
    /// </summary>
    private void HandleCouple()
    {
        // From couple to couple dto
        this.CreateMap<Couple, CoupleDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(couple => couple.GetNocCode()))
            .ForMember(dto => dto.Participation, expression => expression.MapFrom<ParticipationConverterForCouples>())
            .ForMember(t => t.Accreditations, expression => expression.Ignore());

        // From save couple to couple entity; coaches are saved through the coaches hub
        this.CreateMap<SaveCoupleDto, Couple>()
            .ForMember(t => t.Lady, expression => expression.Ignore())
            .ForMember(t => t.Man, expression => expression.Ignore())
            .ForMember(t => t.Coaches, expression => expression.Ignore())
            .ForMember(t => t.Accreditations, expression => expression.Ignore());
    }

    /// <summary>
    ///     Map odf
    /// </summary>
    private void HandleOdf()
    {
        // map the odf message competition
        this.CreateMap<OdfMessageCompetition, OdfMessageHeader>()
            .ForMember(header => header.AlreadySend, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(header => header.OdfType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.MessageContent, options => options.DoNotValidate());

        // map the odf message segment
        this.CreateMap<OdfMessageSegment, OdfMessageHeader>()
            .ForMember(header => header.AlreadySend, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(header => header.OdfType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.MessageContent, options => options.DoNotValidate());

        // map the odf message category
        this.CreateMap<OdfMessageCategory, OdfMessageHeader>()
            .ForMember(header => header.AlreadySend, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(header => header.OdfType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.MessageContent, options => options.DoNotValidate());
    }

    /// <summary>
    ///     Convert the couple to entry
    /// </summary>
    private void HandleCoupleToEntryDto()
    {
        // AfterMap runs after every member has been mapped, so Entry always ends up as a new
        // Identifier that wraps the couple's own Id. It replaces whatever name matching may have
        // put there.
        this.CreateMap<Couple, CoupleEntryDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(src => src.GetNocCode()))
            .AfterMap((couple, dto) => dto.Entry = new Identifier { Id = couple.Id });
    }

    /// <summary>
    ///     Handle OfficialInSegment to DC
    /// </summary>
    private void HandleOfficialInSegment()
    {
        // OfficialType is read from Function because the names differ. Id is ignored, so mapping
        // onto an existing SegmentOfficialDto leaves its Id unchanged, and a new DTO keeps the
        // default value.
        var handleMatchPersonDc = this.CreateMap<OfficialInSegment, SegmentOfficialDto>()
            .ForMember(dto => dto.OfficialType, expression => expression.MapFrom(official => official.Function))
            .ForMember(x => x.Id, expression => expression.Ignore());

        // OfficialIndex takes the official's JudgeId. It is added to the same map expression after
        // creation, which works the same as chaining it above.
        handleMatchPersonDc.ForMember(dto => dto.OfficialIndex, expression => expression.MapFrom(official => official.JudgeId));

        // A person with no nation gets an empty NocCode instead of null. All other
        // SegmentOfficialDto members are filled from the Person by matching names.
        var handlePerson = this.CreateMap<Person, SegmentOfficialDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode));
    }

    /// <summary>
    ///     Handle Competition Official
    /// </summary>
    private void HandleCompetitionOfficial()
    {
        // Participation is worked out by mapping the whole person to a PersonDto during this
        // mapping and taking its Participation. It therefore follows whatever the
        // Person-to-PersonDto map produces, and that map must be registered. A person with no
        // nation gets an empty NocCode.
        var handlePerson = this.CreateMap<Person, CompetitionOfficialDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode))
            .ForMember(dto => dto.Id, expression => expression.MapFrom(person => person.Id))
            .ForMember(dto => dto.Participation, expression => expression.MapFrom((person, _, _, context) => context.Mapper.Map<PersonDto>(person).Participation));

    }

    /// <summary>
    ///     Handle competitor results (for both, single and teams)
    /// </summary>
    private void HandleCompetitorResultToClassicCompetitorDto()
    {
        // DisplayName, Noc and Id come from generic resolver types that AutoMapper creates for
        // each mapping. They take the CompetitorResult as the source, so one resolver type can
        // serve both singles and teams.
        var classicIsResult = this.CreateMap<CompetitorResult, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayName, expression => expression.MapFrom<DisplayedNameConverter<CompetitorResult>>())
            .ForMember(dto => dto.Noc, expression => expression.MapFrom<NocConverter<CompetitorResult>>())
            .ForMember(dto => dto.Id, expression => expression.MapFrom<IdConverter<CompetitorResult>>());

        // IncludeBase brings in the member setup of the
        // CompetitorResult-to-SetStartListCompetitorDto map. That map has to exist in the
        // configuration. The three members set above take precedence over it.
        classicIsResult.IncludeBase<CompetitorResult, ServiceContracts.Events.Segments.SetStartListCompetitorDto>();
    }

    /// <summary>
    ///     Handle competitor results (only to teams)
    /// </summary>
    private void HandleCompetitorResultToTeamCompetitorDto()
    {
        // In the team version, only DisplayName is set explicitly, through the team display-name
        // resolver. Noc, Id and the rest come from the included base map or from name matching.
        var teamIsResult = this.CreateMap<CompetitorResult, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayName, expression => expression.MapFrom<DisplayedNameConverterTeam<CompetitorResult>>());

        // The team version inherits its other member rules from the same SetStartListCompetitorDto
        // base map.
        teamIsResult.IncludeBase<CompetitorResult, ServiceContracts.Events.Segments.SetStartListCompetitorDto>();
    }

    /// <summary>
    ///     Handle competitor as single entry
    /// </summary>
    private void HandleSingleToSingleEntryDto()
    {
        // ConvertUsing replaces member mapping entirely. A Single is reduced to its Person, which
        // is then mapped with the Person-to-PersonEntryDto map below. The destination argument is
        // not used, so the result is always a fresh DTO.
        this.CreateMap<Single, PersonEntryDto>()
            .ConvertUsing((single, destination, context) => context.Mapper.Map<PersonEntryDto>(single.Person));

        // Entry wraps the person's Id in a new Identifier. Name, nation and the other members come
        // from name matching.
        var handlePersonToEntryPersonDto = this.CreateMap<Person, PersonEntryDto>()
            .ForMember(dto => dto.Entry, expression => expression.MapFrom(person => new Identifier { Id = person.Id }));
    }

    /// <summary>
    ///     convert Team to EntryTeam
    /// </summary>
    private void HandleTeamToTeamEntryDto()
    {
        // Entry wraps the team's own Id in an Identifier, and NocCode and NocSort come from the
        // team's helper methods.
        var handleTeamToTeamDto = this.CreateMap<Team, TeamEntryDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
            .ForMember(dto => dto.NocSort, expression => expression.MapFrom(team => team.GetNocSortCode()))
            .ForMember(dto => dto.Entry, expression => expression.MapFrom(team => new Identifier { Id = team.Id }));

        // Nation code and sort code come from the team's helper methods. Unlike the TeamEntryDto
        // map, Entry is not configured here, so it is left to name matching.
        this.CreateMap<Team, PersonEntryDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
            .ForMember(dto => dto.NocSort, expression => expression.MapFrom(team => team.GetNocSortCode()));

        // The couple-shaped view of a team sets its nation codes the same way.
        this.CreateMap<Team, CoupleEntryDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
            .ForMember(dto => dto.NocSort, expression => expression.MapFrom(team => team.GetNocSortCode()));

    }

    /// <summary>
    ///     Handle from entry to competitor dto - competition default setting etc.
    /// </summary>
    private void HandleEntryToCompetitorDto()
    {
        // Status and SortOrder are left at their defaults; they depend on segment state that an
        // Entry does not carry.
        var handleEntry = this.CreateMap<Entry, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayName, expression => expression.MapFrom<DisplayedNameConverter<Entry>>())
            .ForMember(dto => dto.Noc, expression => expression.MapFrom<NocConverter<Entry>>())
            .ForMember(dto => dto.Id, expression => expression.MapFrom<IdConverter<Entry>>())
            .ForMember(dto => dto.Status, expression => expression.Ignore())
            .ForMember(dto => dto.SortOrder, expression => expression.Ignore());

        this.CreateMap<Entry, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayName, expression => expression.MapFrom<DisplayedNameConverterTeam<Entry>>());

        // IncludeBase adds the member rules of the Entry-to-SetStartListCompetitorDto map, which
        // must be registered. The resolver-based members and ignored members set in handleEntry
        // take precedence.
        handleEntry.IncludeBase<Entry, ServiceContracts.Events.Segments.SetStartListCompetitorDto>();
    }

    /// <summary>
    ///     Handle the translation of segment to a segment schedule dto
    /// </summary>
    private void HandleSegmentToSegmentScheduleDto()
    {
        // SegmentStatus is ignored, so it keeps its default value and has to be set after mapping.
        // CategoryLevel, CategoryType and CategoryName are read from the segment's ParentCategory.
        // SegmentName takes Name because the names differ.
        var handleSegment = this.CreateMap<Segment, SegmentScheduleDto>()
            .ForMember(dto => dto.SegmentStatus, expression => expression.Ignore())
            .ForMember(dto => dto.CategoryLevel, expression => expression.MapFrom(segment => segment.ParentCategory.Level))
            .ForMember(dto => dto.CategoryType, expression => expression.MapFrom(segment => segment.ParentCategory.Type))
            .ForMember(dto => dto.SegmentName, expression => expression.MapFrom(segment => segment.Name))
            .ForMember(dto => dto.CategoryName, expression => expression.MapFrom(segment => segment.ParentCategory.Name));
    }

    /// <summary>
    ///     Handle SynchronizedTeam to SynchronizedTeamEntryDto
    /// </summary>
    private void HandleSynchronizedTeamToSynchronizedTeamEntryDto()
    {
        // As with couples, AfterMap sets Entry last, to a new Identifier that holds the team's Id.
        // NocCode comes from the team's own helper.
        this.CreateMap<SynchronizedTeam, SynchronizedTeamEntryDto>()
            .ForMember(dto => dto.NocCode, expression => expression.MapFrom(team => team.GetNocCode()))
            .AfterMap((team, dto) => dto.Entry = new Identifier { Id = team.Id });
    }
}
