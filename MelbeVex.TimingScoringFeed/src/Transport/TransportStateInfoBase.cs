using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.TimingScoringFeed.Helper;
using MelbeVex.TimingScoringFeed.Transport.RealTime;
using Prism.Events;
using ServiceContracts.Publisher.LiveScores;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.Infrastructure.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;
using Person = MelbeVex.Infrastructure.DomainModel.Athletes.Person;
using Team = MelbeVex.Infrastructure.DomainModel.Athletes.Team;
using ParticipantTypeKind = DradeZa.Feed.ServiceContract.ParticipantTypeKind;

namespace MelbeVex.TimingScoringFeed.Transport;

/// <summary>
/// Provides shared helper methods for transporting state info (live scores, results, entries) to DradeZa feed.
/// Contains formatting logic for converting internal domain model to feed format.
/// </summary>
public class TransportStateInfoBase : TransportRealTimeBase
{
    #region Protected Fields

    /// <summary>Best score type code: free skate only.</summary>
    protected const string BEST_FREE = "1";

    /// <summary>Best score type code: short program only.</summary>
    protected const string BEST_SHORT = "2";

    /// <summary>Best score type code: total score (all parts).</summary>
    protected const string BEST_TOTAL = "0";

    /// <summary>ENTRY code identifier for entry status extensions.</summary>
    protected const string ENTRY = "ENTRY";

    /// <summary>RESURFACE code identifier for ice resurfacing extensions.</summary>
    protected const string ICE_RESURFACING_CODE = "RESURFACE";

    /// <summary>MARKER code identifier for invalid marker details.</summary>
    protected const string MARKER = "Marker";

    /// <summary>OFFICIAL marker type identifier.</summary>
    protected const string MARKER_OFFICIAL = "Official";

    /// <summary>Prefix prepended to participant IDs for feed format.</summary>
    private const string PARTICIPANT_ROLE_ID_PREFIX = "";

    /// <summary>Prefix prepended to person IDs for feed format.</summary>
    private const string PERSON_ID_PREFIX = "";

    /// <summary>Personal best score category code.</summary>
    protected const string PERSONAL_BEST = "PB";

    /// <summary>Season best score category code.</summary>
    protected const string SEASON_BEST = "SB";

    /// <summary>GROUP code identifier for skater group extensions.</summary>
    protected const string SKATER_GROUP_CODE = "GROUP";

    /// <summary>Prefix prepended to team IDs for feed format.</summary>
    private const string TEAM_ID_PREFIX = "";

    /// <summary>WARMUP code identifier for warmup period extensions.</summary>
    protected const string WARMUP_GROUP_CODE = "WARMUP";

    /// <summary>World ranking type identifier.</summary>
    protected const string WORLD_RANK = "RANK_WLD";

    #endregion Protected Fields

    /// <summary>Factory for finding the deductions that apply to a segment.</summary>
    public IDeductionFactory DeductionFactory { get; set; } = null!;

    /// <summary>Event aggregator for publishing events to other subscribers.</summary>
    public IEventAggregator EventAggregator { get; set; } = null!;

    /// <summary>Finds long translated names for elements and deductions from internal codes.</summary>
    public ILongNameFinder LongNameFinder { get; set; } = null!;

    /// <summary>Factory for creating majority deduction calculations (TR, BD, etc.).</summary>
    public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; } = null!;

    /// <summary>Factory for creating minority deduction calculations (falls, time-related).</summary>
    public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; } = null!;

    /// <summary>Translates internal deduction and position IDs to feed-friendly names.</summary>
    public IOutputNames OutputNames { get; set; } = null!;

    /// <summary>Generates feed names for printing.</summary>
    public IPrintNamesGenerator PrintNamesGenerator { get; set; } = null!;

    /// <summary>Factory for creating program components calculations (interpretation, skating, performance).</summary>
    public IProgramComponentsCalcFactory ProgramComponentsCalcFactory { get; set; } = null!;

    /// <summary>Cache for segment run-time data including review status of skating elements.</summary>
    public IRunSegmentCache RunSegmentCache { get; set; } = null!;

    /// <summary>Generates scoreboard-specific feed names.</summary>
    public IScoreboardNamesGenerator ScoreboardNamesGenerator { get; set; } = null!;

    /// <summary>Factory for creating season best ranking calculations based on season standings data.</summary>
    public ISeasonBestRankingCalcFactory SeasonBestRankingCalcFactory { get; set; } = null!;

    /// <summary>Calculates bonus units for elements performed in the second half of the program.</summary>
    public ISecondHalfBonusUnitsCalc SecondHalfBonusUnitsCalc { get; set; } = null!;

    /// <summary>Factory for finding segment rules (WAP, WS, TR rules).</summary>
    public ISegmentRuleFactory SegmentRuleFactory { get; set; } = null!;

    /// <summary>Generates television-specific feed names.</summary>
    public ITelevisionNamesGenerator TelevisionNamesGenerator { get; set; } = null!;

    /// <summary>Identifies element types (normal, forbidden, no-value) from element names.</summary>
    public ITypeFinder TypeFinder { get; set; } = null!;

    #region Protected Methods - Value Formatting

    /// <summary>
    /// Formats a score for the Best result. Returns "-" if the value is zero or null,
    /// otherwise returns the TSF score-formatted value.
    /// </summary>
    /// <param name="inputValue">The score value to format, or null if no score exists.</param>
    /// <returns>A formatted score string, or "-" if zero/null or if the formatted result is empty.</returns>
    protected static string GetBestValue(decimal? inputValue)
    {
        // Zero is treated the same as no score, so a best score of exactly 0 is sent as "-".
        var bestValueString = inputValue != null && inputValue.Value != decimal.Zero
            ? inputValue.Value.ToTsfScore()
            : "-";

        // Guards against the score formatter returning an empty string, so the feed never gets a
        // blank best value.
        if (string.IsNullOrEmpty(bestValueString))
        {
            bestValueString = "-";
        }

        return bestValueString.ToTsfNotNullString();
    }

    #endregion Protected Methods - Value Formatting

    #region Protected Methods - Participant/Person ID

    /// <summary>
    /// Returns the club ID from the given club name (max 40 bytes UTF-8).
    /// </summary>
    /// <param name="clubName">The club name.</param>
    /// <returns>The club ID truncated to 40 bytes.</returns>
    protected string GetClubId(string clubName)
    {
        // The club name itself, cut to at most 40 UTF-8 bytes, serves as the club ID.
        return GetUtf8StartString(clubName, 40);
    }

    /// <summary>
    /// Returns the competitor ID: person ID for singles, participant ID for others.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="competitor">The competitor.</param>
    /// <returns>The participant or person ID.</returns>
    protected string GetCompetitorId(CompetitionSetting competitionSetting, Competitor competitor)
    {
        // Singles are sent by person ID; couples, teams and any other competitor type are sent by
        // participant ID.
        var single = competitor as Single;
        if (single == null)
        {
            return this.GetParticipantId(competitionSetting, competitor);
        }

        return GetPersonId(competitionSetting, single.Person);
    }

    /// <summary>
    /// Converts an <see cref="EntryStatus"/> to the DradeZa feed <see cref="RegistrationStatusKind"/>.
    /// </summary>
    /// <param name="status">The entry status from the domain model.</param>
    /// <returns>The corresponding feed registration status kind.</returns>
    protected RegistrationStatusKind GetEntryStatus(EntryStatus status)
    {
        // Active, member check and reinstate check all map to CONFIRMED, pre-entry information
        // maps to ENTERED, and every other status, including any added later, maps to UNDEFINED.
        switch (status)
        {
            case EntryStatus.Active:
                return RegistrationStatusKind.CONFIRMED;
            case EntryStatus.InPreEntryInformation:
                return RegistrationStatusKind.ENTERED;
            case EntryStatus.InMemberCheck:
                return RegistrationStatusKind.CONFIRMED;
            case EntryStatus.InReinstateCheck:
                return RegistrationStatusKind.CONFIRMED;
            default:
                return RegistrationStatusKind.UNDEFINED;
        }
    }

    /// <summary>
    /// Returns the localized invalid-result marker name for the given performance status.
    /// </summary>
    /// <param name="performanceStatus">The performance status.</param>
    /// <returns>The localized invalid-result marker name (e.g. "DNS", "SPLIT").</returns>
    protected string GetInvalidResultMarkName(PerformanceStatus performanceStatus)
    {
        return OutputNames.GetInvalidResultMarkName(performanceStatus, OutputDescriptionType.ClassText);
    }

    /// <summary>
    /// Returns the localized invalid-result marker name for the given entry status.
    /// </summary>
    /// <param name="entryStatus">The entry status.</param>
    /// <returns>The localized invalid-result marker name (e.g. "WR", "EX", "WD").</returns>
    protected string GetInvalidResultMarkName(EntryStatus entryStatus)
    {
        return OutputNames.GetInvalidResultMarkName(entryStatus, OutputDescriptionType.ClassText);
    }

    /// <summary>
    /// Builds the list of judge-related elements (performed elements, skating components, deductions) for a competitor result.
    /// </summary>
    /// <param name="competitorResult">The competitor's result, carrying the executed program with judge scores.</param>
    /// <param name="executedProgramValue">The calculated program value with per-element totals and component scores.</param>
    /// <returns>The combined list of base elements for the judges panel.</returns>
    protected IList<BaseElement> GetJudgesElements(CompetitorResult competitorResult, ExecutedProgramValue executedProgramValue)
    {
        // The order here sets the feed order: performed elements, then program components, then
        // deductions, each ending with its own TOTAL row.
        var judgesElements = new List<BaseElement>();
        judgesElements.AddRange(GetPerformedElements(competitorResult, executedProgramValue));
        judgesElements.AddRange(GetSkatingComponents(competitorResult, executedProgramValue));
        judgesElements.AddRange(GetDeductions(competitorResult, executedProgramValue));
        return judgesElements;
    }

    /// <summary>
    /// Returns the participant ID (accreditation ID) for the given competitor.
    /// </summary>
    /// <param name="competitionSetting">The accreditation-specific competition setting.</param>
    /// <param name="competitor">The competitor.</param>
    /// <returns>The participant ID, or empty string if not found.</returns>
    protected string GetParticipantId(CompetitionSetting competitionSetting, Competitor? competitor)
    {
        return competitor?.GetAccreditation(competitionSetting)?.AccreditationId ?? string.Empty;
    }

    /// <summary>
    /// Returns the participant ID for the given person.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="person">The person.</param>
    /// <returns>The participant ID, or empty string if not found.</returns>
    protected static string GetParticipantId(CompetitionSetting competitionSetting, Person person)
    {
        return person.GetAccreditation(competitionSetting)?.AccreditationId ?? string.Empty;
    }

    /// <summary>
    /// Returns the participant role ID (main function ID) for the given person.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="person">The person.</param>
    /// <returns>The participant role ID, or empty string if not found.</returns>
    protected string GetParticipantRoleId(CompetitionSetting competitionSetting, Person person)
    {
        // A missing accreditation, or a null or empty main function, gives an empty string, never
        // null.
        var role = person.GetAccreditation(competitionSetting)?.MainFunctionId;
        return string.IsNullOrEmpty(role) ?
            string.Empty :
            role;
    }

    /// <summary>
    /// Returns the participant role ID (main function ID) for the given competitor.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="competitor">The competitor.</param>
    /// <returns>The participant role ID, or empty string if not found.</returns>
    protected string GetParticipantRoleId(CompetitionSetting competitionSetting, Competitor competitor)
    {
        var role = competitor.GetAccreditation(competitionSetting)?.MainFunctionId;
        return string.IsNullOrEmpty(role) ?
            string.Empty :
            role;
    }

    /// <summary>
    /// Creates a participant transport in the feed format for the given person.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="person">The person (skater entry).</param>
    /// <param name="registrationType">The type of accreditation.</param>
    /// <returns>A <see cref="Participant"/> with IDs, status, and details.</returns>
    protected Participant GetParticipantTransport(
        CompetitionSetting competitionSetting,
        Person person,
        RegistrationType registrationType)
    {
        var participantId = GetParticipantId(competitionSetting, person);
        var ipcId = GetPersonId(competitionSetting, person);

        var transportParticipant = new Participant
        {
            ParticipantId = participantId,
            ForeignId = ipcId,
            Type = ParticipantTypeKind.PERSON,
            OrganizationId = person.Nation?.NocCode ?? string.Empty,
            Status = ParticipantStatusKind.ACTIVE,
            ParticipantRoleId = GetParticipantRoleId(competitionSetting, person),
            FederationCode = person.FederationId,
        };

        // The registration type is added as an unnamed detail, with no Type or Code set on the
        // extension.
        transportParticipant.Details.Add(new BaseExtension { Value = registrationType.ToString() });

        return transportParticipant;
    }

    /// <summary>
    /// Returns the person ID via the participant ID (used as person ID for singles).
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="person">The person.</param>
    /// <returns>The person ID, or empty string if not found.</returns>
    protected string GetPersonId(CompetitionSetting competitionSetting, Person person)
    {
        // The person ID is the accreditation ID found through the person, so for singles the
        // person and participant IDs are the same value.
        return GetParticipantId(competitionSetting, person) ?? string.Empty;
    }

    /// <summary>
    /// Returns the result system code for the segment at phase level (level 4).
    /// </summary>
    /// <param name="segment">The segment.</param>
    /// <returns>The phase-level result system code.</returns>
    protected string GetPhaseResultId(Segment segment)
    {
        // The final false argument is passed the same way for both the phase and unit codes.
        return ResultSystemCode.GetFrom(segment, Level.Phase, false);
    }

    /// <summary>
    /// Returns the feed registration role ID for the given segment official's function (e.g. "RH", "RM").
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="segmentOfficial">The segment-level official (referee/judge).</param>
    /// <returns>The registration role ID, or empty string if not found.</returns>
    protected string GetRegistrationRoleId(CompetitionSetting competitionSetting, OfficialInSegment segmentOfficial)
    {
        // Common codes are created per call for the competition type and released right after the
        // lookup; an unknown function gives an empty string.
        var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
        var roleId = commonCodes.GetOdfFunction(segmentOfficial.Function);
        CommonCodesFactory.Dispose(commonCodes);
        return roleId ?? string.Empty;
    }

    /// <summary>
    /// Converts an <see cref="AccreditationStatus"/> to the DradeZa feed <see cref="RegistrationStatusKind"/>.
    /// </summary>
    /// <param name="status">The accreditation status from the domain model.</param>
    /// <returns>The corresponding feed registration status kind.</returns>
    protected RegistrationStatusKind GetRegistrationStatus(AccreditationStatus? status)
    {
        if (status == null)
        {
            return RegistrationStatusKind.UNDEFINED;
        }

        // Active, withdrawn and deleted are all sent as CONFIRMED; every other status maps to
        // UNDEFINED.
        switch (status)
        {
            case AccreditationStatus.Active:
            case AccreditationStatus.Withdrawn:
            case AccreditationStatus.Deleted:
                return RegistrationStatusKind.CONFIRMED;

            case AccreditationStatus.InProgress:
            case AccreditationStatus.Invited:
            case AccreditationStatus.TechnicalOfficial:
            case AccreditationStatus.Disqualified:
            default:
                return RegistrationStatusKind.UNDEFINED;
        }
    }

    /// <summary>
    /// Returns the team-member relations (I and II) for a couple based on accreditation IDs.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="couple">The pair skating couple.</param>
    /// <returns>A list of two <see cref="Rel_Participant_Participant"/> entries (ladyI, manI).</returns>
    protected IList<Rel_Participant_Participant> GetTeamMemberRelations(CompetitionSetting competitionSetting, Couple couple)
    {
        // The lady is always order 1 and the man order 2, whatever the order of the IDs.
        string? accIdLady = couple.Lady.GetAccreditation(competitionSetting)?.AccreditationId;
        string? accIdMan = couple.Man.GetAccreditation(competitionSetting)?.AccreditationId;
        var accIdCouple = couple.GetAccreditation(competitionSetting)?.AccreditationId;

        return new List<Rel_Participant_Participant>
        {
            GetRelParticipantParticipant(accIdLady!, accIdCouple!, 1),
            GetRelParticipantParticipant(accIdMan!, accIdCouple!, 2)
        };
    }

    /// <summary>
    /// Returns the team-member relations (ordered I..n) for a synchronized team.
    /// </summary>
    /// <param name="competitionSetting">The competition setting.</param>
    /// <param name="team">The synchronized team.</param>
    /// <returns>A list of <see cref="Rel_Participant_Participant"/> entries ordered by team member number.</returns>
    protected IList<Rel_Participant_Participant> GetTeamMemberRelations(CompetitionSetting competitionSetting, Team team)
    {
        // The counter is captured by the lambda and increases as the list is built by ToList, so
        // member orders run 1..n in the order of the member dictionary's values.
        var order = 1;
        var teamParticipantId = team.GetAccreditation(competitionSetting)?.AccreditationId;
        return team.Members.Values.
            Select(member => member.Competitor.GetAccreditation(competitionSetting)?.AccreditationId).
            Select(
                teamMemberParticipantId =>
                    GetRelParticipantParticipant(
                        teamMemberParticipantId!,
                        teamParticipantId!,
                        order++)).
            ToList();
    }

    /// <summary>
    /// Returns the result system code for the segment at unit level (level 5).
    /// </summary>
    /// <param name="segment">The segment.</param>
    /// <returns>The unit-level result system code.</returns>
    protected string GetUnitResultId(Segment segment)
    {
        return ResultSystemCode.GetFrom(segment, Level.Unit, false);
    }
    /// <summary>
    /// Returns the university ID from the given university name (max 40 bytes UTF-8).
    /// </summary>
    /// <param name="universityName">The university name.</param>
    /// <returns>The university ID truncated to 40 bytes.</returns>
    protected string GetUniversityId(string universityName)
    {
        // The university name itself, cut to at most 40 UTF-8 bytes, serves as the university ID.
        return GetUtf8StartString(universityName, 40);
    }
    /// <summary>
    /// Truncates a string to fit within the specified byte length by UTF-8 encoding.
    /// </summary>
    /// <param name="source">The string to truncate.</param>
    /// <param name="length">The maximum byte length allowed.</param>
    /// <returns>The original string if it fits, otherwise the string truncated to the byte length.</returns>
    protected string GetUtf8StartString(string source, int length)
    {
        // Length is a byte count, not a character count: a name of 30 two-byte characters is 60
        // bytes, so with a limit of 40 at most the first 40 bytes are kept, ending on a whole character.
        var sourceAsBytes = Encoding.UTF8.GetBytes(source);
        var n = Encoding.UTF8.GetByteCount(source);

        if (n <= length)
        {
            return Encoding.UTF8.GetString(sourceAsBytes.Skip(0).Take(n).ToArray());
        }
        else
        {
            while (length > 0 && (sourceAsBytes[length] & 0xC0) == 0x80)
            {
                length--;
            }

            return Encoding.UTF8.GetString(sourceAsBytes.Skip(0).Take(length).ToArray());
        }
    }
    #endregion Protected Methods - Participant/Person ID

    #region Private Methods - Color Strings

    /// <summary>
    /// Formats an RGB color as a comma-separated string (e.g. "255,0,0").
    /// </summary>
    /// <param name="rgbColor">The RGB color value.</param>
    /// <returns>A string in "R,G,B" format.</returns>
    private static string GetColorString(BaseRGBColor rgbColor)
    {
        // Channels are written in R,G,B order with no spaces, e.g. the red field below gives
        // "255,0,0".
        return $"{rgbColor.R.ToString()},{rgbColor.G.ToString()},{rgbColor.B.ToString()}";
    }

    private readonly BaseRGBColor _rgbColorGray = new()
    {
        Name = "Gray",
        R = 128,
        G = 128,
        B = 128,
    };

    private readonly BaseRGBColor _rgbGreen = new()
    {
        Name = "Green",
        R = 0,
        G = 255,
        B = 0,
    };

    private readonly BaseRGBColor _rgbRed = new()
    {
        Name = "Red",
        R = 255,
        G = 0,
        B = 0,
    };

    private readonly BaseRGBColor _rgbYellow = new()
    {
        Name = "Yellow",
        R = 255,
        G = 255,
        B = 0,
    };
    #endregion Private Methods - Color Strings

    private IEnumerable<BaseElement> GetDeductions(CompetitorResult competitorResult, ExecutedProgramValue executedProgramValue)
    {
        var segment = competitorResult.ParentSegment;
        var executedProgram = competitorResult.ExecutedProgram;
        var deduction = DeductionFactory.FindDeductionsFor(segment);
        var minorityDeductionCalc = MinorityDeductionCalcFactory.Create(executedProgram);
        var minorityDeductionTypesToValueMap = executedProgram.Deductions;
        var deductionElements = new List<BaseElement>();

        // Minority deductions come straight from the program's stored deduction map, one feed
        // element per entry, with the value worked out by the minority calculator.
        foreach (var deductionType in minorityDeductionTypesToValueMap)
        {
            var deductionElement = new BaseElement
            {
                Type = "DEDUCTION",
                Code = OutputNames.GetMinorityDeductionPositionName(deductionType.Key),
                Pos = ((int)deductionType.Key).ToTsfSortOrder(),
                Value = minorityDeductionCalc.CalculateDeduction(deductionType.Value, deductionType.Key).ToTsfDeduction(),
            };

            var deductionExtension = new BaseExtension
            {
                Type = "DEDUCTION",
                Code = "DESC",
                Value = deduction.GetDeductionName(deductionType.Key).ToTsfNotNullString()
            };
            deductionElement.Details.Add(deductionExtension);
            deductionElements.Add(deductionElement);
        }

        // The minority calculator is released as soon as its loop ends, before the majority
        // calculator is created.
        MinorityDeductionCalcFactory.Dispose(minorityDeductionCalc);

        var majorityDeductionCalc = MajorityDeductionCalcFactory.Create(executedProgram);
        var majorityDeductionTypesWithValueAndPennaltyStatus = majorityDeductionCalc.GetDeductions();

        foreach (var deductionValue in majorityDeductionTypesWithValueAndPennaltyStatus)
        {
            // The per-judge map is fetched for every majority deduction but only used when the
            // result completed successfully; otherwise the deduction is sent with no judges.
            var majorityDeductionPerJudgeMap = majorityDeductionCalc.GetDeductionPerJudge(executedProgram.Judgements, deductionValue.Type);

            var deductionElement = new BaseElement
            {
                Type = "DEDUCTION",
                Code = OutputNames.GetMajorityDeductionPositionName(deductionValue.Type),
                Pos = ((int)deductionValue.Type).ToTsfSortOrder(),
                Value = deductionValue.Value.ToTsfDeduction(),
            };

            var deductionExtension = new BaseExtension
            {
                Type = "DEDUCTION",
                Code = "DESC",
                Value = deduction.GetMajorityDeductionName(deductionValue.Type).ToTsfNotNullString()
            };

            deductionElement.Details.Add(deductionExtension);

            deductionElement.Judges.AddRange(
                competitorResult.CompletedSuccessfully() ? GetMajorityDeductionJudges(majorityDeductionPerJudgeMap).ToList() : new List<BaseJudge>());

            deductionElements.Add(deductionElement);
        }

        MajorityDeductionCalcFactory.Dispose(majorityDeductionCalc);
        // The deduction lookup is released only after both loops, since the majority loop still
        // reads names from it.
        DeductionFactory.Dispose(deduction);

        // The TOTAL deduction row is always added, even when there are no deductions, and comes
        // from the calculated program value rather than from the rows above.
        deductionElements.Add(new BaseElement
        {
            Type = "DEDUCTION",
            Code = "TOTAL",
            Value = executedProgramValue.TotalDeduction.ToTsfDeduction(),
        });

        return deductionElements;
    }

    private static IEnumerable<BaseJudge> GetMajorityDeductionJudges(IDictionary<int, bool> majorityDeductionsPerJudge)
    {
        return majorityDeductionsPerJudge.Select(
            judge => new BaseJudge
            {
                Code = "JUDGE",
                Position = judge.Key.ToTsfSortOrder(),
                Value = judge.Value ? "D" : string.Empty,
            });
    }

    private IEnumerable<BaseExtension> GetPerformedElementDetails(
        Segment segment,
        UnitValues unitValues,
        GradeOfExecutionUnit gradeOfExecutionUnit,
        int index,
        bool isSecondHalf)
    {
        var unit = gradeOfExecutionUnit.Unit;
        string? isElementReviewed = null;
        var elementDetailExtensions = new List<BaseExtension>
        {
            new()
            {
                Type = "ELEMENT",
                Code = "DESC",
                Value = LongNameFinder.GetLongNameFrom(unit.ElementName, segment)
            }
        };

        if (!string.IsNullOrEmpty(unit.Info))
        {
            elementDetailExtensions.Add(new BaseExtension
            {
                Type = "ELEMENT",
                Code = "INFO",
                Value = unit.Info,
            });
        }

        if (unit.ExecutionTime != null)
        {
            elementDetailExtensions.Add(new BaseExtension
            {
                Type = "ELEMENT",
                Code = "TIME",
                Value = unit.ExecutionTime.Value.ToTsfRunningTime(),
            });
        }

        if (isSecondHalf)
        {
            elementDetailExtensions.Add(new BaseExtension
            {
                Type = "ELEMENT",
                Code = "FACTOR_FLAG",
                Value = "Y",
            });
        }

        // Negative average GOE gives red and zero or positive gives green; the later checks may
        // override this, and their order sets precedence: review colour first, then gray for zero,
        // then "X" last, which wins over all others.
        var elementColor = unitValues.UnitAverageGoeValue < decimal.Zero ? GetColorString(_rgbRed) : GetColorString(_rgbGreen);
        // The review status is looked up by the element's position in the program, so the index
        // passed in must be the same one used for the unit values.
        var elementStatus = RunSegmentCache.GetElementReviewStatus(index);

        if (elementStatus == ReviewStatus.Finished ||
            elementStatus == ReviewStatus.ResultReviewed)
        {
            // In a multi-sport competition a reviewed element is flagged by colour (yellow) only;
            // otherwise the colour is kept and the review is carried separately as "R" in Value2.
            if (segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition())
            {
                elementColor = GetColorString(_rgbYellow);
            }
            else
            {
                isElementReviewed = "R";
            }
        }

        // Gray for a zero average GOE applies only outside multi-sport competitions, so there a
        // zero-GOE element stays green or yellow.
        if (unitValues.UnitAverageGoeValue == decimal.Zero &&
            !segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition())
        {
            elementColor = GetColorString(_rgbColorGray);
        }

        var isElementNoValue = TypeFinder.IsNoValueElement(gradeOfExecutionUnit.Unit.ElementName, segment);

        // "X" replaces any colour for no-value elements, and for invalid elements whose average
        // GOE is zero; an invalid element with a non-zero GOE keeps its colour.
        if ((gradeOfExecutionUnit.Unit.ElementName.IsInvalid() && unitValues.UnitAverageGoeValue == decimal.Zero) || isElementNoValue)
        {
            elementColor = "X";
        }

        // The RGB extension is always added last, after DESC and the optional INFO, TIME and
        // FACTOR_FLAG entries.
        elementDetailExtensions.Add(new BaseExtension
        {
            Type = "ELEMENT",
            Code = "RGB",
            Value = elementColor,
            Value2 = isElementReviewed,
        });

        return elementDetailExtensions;
    }

    private static IEnumerable<BaseJudge> GetPerformedElementJudges(UnitValues unitValues, GradeOfExecutionUnit gradeOfExecutionUnit)
    {
        var elementJudges = new List<BaseJudge>();
        var gradeOfExecutionUnitMap = gradeOfExecutionUnit.Goes;
        // The loop starts at 1, so slot 0 of the grade map is never sent; feed judge positions
        // match the map index, and a map of 10 entries yields judges 1 to 9.
        for (var i = 1; i < gradeOfExecutionUnitMap.Count; i++)
        {
            var gradeOfExecution = gradeOfExecutionUnitMap[i];
            var judgeElement = new BaseJudge
            {
                Code = "JUDGE",
                Position = i.ToTsfSortOrder(),
                Value = "-",
            };

            // A judge's grade is shown only when the element has a non-zero base value with bonus
            // and the judge gave a grade; otherwise the judge is sent as "-", so a zero-value
            // element never shows individual grades.
            if (unitValues.UnitBaseValueWithBonus != decimal.Zero && gradeOfExecution != null)
            {
                // The grade is cast to int before formatting, so any fractional part of a grade is
                // dropped rather than rounded.
                judgeElement.Value = ((int)gradeOfExecution.Value).ToTsfGoe();
            }

            elementJudges.Add(judgeElement);
        }

        return elementJudges;
    }

    private IEnumerable<BaseElement> GetPerformedElements(CompetitorResult competitorResult, ExecutedProgramValue executedProgramValue)
    {
        var segment = competitorResult.ParentSegment;
        var executedProgram = competitorResult.ExecutedProgram;

        var units = executedProgram.Units;
        var gradeOfExecutionsOrderedByJudgeIdForUnits = executedProgram.GetGradeOfExecutionsOrderedByJudgeIdForUnits();
        var secondHalfBonusUnits = SecondHalfBonusUnitsCalc.GetSecondHalfBonusUnits(executedProgram.Units, segment).ToList();
        var performedElements = new List<BaseElement>();

        foreach (var goeUnit in gradeOfExecutionsOrderedByJudgeIdForUnits)
        {
            // The program's unit list and the calculated value list are matched by position, so
            // both must keep the same order; a unit not found, or past the end of the calculated
            // values, is skipped rather than sent with wrong numbers.
            var index = units.IndexOf(goeUnit.Unit);

            if (index < 0 || index >= executedProgramValue.Units.Count)
            {
                continue;
            }

            var unitValues = executedProgramValue.Units[index];
            // The flag is true only when the unit is listed in the second-half bonus set with
            // value true; a unit not listed gives false through FirstOrDefault.
            var isNormalElement = HasSecondHalfBonus(secondHalfBonusUnits, goeUnit.Unit);

            var element = new BaseElement
            {
                Type = "ELEMENT",
                Code = goeUnit.Unit.ElementName,
                Pos = (index + 1).ToTsfSortOrder(),
                Value = unitValues.UnitTotalScore.ToTsfScore(),
                GOE = unitValues.UnitAverageGoeValue.ToTsfScore(),
                Base = unitValues.UnitBaseValueWithBonus.ToTsfScore(),
            };
            var unitDetailElements = GetPerformedElementDetails(segment, unitValues, goeUnit, index, isNormalElement);

            element.Details.AddRange(unitDetailElements);
            var elementJudges = GetPerformedElementJudges(unitValues, goeUnit);
            element.Judges.AddRange(elementJudges);
            performedElements.Add(element);
        }

        // The element total is appended after all elements, followed by the base-value total, so
        // the two TOTAL rows always close the element list.
        performedElements.Add(new BaseElement
        {
            Type = "ELEMENT",
            Code = "TOTAL",
            Value = executedProgramValue.TotalElementScoreTrimmed.ToTsfScore(),
        });

        performedElements.Add(new BaseElement
        {
            Type = "BASE",
            Code = "TOTAL",
            Value = executedProgramValue.GetTotalBaseValueWithBonus().ToTsfScore(),
        });

        return performedElements;
    }

    private static Rel_Participant_Participant GetRelParticipantParticipant(string id, string parentId, int order)
    {
        return new Rel_Participant_Participant
        {
            ParticipantId = id,
            ParentParticipantId = parentId,
            Order = order
        };
    }

    private static List<BaseExtension> GetSkatingComponentDetails(ISegmentRule segmentRule, SkatingComponent skatingComponent)
    {
        // Each component carries two details, its name and its total factor from the segment rule,
        // in that order.
        var skatingComponentName = segmentRule.GetSkatingComponentNameFor(skatingComponent);

        return new List<BaseExtension>
        {
            new()
            {
                Type = "COMPONENT",
                Code = "DESC",
                Value = skatingComponentName
            },
            new()
            {
                Type = "COMPONENT",
                Code = "FACTOR",
                Value = segmentRule.GetTotalSkatingComponentFactorFor(skatingComponent).ToTsfScore()
            }
        };
    }

    private static List<BaseJudge> GetSkatingComponentJudges(SkatingComponentValues skatingComponentValue)
    {
        var skatingComponentJudges = new List<BaseJudge>();
        var skatingValuesList = skatingComponentValue.SkatingValues;
        // As with element grades, index 0 is skipped and feed positions equal list indexes; a
        // judge with no mark for this component is sent as "-".
        for (var i = 1; i < skatingValuesList.Count; i++)
        {
            skatingComponentJudges.Add(new BaseJudge
            {
                Code = "JUDGE",
                Position = i.ToTsfSortOrder(),
                Value = skatingValuesList[i].Value == null ? "-" : skatingValuesList[i].Value!.Value.ToTsfScore()
            });
        }

        return skatingComponentJudges;
    }

    private List<BaseElement> GetSkatingComponents(CompetitorResult competitorResult, ExecutedProgramValue executedProgramValue)
    {
        var segment = competitorResult.ParentSegment;
        var executedProgram = competitorResult.ExecutedProgram;
        var programComponentsCalc = ProgramComponentsCalcFactory.Create();
        var skatingComponents = programComponentsCalc.CalculatedTrimmedScorePerComponent(executedProgram);
        // The calculator is released as soon as the trimmed scores are taken, since nothing below
        // uses it.
        ProgramComponentsCalcFactory.Dispose(programComponentsCalc);
        var componentValues = executedProgram.GetSkatingComponentOrderedByJudgeId();
        var segmentRule = SegmentRuleFactory.FindRuleFrom(segment);
        var skatingComponentElements = new List<BaseElement>();
        foreach (var compValueKeyPair in skatingComponents)
        {
            var skatingComponent = compValueKeyPair.Key;
            var skatingValue = compValueKeyPair.Value;

            var element = new BaseElement
            {
                Type = "COMPONENT",
                Code = segmentRule.GetSkatingComponentShortNameFor(skatingComponent, OutputDescriptionType.Television),
                Pos = ((int)skatingComponent + 1).ToTsfSortOrder(),
                Value = skatingValue.ToTsfScore()
            };
            var skatingComponentDetails = GetSkatingComponentDetails(segmentRule, skatingComponent);
            element.Details.AddRange(skatingComponentDetails);
            var skatingComponentJudges = new List<BaseJudge>();

            // A component with a trimmed score but no judge marks is still sent, with an empty
            // judge list.
            if (componentValues.TryGetValue(skatingComponent, out var compValues))
            {
                skatingComponentJudges = GetSkatingComponentJudges(compValues);
            }

            element.Judges.AddRange(skatingComponentJudges);
            skatingComponentElements.Add(element);
        }

        skatingComponentElements.Add(new BaseElement
        {
            Type = "COMPONENT",
            Code = "TOTAL",
            Value = executedProgramValue.TotalProgramComponentScoreTrimmed.ToTsfScore(),
        });

        // The segment rule is released only after the loop, because the names and factors in every
        // row are read from it.
        SegmentRuleFactory.Dispose(segmentRule);

        return skatingComponentElements;
    }

    private static bool HasSecondHalfBonus(IEnumerable<KeyValuePair<Unit, bool>> secondHalfBonusUnits, Unit unit)
    {
        // Units are matched with Equals, so this depends on the equality defined for Unit; if
        // several entries match, only the first one's flag is used.
        return secondHalfBonusUnits
            .Where(secondHalfBonusUnit => Equals(secondHalfBonusUnit.Key, unit))
            .Select(secondHalfBonusUnit => secondHalfBonusUnit.Value)
            .FirstOrDefault();
    }
}
