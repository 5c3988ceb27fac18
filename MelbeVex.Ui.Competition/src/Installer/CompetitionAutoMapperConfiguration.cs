/*
 * Registers AutoMapper maps between service-contract DTOs and the competition UI's entry,
 * official, schedule, segment and parameter view models and wrappers, mostly by matching property
 * names. Many maps go both ways, so data loaded from the service can be edited and copied back.
 * Several entry maps use an after-map hook to store the source object itself in the destination's
 * Entry property, so an entry keeps a link to the person, couple or team it was built from.
 * Mapping a SegmentScheduleDto onto a wrapper first clears the wrapper's Times, if there are any,
 * so times left from an earlier mapping are dropped.
 */
using AutoMapper;
using MelbeVex.Ui.Competition.ViewModels.Competition.Segments;
using MelbeVex.Ui.Competition.ViewModels.Official;
using MelbeVex.Ui.Competition.ViewModels.Schedule;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Athletes.Teams;
using ServiceContracts.Events;
using ServiceContracts.Events.Entries;
using ServiceContracts.Events.Officials;
using ServiceContracts.Events.Segments;
using ServiceContracts.Events.Segments.Parameter;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.Ui.Competition.Installer
{
    public class CompetitionAutoMapperConfiguration : Profile
    {
        /// <summary>
        /// All maps are declared in this constructor, so they exist only once the profile is added
        /// to a mapper configuration.
        /// </summary>
        public CompetitionAutoMapperConfiguration()
        {
            // Line up -> Server DTO
            CreateMap<CompetitionOfficialDto, SavePerson>();
            CreateMap<SavePerson, CompetitionOfficialDto>();
            CreateMap<CompetitionOfficialDto, PersonDto>();
            CreateMap<SegmentOfficialDto, SavePerson>();
            // The after-map runs after member copying, so the official type ends up as Etc
            // whatever value the mapping copied in.
            CreateMap<PersonDto, SegmentOfficialDto>()
                .AfterMap((person, dto) => { dto.OfficialType = SegmentOfficialType.Etc; });

            // Teams to Entries
            CreateMap<TeamDto, TeamEntryDto>()
                .ForMember(dto => dto.NocCode, expression => expression.MapFrom(dto => dto.NocCode))
                .AfterMap((dto, entryDto) => { entryDto.Entry = dto; });

            // Teams
            CreateMap<TeamEntryDto, TeamDto>();

            // Couple To Entries
            CreateMap<CoupleDto, CoupleEntryDto>()
                .AfterMap((dto, entryDto) => { entryDto.Entry = dto; });

            // EntryCoupleDto
            CreateMap<CoupleEntryDto, CoupleDto>();

            // Couple To Entries
            CreateMap<CoupleDto, SaveEntryDto>()
                .AfterMap((dto, entryDto) => { entryDto.Entry = dto; });

            // EntryCoupleDto
            CreateMap<SaveEntryDto, CoupleDto>();

            // Person to PersonEntry
            CreateMap<PersonDto, PersonEntryDto>()
                .AfterMap((dto, entryDto) => { entryDto.Entry = dto; });

            // PersonEntry to Person
            CreateMap<PersonEntryDto, PersonDto>();

            /**
             * -- SYNCHRONIZED TEAMS --
             */
            CreateMap<SynchronizedTeamDto, SynchronizedTeamEntryDto>()
                .AfterMap((dto, entryDto) => { entryDto.Entry = dto; });

            CreateMap<PersonEntryDto, PersonDto>();

            /**
             * -- ENTRY LISTS --
             */
            // Wrapper to DTO
            CreateMap<PersonDto, EntryWrapper>();
            // These wrapper maps rely only on matching property names, so a renamed property on
            // either side silently stops being copied.
            CreateMap<PersonDto, OfficialWrapper>();
            CreateMap<CoupleDto, EntryCoupleWrapper>();
            CreateMap<EntryCoupleWrapper, SaveCoupleDto>();
            CreateMap<TeamDto, EntryTeamWrapper>();
            // SaveEntryDto takes its Entry from the wrapper's nested EntryDto rather than from a
            // property with the same name.
            CreateMap<EntryListWrapper, SaveEntryDto>()
                .ForMember(dest => dest.Entry, source => source.MapFrom(s => s.EntryDto.Entry));
            CreateMap<SaveEntryDto, EntryListWrapper>();
            // These four maps read the name from the wrapper's nested EntryDto; for TeamDto that
            // SortName is written into Name instead of SortName.
            CreateMap<EntryListWrapper, PersonDto>()
                .ForMember(dest => dest.SortName, source => source.MapFrom(s => s.EntryDto.SortName));
            CreateMap<EntryListWrapper, CoupleDto>()
                .ForMember(dest => dest.SortName, source => source.MapFrom(s => s.EntryDto.SortName));
            CreateMap<EntryListWrapper, SynchronizedTeamDto>()
                .ForMember(dest => dest.SortName, source => source.MapFrom(s => s.EntryDto.SortName));
            CreateMap<EntryListWrapper, TeamDto>()
                .ForMember(dest => dest.Name, source => source.MapFrom(s => s.EntryDto.SortName));

            CreateMap<SynchronizedTeamDto, EntrySynchronizedTeamWrapper>();
            CreateMap<EntrySynchronizedTeamWrapper, SynchronizedTeamEntryDto>();
            CreateMap<EntryCoupleWrapper, CoupleEntryDto>();

            // Competition
            CreateMap<CompetitionDto, CompetitionDto>();

            // SegmentSchedule
            CreateMap<SegmentScheduleDto, SegmentScheduleWrapper>()
                .BeforeMap((dto, wrapper) => { wrapper.Times?.Clear(); });
            CreateMap<SegmentScheduleWrapper, SegmentScheduleDto>();

            // SegmentDto
            CreateMap<SegmentDetailDto, CompetitionSegmentViewModel>();
            // Segment details and the segment view model map both ways, so changes made in the
            // view model can be written back to a SegmentDetailDto.
            CreateMap<CompetitionSegmentViewModel, SegmentDetailDto>();

            // Officials
            CreateMap<PersonDto, EventAssignedOfficial>();
            // Person, assigned-official and competition-official wrapper maps each go both ways by
            // property name.
            CreateMap<EventAssignedOfficial, PersonDto>();
            CreateMap<PersonDto, CompetitionOfficialWrapper>();
            CreateMap<CompetitionOfficialWrapper, PersonDto>();
            CreateMap<CompetitionOfficialDto, CompetitionOfficialWrapper>();
            CreateMap<CompetitionOfficialWrapper, CompetitionOfficialDto>();

            // SegmentParameter
            CreateMap<SegmentParameterDto, ParameterWrapper>();
            // The parameter wrapper maps back to SegmentParameterDto, so edited segment parameters
            // can be returned in the service's form.
            CreateMap<ParameterWrapper, SegmentParameterDto>();
        }
    }
}
