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
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(couple => couple.GetNocCode()))
            .ForMember(dto => dto.Participation, expression => expression.MapFrom<ParticipationConverterForCouples>())
            .ForMember(x => x.Members, expression => expression.Ignore())
            .ForMember(t => t.AccreditationsDto, expression => expression.Ignore());

        // From save couple to couple entity
        this.CreateMap<SaveCoupleDto, Couple>()
            .ForMember(t => t.FirstSkater, expression => expression.Ignore())
            .ForMember(t => t.SecondSkater, expression => expression.Ignore())
            .ForMember(t => t.Members, expression => expression.Ignore())
            .ForMember(t => t.Accreditations, expression => expression.Ignore())
            .ForMember(t => t.Accreditation, expression => expression.Ignore());
    }

    /// <summary>
    ///     Map odf
    /// </summary>
    private void HandleOdf()
    {
        // map the odf message competition
        this.CreateMap<OdfMessageCompetition, OdfMessageHeader>()
            .ForMember(message => message.IsPublished, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(message => message.OdfMessageType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.DocumentName, options => options.DoNotValidate());

        // map the odf message segment
        this.CreateMap<OdfMessageSegment, OdfMessageHeader>()
            .ForMember(message => message.IsPublished, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(message => message.OdfMessageType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.DocumentName, options => options.DoNotValidate());

        // map the odf message category
        this.CreateMap<OdfMessageCategory, OdfMessageHeader>()
            .ForMember(message => message.IsPublished, expression => expression.MapFrom(message => message.MessageIsPublished))
            .ForMember(message => message.OdfMessageType, expression => expression.MapFrom(message => message.OdfMessageType))
            .ForSourceMember(x => x.DocumentName, options => options.DoNotValidate());
    }

    /// <summary>
    ///     Convert the couple to entry
    /// </summary>
    private void HandleCoupleToEntryDto()
    {
        // AfterMap runs after the member mappings, so Entry always ends up as a fresh Identifier
        // holding the couple's own Id, whatever was mapped to it before.
        this.CreateMap<Couple, CoupleEntryDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(src => src.GetNocCode()))
            .AfterMap((couple, dto) => dto.Entry = new Identifier { Id = couple.Id });
    }

    /// <summary>
    ///     Handle OfficialInSegment to DC
    /// </summary>
    private void HandleOfficialInSegment()
    {
        // The official's Function becomes OfficialType. Id is ignored and keeps the destination's
        // default, so the caller has to set it.
        var handleMatchPersonDc = this.CreateMap<OfficialInSegment, SegmentOfficialDto>()
            .ForMember(dto => dto.OfficialType, expression => expression.MapFrom(segment => segment.Function))
            .ForMember(x => x.Id, expression => expression.Ignore());

        // The position in the officials list is taken straight from JudgeId; no separate ordering
        // is worked out here.
        handleMatchPersonDc.ForMember(dto => dto.PosInOfficialsList, expression => expression.MapFrom(segment => segment.JudgeId));

        // A person with no nation gets an empty string as Noc rather than null, so consumers can
        // rely on a non-null code.
        var handlePerson = this.CreateMap<Person, SegmentOfficialDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode));

        // IncludeBase pulls in the Person to PersonDto configuration, so the person fields are set
        // in the same way as for a plain PersonDto.
        handlePerson.IncludeBase<Person, PersonDto>();
    }

    /// <summary>
    ///     Handle Competition Official
    /// </summary>
    private void HandleCompetitionOfficial()
    {
        // Participation comes from mapping the whole person to PersonDto through the context
        // mapper. This needs the Person to PersonDto map and runs a full extra map for each
        // official.
        var handlePerson = this.CreateMap<Person, CompetitionOfficialDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(person => person.Nation == null ? string.Empty : person.Nation.NocCode))
            .ForMember(dto => dto.Id, expression => expression.MapFrom(dto => dto.Id))
            .ForMember(dto => dto.Participation, expression => expression.MapFrom((person, _, _, context) => context.Mapper.Map<PersonDto>(person).Participation));

        // The base PersonDto configuration applies here too; the members set above take precedence
        // for Noc, Id and Participation.
        handlePerson.IncludeBase<Person, PersonDto>();
    }

    /// <summary>
    ///     Handle competitor results (for both, single and teams)
    /// </summary>
    private void HandleCompetitorResultToClassicCompetitorDto()
    {
        // The name, Noc and Id are resolved by generic resolvers over CompetitorResult, so
        // singles, couples and teams share one rule set.
        var classicIsResult = this.CreateMap<CompetitorResult, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayedName, expression => expression.MapFrom<DisplayedNameConverter<CompetitorResult>>())
            .ForMember(dto => dto.Noc, expression => expression.MapFrom<NocConverter<CompetitorResult>>())
            .ForMember(dto => dto.Id, expression => expression.MapFrom<IdConverter<CompetitorResult>>());

        // Every other member is mapped by the intermediate start-list configuration.
        classicIsResult.IncludeBase<CompetitorResult, StartListCompetitorInIntermediateDto>();
    }

    /// <summary>
    ///     Handle competitor results (only to teams)
    /// </summary>
    private void HandleCompetitorResultToTeamCompetitorDto()
    {
        // The displayed name comes from the team resolver. Every other member is still mapped by
        // the intermediate base.
        var teamIsResult = this.CreateMap<CompetitorResult, StartListCompetitorDto>()
            .ForMember(dto => dto.DisplayedName, expression => expression.MapFrom<DisplayedNameConverterTeam<CompetitorResult>>());

        // The intermediate start-list configuration supplies the remaining members.
        teamIsResult.IncludeBase<CompetitorResult, StartListCompetitorInIntermediateDto>();
    }

    /// <summary>
    ///     Handle competitor as single entry
    /// </summary>
    private void HandleSingleToSingleEntryDto()
    {
        // ConvertUsing skips member mapping altogether; the result is exactly what the Person to
        // PersonEntryDto map gives for single.Person.
        this.CreateMap<Single, PersonEntryDto>()
            .ConvertUsing((single, destination, context) => context.Mapper.Map<PersonEntryDto>(single.Person));

        // The entry Id is the person's Id wrapped in an Identifier, not the bare number.
        var handlePersonToEntryPersonDto = this.CreateMap<Person, PersonEntryDto>()
            .ForMember(dto => dto.Id, expression => expression.MapFrom(dto => new Identifier { Id = dto.Id }));

        handlePersonToEntryPersonDto.IncludeBase<Person, PersonDto>();
    }

    /// <summary>
    ///     convert Team to EntryTeam
    /// </summary>
    private void HandleTeamToTeamEntryDto()
    {
        // Entry wraps the team's own Id in an Identifier, and Noc and NocSortCode come from the
        // team's helper methods.
        var handleTeamToTeamDto = this.CreateMap<Team, TeamEntryDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(dto => dto.GetNocCode()))
            .ForMember(dto => dto.NocSortCode, expression => expression.MapFrom(dto => dto.GetNocSortCode()))
            .ForMember(dto => dto.Entry, expression => expression.MapFrom(dto => new Identifier { Id = dto.Id }));

        // A team can also be presented as a person-style entry; only its nation codes are set
        // explicitly.
        this.CreateMap<Team, PersonEntryDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(dto => dto.GetNocCode()))
            .ForMember(dto => dto.NocSortCode, expression => expression.MapFrom(dto => dto.GetNocSortCode()));

        // Participation is ignored for the couple-shaped view of a team and keeps the
        // destination's default.
        this.CreateMap<Team, CoupleEntryDto>()
            .ForMember(dto => dto.Noc, expression => expression.MapFrom(dto => dto.GetNocCode()))
            .ForMember(dto => dto.NocSortCode, expression => expression.MapFrom(dto => dto.GetNocSortCode()))
            .ForMember(dto => dto.Participation, expression => expression.Ignore());

        // The ActiveTeamEntryDto configuration supplies every team entry field not set above.
        handleTeamToTeamDto.IncludeBase<Team, ActiveTeamEntryDto>();
    }

    /// <summary>
    ///     Handle from entry to competitor dto - competition default setting etc.
    /// </summary>
    private void HandleEntryToCompetitorDto()
    {
        // LatestStatus and Order are left at their defaults; they depend on segment state that an
        // Entry does not carry.
        var handleEntry = this.CreateMap<Entry, StartListCompetitorDto>()
            .ForMember(src => src.DisplayedName, expression => expression.MapFrom<DisplayedNameConverter<Entry>>())
            .ForMember(dto => dto.Noc, expression => expression.MapFrom<NocConverter<Entry>>())
            .ForMember(dto => dto.Id, expression => expression.MapFrom<IdConverter<Entry>>())
            .ForMember(dto => dto.LatestStatus, expression => expression.Ignore())
            .ForMember(dto => dto.Order, expression => expression.Ignore());

        // This configuration resolves the displayed name with the team resolver over Entry.
        this.CreateMap<Entry, StartListCompetitorDto>()
            .ForMember(src => src.DisplayedName, expression => expression.MapFrom<DisplayedNameConverterTeam<Entry>>());

        // The remaining fields come from the intermediate start-list configuration.
        handleEntry.IncludeBase<Entry, StartListCompetitorInIntermediateDto>();
    }

    /// <summary>
    ///     Handle the translation of segment to a segment schedule dto
    /// </summary>
    private void HandleSegmentToSegmentScheduleDto()
    {
        // Category level, type and name are read through ParentCategory. AutoMapper guards member
        // chains in MapFrom expressions, so when there is no parent the fields stay at their
        // defaults.
        var handleSegment = this.CreateMap<Segment, SegmentScheduleDto>()
            .ForMember(dto => dto.LatestStatus, expression => expression.Ignore())
            .ForMember(dto => dto.Categorylevel, expression => expression.MapFrom(segment => segment.ParentCategory.Level))
            .ForMember(dto => dto.CategoryType, expression => expression.MapFrom(segment => segment.ParentCategory.Type))
            .ForMember(dto => dto.Name, expression => expression.MapFrom(segment => segment.Name))
            .ForMember(dto => dto.CategoryName, expression => expression.MapFrom(segment => segment.ParentCategory.Name));
    }

    /// <summary>
    ///     Handle SynchronizedTeam to SynchronizedTeamEntryDto
    /// </summary>
    private void HandleSynchronizedTeamToSynchronizedTeamEntryDto()
    {
        // The Entry Identifier is set after mapping from the team's Id, as for couples, so it
        // always reflects the source team.
        this.CreateMap<SynchronizedTeam, SynchronizedTeamEntryDto>()
            .ForMember(team => team.Noc, expression => expression.MapFrom(team => team.GetNocCode()))
            .AfterMap((team, dto) => dto.Entry = new Identifier { Id = team.Id });
    }
}
