using System.Collections.Generic;
using ServiceContracts.Lanrotro.Enums;

namespace ServiceContracts.Lanrotro
{
    /// <summary>
    /// A segment of a category. StartTime is text; ScoringLayout is the layout the
    /// service may attach.
    /// </summary>
    public class LanrotroSegmentDto
    {
        public int? IceRinkId { get; set; }
        public string Name { get; set; }
        public int NumberOfJudges { get; set; }
        public int NumberQualified { get; set; }
        public int OrderWithinCategory { get; set; }
        public LanrotroSegmentScoringLayoutDto ScoringLayout { get; set; }
        public int SegmentId { get; set; }
        public LanrotroSegmentRulesDto SegmentRules { get; set; }
        public SegmentTypeEnum? SegmentType { get; set; }
        public string ShortName { get; set; }
        public string StartTime { get; set; }
        public string VerificationRuleName { get; set; }
    }

    /// <summary>
    /// Scoring rules of a segment. A null value keeps the default rule's value; the times are ISO
    /// 8601 durations such as "PT4M".
    /// </summary>
    public class LanrotroSegmentRulesDto
    {
        public string AdditionalTime { get; set; }
        public List<LanrotroComponentFactorDto> ComponentFactors { get; set; }
        public decimal? CreditForHighlight { get; set; }
        public List<LanrotroDeductionFactorDto> DeductionFactors { get; set; }
        public decimal? GeneralComponentFactor { get; set; }
        public decimal? GeneralSegmentFactor { get; set; }
        public string PerformanceTime { get; set; }
        public string Priority { get; set; }
        public decimal? RepetitionFactor { get; set; }
        public decimal? SequenceFactor { get; set; }
        public string StartSecondHalf { get; set; }
        public bool? VarietyBonus { get; set; }
        public string WarmupGroup { get; set; }
    }
}
