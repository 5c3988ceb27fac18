using System.Collections.Generic;
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// The results of one segment as written to a results file and read back on import. The
    /// lists start empty; GeneratedAt is a round-trip UTC time text.
    /// </summary>
    public class LanrotroSegmentResultPackageDto
    {
        public List<LanrotroAthleteResultDto> Athletes { get; set; } = new List<LanrotroAthleteResultDto>();
        public List<LanrotroComponentCriterionDto> ComponentCriteria { get; set; } = new List<LanrotroComponentCriterionDto>();
        public int ExternalCategoryId { get; set; }
        public string ExternalSegmentId { get; set; }
        public string GeneratedAt { get; set; }
        public int? IceRinkId { get; set; }
        public int InternalSegmentId { get; set; }
        public int NumberOfJudges { get; set; }
        public List<LanrotroSegmentOfficialDto> Officials { get; set; } = new List<LanrotroSegmentOfficialDto>();
        public string PerformanceTime { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SegmentResultStatusEnum ResultStatus { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SegmentScheduleStatusEnum ScheduleStatus { get; set; }

        public string SegmentName { get; set; }
        public string ShortName { get; set; }
        public int SortOrder { get; set; }
        public string StartSecondHalf { get; set; }
        public List<LanrotroStartingOrderEntryDto> StartingOrder { get; set; } = new List<LanrotroStartingOrderEntryDto>();
        public string StartTime { get; set; }
        public string VerificationRuleName { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VerificationTypeEnum? VerificationType { get; set; }
    }

    /// <summary>
    /// One official of the segment panel. JudgeIndex is the panel position; ExternalId is the
    /// federation's person id, or 0 when unknown.
    /// </summary>
    public class LanrotroSegmentOfficialDto
    {
        public int ExternalId { get; set; }
        public string FirstName { get; set; }
        public string Function { get; set; }
        public int InternalId { get; set; }
        public int JudgeIndex { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }
    }

    /// <summary>
    /// One place of the starting order; Status is the performance status name.
    /// </summary>
    public class LanrotroStartingOrderEntryDto
    {
        public int? CompetitorId { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }
        public int StartNumber { get; set; }
        public string Status { get; set; }
        public int WarmupGroupNumber { get; set; }
    }

    /// <summary>
    /// The result of one athlete or team in the segment. The id fields that may be missing are
    /// nullable; ProgramComponents and FactoredProgramComponents map a component name to its
    /// score. Status is the performance status name.
    /// </summary>
    public class LanrotroAthleteResultDto
    {
        public string ClubName { get; set; }
        public int? CompetitorId { get; set; }
        public List<LanrotroResultSegmentDeductionDto> Deductions { get; set; } = new List<LanrotroResultSegmentDeductionDto>();
        public List<LanrotroElementResultDto> ExecutedElements { get; set; } = new List<LanrotroElementResultDto>();
        public LanrotroExecutedProgramDto ExecutedProgram { get; set; }
        public int ExternalId { get; set; }
        public Dictionary<string, decimal> FactoredProgramComponents { get; set; } = new Dictionary<string, decimal>();
        public string FederationId { get; set; }
        public string FirstName { get; set; }
        public List<LanrotroJudgeScoreDto> JudgeScores { get; set; } = new List<LanrotroJudgeScoreDto>();
        public string LastName { get; set; }
        public List<LanrotroAthleteMemberDto> Members { get; set; } = new List<LanrotroAthleteMemberDto>();
        public string Name { get; set; }
        public string Noc { get; set; }
        public int? PartnerExternalId { get; set; }
        public int? PersonExternalId { get; set; }
        public int? PersonInternalId { get; set; }
        public decimal ProgramComponentScore { get; set; }
        public Dictionary<string, decimal> ProgramComponents { get; set; } = new Dictionary<string, decimal>();
        public int Rank { get; set; }
        public bool ScoringDone { get; set; }
        public decimal SegmentScore { get; set; }
        public int StartNumber { get; set; }
        public string Status { get; set; }
        public int? TeamExternalId { get; set; }
        public decimal TechnicalElementsScore { get; set; }
        public decimal TotalDeduction { get; set; }
        public decimal TotalScore { get; set; }
    }

    /// <summary>
    /// One skater of a couple or team result.
    /// </summary>
    public class LanrotroAthleteMemberDto
    {
        public int ExternalId { get; set; }
        public string FederationId { get; set; }
        public string FirstName { get; set; }
        public int InternalId { get; set; }
        public string LastName { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }
    }

    /// <summary>
    /// One deduction of the result. DeductionType is the deduction's name; DeductionId its number,
    /// used when the name is blank. JudgeScores holds the officials' marks for it.
    /// </summary>
    public class LanrotroResultSegmentDeductionDto
    {
        public decimal Amount { get; set; }
        public int DeductionId { get; set; }
        public string DeductionType { get; set; }
        public int? FallIn { get; set; }
        public int? FallOut { get; set; }
        public List<LanrotroOfficialMarkDto> JudgeScores { get; set; } = new List<LanrotroOfficialMarkDto>();
    }

    /// <summary>
    /// One executed element. JudgeGoes holds one grade per judge in panel order, null where a
    /// judge gave none.
    /// </summary>
    public class LanrotroElementResultDto
    {
        public decimal BaseValue { get; set; }
        public decimal BaseValueWithBonus { get; set; }
        public decimal Bonus { get; set; }
        public int ElementIndex { get; set; }
        public string ElementName { get; set; }
        public decimal ElementScore { get; set; }
        public int FallIn { get; set; }
        public string Info { get; set; }
        public bool IsSecondHalf { get; set; }
        public List<int?> JudgeGoes { get; set; } = new List<int?>();
        public decimal TrimmedMeanGoe { get; set; }
    }

    /// <summary>
    /// The marks of one judge: a grade per element (null where none was given) and a mark per
    /// component name.
    /// </summary>
    public class LanrotroJudgeScoreDto
    {
        public List<int?> GradeOfExecutions { get; set; } = new List<int?>();
        public int JudgeIndex { get; set; }
        public Dictionary<string, decimal> SkatingComponents { get; set; } = new Dictionary<string, decimal>();
    }

    /// <summary>
    /// Snapshot of the executed program. The times are UTC texts, null when not recorded.
    /// </summary>
    public class LanrotroExecutedProgramDto
    {
        public decimal Bonus { get; set; }
        public double DurationTotalSeconds { get; set; }
        public int Id { get; set; }
        public bool ScoringDone { get; set; }
        public string SkaterFinishedUtc { get; set; }
        public string SkaterOnIceUtc { get; set; }
        public string StartRecordingUtc { get; set; }
        public string StartTimeUtc { get; set; }
        public decimal VarietyBonus { get; set; }
        public double WarmupTotalSeconds { get; set; }
    }
}
