/*
 * Unit tests check the Lanrotro-to-entity maps by building one DTO per test, mapping it with an
 * IMapper made from that single profile, and asserting one or a few destination members. The
 * mapper is rebuilt in TestInitialize before every test, which is why each test can dereference
 * the field with the null-forgiving operator. Groups cover gender conversion, person, club, team,
 * segment, category and nation maps, and the three maps that share the competition DTO. Many tests
 * assert the values of ignored members, so they depend on the entity constructors and enum
 * defaults as well as on the profile.
 */
using System;
using AutoMapper;
using MelbeVex.RestApi.Installer;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Odf;
using MelbeVex.Infrastructure.DomainModel.Performance;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using ServiceContracts.Lanrotro;
using ServiceContracts.Lanrotro.Enums;

namespace MelbeVex.Test.RestApi;

/// <summary>
/// Tests for the AutoMapper configuration covering LANROTRO DTO -> entity mappings.
/// </summary>
[TestClass]
public class RestApiAutoMapperConfigurationTests
{
    /// <summary>
    /// Built fresh before each test so no mapping state carries over between tests.
    /// </summary>
    private IMapper? _mapper;

    /// <summary>
    /// MSTest runs this before each test method, so no test sees a null mapper or one left over
    /// from another test.
    /// </summary>
    [TestInitialize]
    public void TestInitialize()
    {
        // Loads only this profile, so any map these tests use must be declared in it.
        var config = new MapperConfiguration(cfg => cfg.AddProfile<RestApiAutoMapperConfiguration>());
        // The configuration is only turned into a mapper; these tests check mapped values and
        // never run AutoMapper's configuration validation.
        _mapper = config.CreateMapper();
    }

    #region MapLanrotroGender Tests

    [TestMethod]
    public void MapLanrotroGender_NotPassed_ReturnsNull()
    {
        var dto = new LanrotroPersonDto
        {
            Gender = LanrotroGenderEnum.Undefined,
            FirstName = "Test",
            LastName = "Person"
        };

        // Undefined hits the first check in MapLanrotroGender, which returns null before its
        // switch runs.
        var person = _mapper!.Map<Person>(dto);

        // Although the converter returns null for NotPassed, the test expects Person.Gender to
        // hold the enum's default value, not null.
        Assert.AreEqual(
            default(Gender),
            person.Gender,
            "LanrotroGenderEnum.NotPassed (=0) must leave Gender at its default");
    }

    [TestMethod]
    public void MapLanrotroGender_Female_ReturnsFemale()
    {
        var dto = new LanrotroPersonDto
        {
            Gender = LanrotroGenderEnum.Female,
            FirstName = "Test",
            LastName = "Person"
        };

        // Female reaches the switch in the converter and returns Gender.Female, which the map
        // assigns to Person.Gender.
        var person = _mapper!.Map<Person>(dto);

        Assert.AreEqual(Gender.Female, person.Gender);
    }

    [TestMethod]
    public void MapLanrotroGender_Male_ReturnsMale()
    {
        var dto = new LanrotroPersonDto
        {
            Gender = LanrotroGenderEnum.Male,
            FirstName = "Test",
            LastName = "Person"
        };

        // Male takes the other named branch of the converter's switch.
        var person = _mapper!.Map<Person>(dto);

        Assert.AreEqual(Gender.Male, person.Gender);
    }

    [TestMethod]
    public void MapLanrotroGender_Null_ReturnsNull()
    {
        var dto = new LanrotroPersonDto
        {
            Gender = null,
            FirstName = "Test",
            LastName = "Person"
        };

        // A null Gender fails the HasValue check, so the converter returns null at its first step,
        // as it does for Undefined.
        var person = _mapper!.Map<Person>(dto);

        // A missing gender gives the same result as NotPassed: the default Gender value.
        Assert.AreEqual(default(Gender), person.Gender);
    }

    /// <summary>
    /// Covers the same cases as the two single-value tests above as data rows, so a new gender
    /// value needs only a new row.
    /// </summary>
    [TestMethod]
    [DataRow(LanrotroGenderEnum.Male, Gender.Male)]
    [DataRow(LanrotroGenderEnum.Female, Gender.Female)]
    public void MapLanrotroGender_KnownValues_MapsCorrectly(LanrotroGenderEnum input, Gender expected)
    {
        // MSTest runs this method once per DataRow, passing that row's input and expected value,
        // so the two rows give two separate runs.
        var dto = new LanrotroPersonDto
        {
            Gender = input,
            FirstName = "Test",
            LastName = "Person"
        };

        var person = _mapper!.Map<Person>(dto);

        Assert.AreEqual(expected, person.Gender);
    }

    #endregion

    #region Person Mapping Tests

    [TestMethod]
    public void PersonMap_MapsExternalPersonId_FromPersonId()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 12345,
            FirstName = "Test",
            LastName = "Person"
        };

        // The map copies PersonId into ExternalPersonId unchanged.
        var person = _mapper!.Map<Person>(dto);

        // PersonId is used both as the numeric external id and, as text, as the federation id
        // tested next.
        Assert.AreEqual(12345, person.ExternalPersonId);
    }

    [TestMethod]
    public void PersonMap_MapsFederationId_FromPersonId()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 12345,
            FirstName = "Test",
            LastName = "Person"
        };

        var person = _mapper!.Map<Person>(dto);

        // The map hands the numeric PersonId to the text FederationId, and the test expects its
        // plain decimal form: 12345 becomes "12345".
        Assert.AreEqual("12345", person.FederationId);
    }

    [TestMethod]
    public void PersonMap_MapsFirstName_FromFirstName()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Patrick",
            LastName = "Chan"
        };

        var person = _mapper!.Map<Person>(dto);

        // FirstName is copied by an explicit MapFrom from the DTO member of the same name.
        Assert.AreEqual("Patrick", person.FirstName);
    }

    [TestMethod]
    public void PersonMap_MapsLastName_FromLastName()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Patrick",
            LastName = "Chan"
        };

        var person = _mapper!.Map<Person>(dto);

        // LastName is copied the same way; the other DTO values here play no part in it.
        Assert.AreEqual("Chan", person.LastName);
    }

    [TestMethod]
    public void PersonMap_MapsFirstPronunciation_FromFirstNamePronunciation()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Patrick",
            FirstNamePronunciation = "PAT-rik",
            LastName = "Chan"
        };

        var person = _mapper!.Map<Person>(dto);

        // The map copies FirstNamePronunciation into FirstName2, so that is where the
        // pronunciation text ends up.
        Assert.AreEqual("PAT-rik", person.FirstName2);
    }

    [TestMethod]
    public void PersonMap_MapsLastPronunciation_FromLastNamePronunciation()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Patrick",
            LastName = "Chan",
            LastNamePronunciation = "CHAHN"
        };

        var person = _mapper!.Map<Person>(dto);

        // LastNamePronunciation is copied into LastName2 in the same way.
        Assert.AreEqual("CHAHN", person.LastName2);
    }

    [TestMethod]
    public void PersonMap_MapsBirthDate_FromLanrotroDateString()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Test",
            LastName = "Person",
            DateOfBirth = "1990-11-24"
        };

        // "1990-11-24" passes the empty check, matches yyyy-MM-dd exactly, and ParseDateOfBirth
        // returns that date at midnight.
        var person = _mapper!.Map<Person>(dto);

        // The expected value has no time part and unspecified Kind, matching the exact-format
        // parse with DateTimeStyles.None.
        Assert.AreEqual(new DateTime(1990, 11, 24), person.BirthDate);
    }

    [TestMethod]
    public void PersonMap_NullBirthDate_ReturnsNull()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Test",
            LastName = "Person",
            DateOfBirth = null
        };

        // A null string is caught by the IsNullOrEmpty check in ParseDateOfBirth and returns null
        // before any parsing is tried.
        var person = _mapper!.Map<Person>(dto);

        Assert.IsNull(person.BirthDate);
    }

    [TestMethod]
    public void PersonMap_InvalidBirthDate_ReturnsNull()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Test",
            LastName = "Person",
            DateOfBirth = "not-a-date"
        };

        // "not-a-date" passes the empty check, then fails TryParseExact, so the parser falls
        // through to its final null.
        var person = _mapper!.Map<Person>(dto);

        // A badly formed date string must give null instead of throwing out of the Map call.
        Assert.IsNull(person.BirthDate);
    }

    [TestMethod]
    public void PersonMap_AlwaysReturnsEmptyAccreditations()
    {
        var dto = new LanrotroPersonDto
        {
            PersonId = 1,
            FirstName = "Test",
            LastName = "Person"
        };

        var person = _mapper!.Map<Person>(dto);

        // Accepts null or empty because the map ignores Accreditations and leaves whatever the
        // Person constructor sets.
        Assert.IsTrue(person.Accreditations == null || person.Accreditations.Count == 0,
            "Person.Accreditations should be null or empty since no accreditation from LANROTRO yet");
    }

    #endregion

    #region Club Mapping Tests

    [TestMethod]
    public void ClubMap_MapsShortName_FromClubShortName()
    {
        var dto = new LanrotroClubDto
        {
            ClubId = 100,
            ClubLongName = "Colorado Springs ISC",
            ClubShortName = "CSISC"
        };

        // "CSISC" is not blank, so the conditional in the Club map takes ClubShortName rather than
        // the long name.
        var club = _mapper!.Map<Club>(dto);

        Assert.AreEqual("CSISC", club.ShortName);
    }

    [TestMethod]
    public void ClubMap_MapsName_FromClubLongName()
    {
        var dto = new LanrotroClubDto
        {
            ClubId = 100,
            ClubLongName = "Colorado Springs ISC",
            ClubShortName = "CSISC"
        };

        // Name always comes from ClubLongName, whatever the short name holds.
        var club = _mapper!.Map<Club>(dto);

        Assert.AreEqual("Colorado Springs ISC", club.Name);
    }

    [TestMethod]
    public void ClubMap_MapsExternalClubId_FromClubId()
    {
        var dto = new LanrotroClubDto
        {
            ClubId = 999,
            ClubLongName = "Test Club",
            ClubShortName = "TC"
        };

        // ClubId is copied into ExternalClubId unchanged.
        var club = _mapper!.Map<Club>(dto);

        Assert.AreEqual(999, club.ExternalClubId);
    }

    /// <summary>
    /// An empty string counts as missing, like null in the next test, because the fallback checks
    /// with IsNullOrWhiteSpace.
    /// </summary>
    [TestMethod]
    public void ClubMap_EmptyShortName_FallsBackToLongName()
    {
        var dto = new LanrotroClubDto
        {
            ClubId = 100,
            ClubLongName = "Colorado Springs ISC",
            ClubShortName = ""
        };

        var club = _mapper!.Map<Club>(dto);

        Assert.AreEqual("Colorado Springs ISC", club.ShortName);
    }

    /// <summary>
    /// Null takes the same fallback branch as the empty string above; a whitespace-only short name
    /// such as "  " would take it too, since the check uses IsNullOrWhiteSpace.
    /// </summary>
    [TestMethod]
    public void ClubMap_NullShortName_FallsBackToLongName()
    {
        var dto = new LanrotroClubDto
        {
            ClubId = 100,
            ClubLongName = "Colorado Springs ISC",
            ClubShortName = null
        };

        var club = _mapper!.Map<Club>(dto);

        Assert.AreEqual("Colorado Springs ISC", club.ShortName);
    }

    #endregion

    #region Team Mapping Tests

    [TestMethod]
    public void TeamMap_MapsExternalTeamId_FromTeamId()
    {
        var dto = new LanrotroTeamDto
        {
            TeamId = 4711,
            TeamName = "Test Team"
        };

        // The map calls ToString on TeamId, so 4711 becomes the text "4711".
        var team = _mapper!.Map<SynchronizedTeam>(dto);

        // Checks that the value is present first, so an absent value fails with a clearer message
        // before the exact comparison.
        Assert.IsTrue(!string.IsNullOrEmpty(team.FederationId),
            "FederationId should be populated from LANROTRO TeamId");
        Assert.AreEqual(dto.TeamId.ToString(), team.FederationId);
    }

    [TestMethod]
    public void TeamMap_MapsFederationId_FromTeamId()
    {
        // Holding the id in a local keeps the expected text tied to the same number given to the
        // DTO.
        var teamId = 4712;
        var dto = new LanrotroTeamDto
        {
            TeamId = teamId,
            TeamName = "Test Team"
        };

        var team = _mapper!.Map<SynchronizedTeam>(dto);

        Assert.AreEqual(teamId.ToString(), team.FederationId);
    }

    [TestMethod]
    public void TeamMap_MapsName_FromTeamName()
    {
        var dto = new LanrotroTeamDto
        {
            TeamId = 4713,
            TeamName = "Colorado Skating"
        };

        // The name is copied as is; a null TeamName would instead come out as an empty string
        // through the map's ?? fallback.
        var team = _mapper!.Map<SynchronizedTeam>(dto);

        Assert.AreEqual("Colorado Skating", team.Name);
    }

    #endregion

    #region Segment Mapping Tests

    [TestMethod]
    public void SegmentMap_MapsIceRinkId_FromIceRinkId()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Test Segment",
            IceRinkId = 99
        };

        // The map copies IceRinkId straight into RinkId.
        var segment = _mapper!.Map<Segment>(dto);

        Assert.AreEqual(99, segment.RinkId);
    }

    [TestMethod]
    public void SegmentMap_NullIceRinkId_MapsToNull()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Test Segment",
            IceRinkId = null
        };

        var segment = _mapper!.Map<Segment>(dto);

        // A null IceRinkId stays null in RinkId; the map puts no default rink in its place.
        Assert.IsNull(segment.RinkId);
    }

    /// <summary>
    /// Ignored members must keep the Segment constructor's defaults; StartSecondHalf is a TimeSpan,
    /// so its default is Zero, not null.
    /// </summary>
    [TestMethod]
    public void SegmentMap_MapsIgnoredFields()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Test Segment"
        };

        var segment = _mapper!.Map<Segment>(dto);

        Assert.IsNull(segment.StartTime);
        Assert.AreEqual(TimeSpan.Zero, segment.StartSecondHalf);
        // Both are compared with their type's default, so these asserts hold only while the
        // Segment constructor leaves them at that default.
        Assert.AreEqual(default(VerificationRule), segment.VerificationRule);
        Assert.AreEqual(default(QualificationCriteria), segment.QualificationCriteria);
        // Collections may come out null or empty depending on how Segment sets them up, so either
        // is accepted.
        Assert.IsTrue(segment.CompetitorResults == null || segment.CompetitorResults.Count == 0);
        Assert.IsTrue(segment.Officials == null || segment.Officials.Count == 0);
        // ExternalSegmentId is ignored, so SegmentId 1 from the DTO does not reach it and it stays
        // null.
        Assert.IsNull(segment.ExternalSegmentId);
    }

    [TestMethod]
    public void SegmentMap_MapsSegmentStatus_ToStarted()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Test Segment"
        };

        // The map sets SegmentStatus to the constant Running, so no DTO field can change it.
        var segment = _mapper!.Map<Segment>(dto);

        Assert.AreEqual(Segment.ScheduleStatus.Running, segment.SegmentStatus);
    }

    [TestMethod]
    public void SegmentMap_MapsName_FromName()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Figure - Pairs",
            ShortName = "SGPR"
        };

        // Name is copied as is; a null Name would come out as an empty string.
        var segment = _mapper!.Map<Segment>(dto);

        Assert.AreEqual("Figure - Pairs", segment.Name);
    }

    [TestMethod]
    public void SegmentMap_MapsShortName_FromShortName()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Figure - Pairs",
            ShortName = "SGPR"
        };

        // ShortName "SGPR" is copied as is; a null ShortName would come out as an empty string
        // through the map's ?? fallback.
        var segment = _mapper!.Map<Segment>(dto);

        Assert.AreEqual("SGPR", segment.ShortName);
    }

    [TestMethod]
    public void SegmentMap_MapsSortOrder_IgnoredToDefault()
    {
        var dto = new LanrotroSegmentDto
        {
            SegmentId = 1,
            Name = "Test Segment"
        };

        var segment = _mapper!.Map<Segment>(dto);

        // SortOrder is ignored, so it stays at the Segment default 1; ordering must be assigned after mapping.
        Assert.AreEqual(1, segment.SortOrder);
    }

    #endregion

    #region Category Mapping Tests

    [TestMethod]
    public void CategoryMap_MapsName_FromName()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Novice - Senior - Pairs",
            CustomCategoryLevel = ""
        };

        // The name is copied unchanged, and the empty CustomCategoryLevel has no effect on it.
        var category = _mapper!.Map<Category>(dto);

        Assert.AreEqual("Novice - Senior - Pairs", category.Name);
    }

    [TestMethod]
    public void CategoryMap_MapsCustomLevelName_FromCustomCategoryLevel()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Novice - Senior - Pairs",
            CustomCategoryLevel = "Club"
        };

        // CustomCategoryLevel "Club" is copied into CustomLevelName; null would give an empty
        // string.
        var category = _mapper!.Map<Category>(dto);

        Assert.AreEqual("Club", category.CustomLevelName);
    }

    [TestMethod]
    public void CategoryMap_MapsType_IgnoredToDefault()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Novice - Senior - Pairs"
        };

        var category = _mapper!.Map<Category>(dto);

        // Type is ignored, so this expects whatever default the Category enum gives; changing the
        // enum's first member would change this expectation.
        Assert.AreEqual(Category.Types.Men, category.Type);
    }

    [TestMethod]
    public void CategoryMap_MapsLevel_IgnoredToDefault()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Novice - Senior - Pairs"
        };

        var category = _mapper!.Map<Category>(dto);

        // Level is also ignored and depends on the Levels enum's default member.
        Assert.AreEqual(Category.Levels.Senior, category.Level);
    }

    [TestMethod]
    public void CategoryMap_ParentEvent_IgnoredToNull()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Test Cat",
            CustomCategoryLevel = ""
        };

        // ParentEvent is ignored by the map, so it stays at the constructor value, which this test
        // expects to be null.
        var category = _mapper!.Map<Category>(dto);

        Assert.IsNull(category.ParentEvent);
    }

    [TestMethod]
    public void CategoryMap_Segments_IgnoredToEmpty()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Test Cat",
            CustomCategoryLevel = ""
        };

        // Segments is ignored, so whatever collection the Category constructor sets, or null, is
        // what comes back.
        var category = _mapper!.Map<Category>(dto);

        Assert.IsTrue(category.Segments == null || category.Segments.Count == 0);
    }

    [TestMethod]
    public void CategoryMap_Mapped_IgnoredToDefault()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = "Test Cat",
            CustomCategoryLevel = ""
        };

        var category = _mapper!.Map<Category>(dto);

        // Both are ignored in the map and must remain 0 until assigned later.
        Assert.AreEqual(0, category.SortOrder);
        Assert.AreEqual(0, category.CodeIndex);
    }

    [TestMethod]
    public void CategoryMap_NullName_FallsBackToEmpty()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 1,
            Name = null,
            CustomCategoryLevel = ""
        };

        // The null Name reaches the map's ?? string.Empty fallback.
        var category = _mapper!.Map<Category>(dto);

        // A null name becomes an empty string instead of staying null.
        Assert.AreEqual(string.Empty, category.Name);
    }

    [TestMethod]
    public void CategoryMap_Id_IsIgnored()
    {
        var dto = new LanrotroCategoryDto
        {
            CategoryId = 12345,
            Name = "Test Cat",
            CustomCategoryLevel = ""
        };

        var category = _mapper!.Map<Category>(dto);

        // Id is ignored in the map, so it keeps its default of 0 whatever CategoryId holds.
        Assert.AreEqual(0, category.Id, "Id should not be mapped from CategoryId - Guid vs int mismatch");
    }

    #endregion

    #region Nation Mapping Tests

    [TestMethod]
    public void NationMap_MapsNocCode_FromCode()
    {
        var dto = new LanrotroNationDto
        {
            Code = "USA",
            LongName = "United States",
            SortCode = "01"
        };

        // Code is the source of NocCode; nothing in the map reads the DTO's ShortName.
        var nation = _mapper!.Map<Nation>(dto);

        Assert.AreEqual("USA", nation.NocCode);
    }

    [TestMethod]
    public void NationMap_MapsLongName_FromLongName()
    {
        var dto = new LanrotroNationDto
        {
            Code = "USA",
            LongName = "United States",
            SortCode = "01"
        };

        // LongName is copied between members of the same name.
        var nation = _mapper!.Map<Nation>(dto);

        Assert.AreEqual("United States", nation.LongName);
    }

    [TestMethod]
    public void NationMap_MapsSortCode_FromSortCode()
    {
        var dto = new LanrotroNationDto
        {
            Code = "USA",
            LongName = "United States",
            SortCode = "01"
        };

        // SortCode keeps its text form, leading zero included, since it is copied as a string.
        var nation = _mapper!.Map<Nation>(dto);

        Assert.AreEqual("01", nation.SortCode);
    }

    [TestMethod]
    public void NationMap_DoesNotMapShortName()
    {
        var dto = new LanrotroNationDto
        {
            Code = "USA",
            ShortName = "US",
            LongName = "United States",
            SortCode = "01"
        };

        var nation = _mapper!.Map<Nation>(dto);

        // The source ShortName is not mapped, so no field of the nation holds it.
        CollectionAssert.DoesNotContain(new[] { nation.NocCode, nation.LongName, nation.SortCode }, "US", "ShortName is intentionally not mapped from LANROTRO - Nation.NocCode is the key, LANROTRO uses ISO country code");
    }

    [TestMethod]
    public void NationMap_EmptyCode_StillMaps()
    {
        var dto = new LanrotroNationDto
        {
            Code = "",
            LongName = "Some Nation",
            SortCode = "99"
        };

        var nation = _mapper!.Map<Nation>(dto);

        // An empty code is copied as is; no validation rejects it during mapping.
        Assert.AreEqual("", nation.NocCode);
    }

    #endregion

    #region CompetitionEvent Mapping Tests

    [TestMethod]
    public void CompetitionEventMap_MapsName_FromCompetitionName()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "2026 Spring National Championships",
            ShortName = "NatChamps"
        };

        // Name is copied unchanged into CompetitionEvent.Name.
        var evt = _mapper!.Map<CompetitionEvent>(dto);

        Assert.AreEqual("2026 Spring National Championships", evt.Name);
    }

    [TestMethod]
    public void CompetitionEventMap_MapsShortName_FromName()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TstComp"
        };

        var evt = _mapper!.Map<CompetitionEvent>(dto);

        // Expects Name, not the source ShortName "TstComp", since the map copies Name into both
        // fields.
        Assert.AreEqual("Test Competition", evt.ShortName);
    }

    [TestMethod]
    public void CompetitionEventMap_MapsExternalCompetitionId_FromCompetitionId()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 9999,
            Name = "Test Competition",
            ShortName = "TC"
        };

        // CompetitionId 9999 is copied into ExternalCompetitionId, while Id is ignored.
        var evt = _mapper!.Map<CompetitionEvent>(dto);

        Assert.AreEqual(9999, evt.ExternalCompetitionId);
    }

    [TestMethod]
    public void CompetitionEventMap_IgnoresId()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC"
        };

        var evt = _mapper!.Map<CompetitionEvent>(dto);

        // Id is ignored in the map, so CompetitionId never reaches it.
        Assert.AreEqual(0, evt.Id, "Id should not be mapped from CompetitionId - Guid vs int mismatch");
    }

    #endregion

    #region CompetitionSetting Mapping Tests

    [TestMethod]
    public void CompetitionSettingMap_MapsPlace_FromCity()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            City = "Colorado Springs",
            StartDate = new DateTime(2026, 3, 23),
            EndDate = new DateTime(2026, 3, 30)
        };

        // City is the source of Place; the other DTO values here feed different destination
        // members or none at all.
        var setting = _mapper!.Map<CompetitionSetting>(dto);

        Assert.AreEqual("Colorado Springs", setting.Place);
    }

    [TestMethod]
    public void CompetitionSettingMap_IgnoresId()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            StartDate = new DateTime(2026, 3, 23),
            EndDate = new DateTime(2026, 3, 30)
        };

        // Id is ignored, so CompetitionId 100 never reaches it.
        var setting = _mapper!.Map<CompetitionSetting>(dto);

        Assert.AreEqual(0, setting.Id, "Id should not be mapped from CompetitionId - Guid vs int mismatch");
    }

    [TestMethod]
    public void CompetitionSettingMap_IgnoresSeason()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            StartDate = new DateTime(2026, 3, 23),
            EndDate = new DateTime(2026, 3, 30)
        };

        var setting = _mapper!.Map<CompetitionSetting>(dto);

        // Season is ignored in the map, so it keeps the CompetitionSetting default here.
        Assert.AreEqual(new CompetitionSetting().Season, setting.Season);
    }

    [TestMethod]
    public void CompetitionSettingMap_MapsStartDate()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            StartDate = new DateTime(2026, 3, 23),
            EndDate = new DateTime(2026, 3, 30)
        };

        var setting = _mapper!.Map<CompetitionSetting>(dto);

        // Dates pass through unchanged, with no conversion to another time zone or to date only.
        Assert.AreEqual(new DateTime(2026, 3, 23), setting.StartDate);
    }

    [TestMethod]
    public void CompetitionSettingMap_MapsEndDate()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            StartDate = new DateTime(2026, 3, 23),
            EndDate = new DateTime(2026, 3, 30)
        };

        // EndDate, like StartDate, is copied unchanged.
        var setting = _mapper!.Map<CompetitionSetting>(dto);

        Assert.AreEqual(new DateTime(2026, 3, 30), setting.EndDate);
    }

    #endregion

    #region OdfCompetition Mapping Tests

    [TestMethod]
    public void OdfCompetitionMap_MapsVenueCode_FromVenueCode()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            VenueCode = "COS-01",
            CompetitionCode = "NAT-2026"
        };

        // Only VenueCode and CompetitionCode are configured for OdfCompetition, and VenueCode is
        // copied unchanged.
        var odf = _mapper!.Map<OdfCompetition>(dto);

        Assert.AreEqual("COS-01", odf.VenueCode);
    }

    [TestMethod]
    public void OdfCompetitionMap_MapsCompetitionCode_FromCompetitionCode()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            VenueCode = "COS-01",
            CompetitionCode = "NAT-2026"
        };

        // CompetitionCode is copied unchanged in the same way as VenueCode.
        var odf = _mapper!.Map<OdfCompetition>(dto);

        Assert.AreEqual("NAT-2026", odf.CompetitionCode);
    }

    [TestMethod]
    public void OdfCompetitionMap_IgnoresId()
    {
        var dto = new LanrotroCompetitionDto
        {
            CompetitionId = 100,
            Name = "Test Competition",
            ShortName = "TC",
            VenueCode = "COS-01",
            CompetitionCode = "NAT-2026"
        };

        var odf = _mapper!.Map<OdfCompetition>(dto);

        // The same source record feeds three targets, and each one leaves Id unset.
        Assert.AreEqual(0, odf.Id, "Id should not be mapped from CompetitionId - Guid vs int mismatch");
    }

    #endregion
}
