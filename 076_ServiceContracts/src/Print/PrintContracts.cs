using System.ComponentModel;

namespace ServiceContracts.Print
{
    /// <summary>
    /// Enum of Report Categories
    /// </summary>
    public enum ReportCategory
    {
        /// <summary>
        /// None is zero, so an unset or defaulted ReportCategory reads as no category rather than
        /// Entry.
        /// </summary>
        None = 0,
        Entry = 1,
        StartList = 2,
        Officials = 3,
        RunSegment = 4,
        Schedule = 5,
        Elements = 6,
        /// <summary>
        /// All is a value of its own, not a combination of the others; this is not a flags enum.
        /// </summary>
        All = 7
    }


    /// <summary>
    /// The sign of the value tells shrinking from growing, and Default at zero leaves the size
    /// unchanged.
    /// </summary>
    public enum ReportResizeBy
    {
        /// <summary>
        /// Values are spaced four apart and run symmetrically around zero, so a signed step is
        /// available; the Description text is the short label for each step.
        /// </summary>
        [Description("--")]Smallest = -8,
        [Description("-")]Smaller = -4,
        [Description("default")]Default = 0,
        [Description("+")]Bigger = 4,
        [Description("++")]Biggest = 8
}
    /// <summary>
    /// Each member carries the output level it is produced for and the report category it is listed
    /// under; code that groups or filters reports reads these attributes, so a new member needs
    /// both.
    /// </summary>
    public enum PrintTable
    {
        /// <summary>
        /// Explicit values keep each report's number fixed when members are reordered or inserted,
        /// so stored or transmitted numbers keep meaning the same report.
        /// </summary>
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Schedule)]Schedule = 0,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]SeasonBest = 1,
        /// <summary>
        /// Where a Description is given it differs from the member name and serves as the display
        /// text; members without one carry no display text of their own.
        /// </summary>
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry), Description("Event Report Nation")]NumberOfEntriesByNoc = 2,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry)]Entries = 3,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]EntryListByEvent = 4,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]EntryListByEventTeam = 5,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Officials)]CompetitionOfficials = 6,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry), Description("Event Report Athletes")]EntryDataCheckList = 7,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry), Description("Event Report Couples")]EntryDataCheckListCouples = 8,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry), Description("Event Report Teams")]EntryDataCheckListTeam = 9,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry), Description("Event Report Headshot")]EntryDataCheckListHeadShot = 10,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Officials), Description("Event Report Officials")]EntryDataCheckListOfficials = 11,
        /// <summary>
        /// Segment level means the report is produced once per competition segment.
        /// </summary>
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.StartList), Description("Entries Draw Order")]DrawList = 12,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.StartList)]StartList = 13,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.StartList), Description("Start List with Time")]StartListWithTime = 14,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.StartList)]CoverSheet = 15,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.StartList)]PlannedProgram = 16,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials), Description("Judges for Segment")]IsuTechnicalPanel = 17,

        /// <summary>
        /// This one sits at Category level and in the Entry category even though it stands among
        /// segment reports.
        /// </summary>
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]ProtocolHeadPage = 18,

        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]SegmentResults = 19,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]SegmentResultsTeamEvent = 20,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]Results = 21,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]ResultsTeamEvent = 22,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]ResultDetail = 23,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]JudgesDetailsPerSkater = 24,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]JudgesDetailsPerSkaterGray = 25,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.RunSegment)]NewSeasonBest = 26,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.RunSegment)]MedalList = 27,
        /// <summary>
        /// MedalListTeamEvent is produced per competition, while MedalList is produced per
        /// category.
        /// </summary>
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.RunSegment)]MedalListTeamEvent = 28,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.RunSegment)]MedalListsByEvent = 29,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.RunSegment)]MedalStandings = 30,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.RunSegment)]FigureSkatingMedalStandings = 31,


        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentJudgesDetailsPerSkater = 32,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentJudgesDetailsPerSkaterNoReferee = 33,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentTechnicalElements = 34,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponents = 35,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponentsStatistics1 = 36,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponentsStatistics1NoReferee = 37,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponentsStatistics2 = 38,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponentsStatistics2NoReferee = 39,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentProgramComponentsStatistics3 = 40,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]OfficialsAssessmentListOfJudges = 41,
        /// <summary>
        /// Unlike the other officials assessment reports beside it, this one is listed under
        /// Officials, not RunSegment.
        /// </summary>
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials), Description("OAC Sheet")]OfficialsAssessmentReferee = 42,

        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry)]EntriesAll = 43,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]EntriesWorldRank = 44,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]EntriesWithBirthdate = 45,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Entry)]EntriesWithBirthdateAll = 46,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]EntriesWithMusic = 47,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]PlannedProgramContentChecklist = 48,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]PersonalBest   = 49,

        /// <summary>
        /// The per-segment and whole-competition variants of the same schedule differ only in
        /// output level.
        /// </summary>
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Schedule)]TimeScheduleWithoutNames = 50,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Schedule)]TimeScheduleWithoutNamesAll = 51,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Officials)]Judges = 52,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials)]JudgesSheetsSingleJudge = 53,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials)]JudgesSheetsAllJudges = 54,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials), Description("Multiple Athletes Per Judges Page")]JudgesSheetsMultipleAthletesPerPage = 55,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials)]RefereeSheet = 56,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials), Description("1st Technical Specialist Sheet")]FirstTechnicalSpecialistSheet = 57,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials), Description("2nd Technical Specialist Sheet")]SecondTechnicalSpecialistSheet = 58,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.Officials)]TechnicalControllerSheet = 59,
        /// <summary>
        /// Skater level is narrower than Segment: these sheets are produced for one competitor at a
        /// time.
        /// </summary>
        [ReportLevel(OutputLevel.Skater), ReportCategory(ReportCategory.Officials)]JudgesSheetsSingleJudgeSingleSkater = 60,
        [ReportLevel(OutputLevel.Skater), ReportCategory(ReportCategory.Officials)]JudgesSheetsAllJudgesSingleSkater = 61,
        [ReportLevel(OutputLevel.Skater), ReportCategory(ReportCategory.Officials), Description("1st Technical Specialist Sheet Single Skater")]FirstTechnicalSpecialistSheetSingleSkater = 62,
        [ReportLevel(OutputLevel.Skater), ReportCategory(ReportCategory.Officials), Description("2nd Technical Specialist Sheet Single Skater")]SecondTechnicalSpecialistSheetSingleSkater = 63,
        [ReportLevel(OutputLevel.Skater), ReportCategory(ReportCategory.Officials)]TechnicalControllerSheetSingleSkater = 64,

        /// <summary>
        /// The space after the attribute list makes no difference to the compiler.
        /// </summary>
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)] JudgesDetailsPerSkaterSingle = 65,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)] JudgesDetailsPerSkaterSingleGray = 66,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)] JudgesScoresWithReferee = 67,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)] JudgesScoresWithRefereeGray = 68,

        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]DeductionProtocol = 69,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.RunSegment)]NewPersonalBest = 70,
        [ReportLevel(OutputLevel.Competition), ReportCategory(ReportCategory.Elements)]ListOfElementsSov = 71,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Elements)]ListOfElementsSovByCategory = 72,
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.Entry)]CalculationSetupVerificationForReferee = 73,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]DiplomaSingle = 74,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]DiplomaCouple = 75,
        [ReportLevel(OutputLevel.Segment), ReportCategory(ReportCategory.RunSegment)]DiplomaTeam = 76,
        /// <summary>
        /// New members should take the next free number, not reuse one, so that existing stored
        /// values keep their meaning.
        /// </summary>
        [ReportLevel(OutputLevel.Category), ReportCategory(ReportCategory.RunSegment)]Podium = 77,
    }
}
