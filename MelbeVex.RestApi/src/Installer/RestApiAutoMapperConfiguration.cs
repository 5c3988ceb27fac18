/*
 * Turns Lanrotro DTOs for people, clubs, teams, competitions, categories, segments and nations
 * into domain entities through AutoMapper maps registered in the profile's constructor. Once the
 * profile is added to a MapperConfiguration, callers ask an IMapper for the destination type they
 * want, and one competition DTO can feed three different destination types. Keys and relation
 * members are ignored, so mapped entities keep their constructor values for them. A few text
 * fields are built or defaulted on the way: city and state are joined, short names fall back and
 * nulls become empty strings. Two private helpers convert the gender code and the birth-date
 * string, and both return null rather than throwing on input they cannot use.
 */
using System;
using System.Globalization;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;

namespace MelbeVex.RestApi.Installer;

/// <summary>
/// AutoMapper profile for LANROTRO DTO -> entity mappings.
/// </summary>
public class RestApiAutoMapperConfiguration : Profile
{
    /// <summary>
    /// AutoMapper calls this constructor when the profile is added to a MapperConfiguration, so
    /// every map below exists before any IMapper built from that configuration is used.
    /// </summary>
    public RestApiAutoMapperConfiguration()
    {
        // Id is ignored so the entity keeps its own key, and Club, Nation, Accreditations and
        // Single stay at whatever the Person constructor sets. PersonId feeds both
        // ExternalPersonId and FederationId. CityState joins only the non-blank parts: City
        // "Colorado Springs" with State "CO" gives "Colorado Springs, CO", a blank State gives
        // "Colorado Springs", and both blank give an empty string.
        CreateMap<LanrotroPersonDto, Person>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.ExternalPersonId, opt => opt.MapFrom(src => src.PersonId))
            .ForMember(dest => dest.FederationId, opt => opt.MapFrom(src => src.PersonId))
            .ForMember(dest => dest.FirstName, opt => opt.MapFrom(src => src.FirstName))
            .ForMember(dest => dest.LastName, opt => opt.MapFrom(src => src.LastName))
            .ForMember(dest => dest.FirstName2, opt => opt.MapFrom(src => src.FirstNamePronunciation))
            .ForMember(dest => dest.LastName2, opt => opt.MapFrom(src => src.LastNamePronunciation))
            .ForMember(dest => dest.CityState, opt => opt.MapFrom(src =>
                string.Join(", ", new[] { src.City, src.State }.Where(s => !string.IsNullOrWhiteSpace(s)))))
            .ForMember(dest => dest.Club, opt => opt.Ignore())
            .ForMember(dest => dest.Nation, opt => opt.Ignore())
            .ForMember(dest => dest.Accreditations, opt => opt.Ignore())
            .ForMember(dest => dest.BirthDate, opt => opt.MapFrom(src => ParseDateOfBirth(src.DateOfBirth)))
            .ForMember(dest => dest.Gender, opt => opt.MapFrom(src => MapLanrotroGender(src.Gender)))
            .ForMember(dest => dest.Single, opt => opt.Ignore());

        // ShortName falls back to ClubLongName when ClubShortName is null, empty or only
        // whitespace, so "  " also yields the long name; Name always takes the long name. Any Club
        // member not listed here is left to AutoMapper's same-name matching.
        CreateMap<LanrotroClubDto, Club>()
            .ForMember(dest => dest.ShortName, opt => opt.MapFrom(src =>
                !string.IsNullOrWhiteSpace(src.ClubShortName) ? src.ClubShortName : src.ClubLongName))
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.ClubLongName))
            .ForMember(dest => dest.ExternalClubId, opt => opt.MapFrom(src => src.ClubId));

        // TeamId is turned into text for FederationId, so 4711 becomes "4711", and a null TeamName
        // becomes an empty string; Id and the three relation members are ignored.
        CreateMap<LanrotroTeamDto, SynchronizedTeam>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.FederationId, opt => opt.MapFrom(src => src.TeamId.ToString()))
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.TeamName ?? string.Empty))
            .ForMember(dest => dest.Nation, opt => opt.Ignore())
            .ForMember(dest => dest.Club, opt => opt.Ignore())
            .ForMember(dest => dest.Accreditations, opt => opt.Ignore());

        // The competition DTO is also the source of the next two maps; which entity comes out
        // depends only on the destination type requested. ShortName is filled from Name, so the
        // DTO's own short name plays no part in this map.
        CreateMap<LanrotroCompetitionDto, CompetitionEvent>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name))
            .ForMember(dest => dest.ShortName, opt => opt.MapFrom(src => src.Name))
            .ForMember(dest => dest.ExternalCompetitionId, opt => opt.MapFrom(src => src.CompetitionId));

        // Place comes from City and both dates pass through as given; Season is ignored and keeps
        // the CompetitionSetting default.
        CreateMap<LanrotroCompetitionDto, CompetitionSetting>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.Place, opt => opt.MapFrom(src => src.City))
            .ForMember(dest => dest.StartDate, opt => opt.MapFrom(src => src.StartDate))
            .ForMember(dest => dest.EndDate, opt => opt.MapFrom(src => src.EndDate))
            .ForMember(dest => dest.Season, opt => opt.Ignore());

        // Only the two code fields are configured here, and Id is ignored like in the other two
        // competition maps.
        CreateMap<LanrotroCompetitionDto, OdfCompetition>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.VenueCode, opt => opt.MapFrom(src => src.VenueCode))
            .ForMember(dest => dest.CompetitionCode, opt => opt.MapFrom(src => src.CompetitionCode));

        // Null Name and CustomCategoryLevel both become empty strings. Type, level, code index,
        // sort order, parent event and segments are ignored, so they keep the values the Category
        // constructor gives.
        CreateMap<LanrotroCategoryDto, Category>()
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name ?? string.Empty))
            .ForMember(dest => dest.CustomLevelName, opt => opt.MapFrom(src => src.CustomCategoryLevel ?? string.Empty))
            .ForMember(dest => dest.Type, opt => opt.Ignore())
            .ForMember(dest => dest.Level, opt => opt.Ignore())
            .ForMember(dest => dest.CodeIndex, opt => opt.Ignore())
            .ForMember(dest => dest.SortOrder, opt => opt.Ignore())
            .ForMember(dest => dest.ParentEvent, opt => opt.Ignore())
            .ForMember(dest => dest.Segments, opt => opt.Ignore());

        // MemberList.None turns off AutoMapper's check for unmapped destination members on this
        // map, so a new Segment property will not be flagged by configuration validation.
        CreateMap<LanrotroSegmentDto, Segment>(MemberList.None)
            .ForMember(dest => dest.Id, opt => opt.Ignore())
            .ForMember(dest => dest.Name, opt => opt.MapFrom(src => src.Name ?? string.Empty))
            .ForMember(dest => dest.ShortName, opt => opt.MapFrom(src => src.ShortName ?? string.Empty))
            .ForMember(dest => dest.SortOrder, opt => opt.Ignore())
            .ForMember(dest => dest.NumberOfJudges, opt => opt.MapFrom(src => src.NumberOfJudges))
            .ForMember(dest => dest.NumberQualified, opt => opt.MapFrom(src => src.NumberQualified))
            .ForMember(dest => dest.StartTime, opt => opt.Ignore())
            .ForMember(dest => dest.StartSecondHalf, opt => opt.Ignore())
            .ForMember(dest => dest.VerificationRule, opt => opt.Ignore())
            .ForMember(dest => dest.QualificationCriteria, opt => opt.Ignore())
            .ForMember(dest => dest.SegmentType, opt => opt.Ignore())
            .ForMember(dest => dest.SegmentStatus, opt => opt.MapFrom(src => Segment.ScheduleStatus.Running))
            .ForMember(dest => dest.ParentCategory, opt => opt.Ignore())
            .ForMember(dest => dest.CompetitorResults, opt => opt.Ignore())
            .ForMember(dest => dest.Officials, opt => opt.Ignore())
            .ForMember(dest => dest.ExternalSegmentId, opt => opt.Ignore())
            .ForMember(dest => dest.RinkId, opt => opt.MapFrom(src => src.IceRinkId));

        // Code is copied into NocCode as is, even when empty; only NocCode, LongName and SortCode
        // are configured.
        CreateMap<LanrotroNationDto, Nation>()
            .ForMember(dest => dest.NocCode, opt => opt.MapFrom(src => src.Code))
            .ForMember(dest => dest.LongName, opt => opt.MapFrom(src => src.LongName))
            .ForMember(dest => dest.SortCode, opt => opt.MapFrom(src => src.SortCode));
    }

    /// <summary>
    /// Converts the federation's gender code to the domain enum; NotPassed, null and any value
    /// other than Male or Female all give null, so no federation code ever yields a gender this
    /// switch does not name.
    /// </summary>
    private static Gender? MapLanrotroGender(LanrotroGenderEnum? gender)
    {
        // A null value and Undefined both return null here, before the switch is reached.
        if (!gender.HasValue || gender.Value == LanrotroGenderEnum.Undefined)
        {
            return null;
        }

        switch (gender.Value)
        {
            case LanrotroGenderEnum.Male:
                return Gender.Male;
            case LanrotroGenderEnum.Female:
                return Gender.Female;
            default:
                return null;
        }
    }

    /// <summary>
    /// Accepts only the exact "yyyy-MM-dd" form, so "1990-11-24" gives 24 November 1990 while
    /// "11/24/1990" or "not-a-date" gives null rather than throwing during mapping.
    /// </summary>
    private static DateTime? ParseDateOfBirth(string dateOfBirth)
    {
        // Null and "" return at once; a whitespace-only string passes this check and is then
        // rejected by the exact parse below.
        if (string.IsNullOrEmpty(dateOfBirth))
        {
            return null;
        }

        // The invariant culture keeps the parse the same whatever culture the server runs under;
        // DateTimeStyles.None leaves the result's Kind unspecified, with no time-zone shift.
        if (DateTime.TryParseExact(dateOfBirth, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
        {
            return date;
        }

        // A well-formed but impossible date such as "1990-02-30", or one with surrounding spaces,
        // fails TryParseExact and lands here.
        return null;
    }
}
