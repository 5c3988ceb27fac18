using System.Collections.Generic;

namespace DradeZa.FigureSkating.Scoring.ServiceContracts
{
    public class BonusDto
    {
        public decimal VarietyBonus { get; set; }
    }

    /// <summary>
    /// One entry of the start list with the marks stored so far. Id is the competitor result's
    /// id.
    /// </summary>
    public class CompetitorDto
    {
        public List<ComponentScoreDto> ComponentScores { get; set; }
        public List<DeductionScoreDto> DeductionScores { get; set; }
        public List<ElementScoreDto> ElementScores { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public string NocCode { get; set; }
        public int StartOrder { get; set; }
    }

    /// <summary>
    /// A program component of the segment; Id is the component's number.
    /// </summary>
    public class ComponentDto
    {
        public string Description { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A judge's mark for one component; Id is the component's number.
    /// </summary>
    public class ComponentScoreDto
    {
        public int CompetitorId { get; set; }
        public int Id { get; set; }
        public int JudgeId { get; set; }
        public double Score { get; set; }
    }

    /// <summary>
    /// A deduction of the segment with the values it can take.
    /// </summary>
    public class DeductionDto
    {
        public string Description { get; set; }
        public GivenBy GivenBy { get; set; }
        public int Id { get; set; }
        public bool IsMajorityDeduction { get; set; }
        public string Name { get; set; }
        public List<decimal> Values { get; set; }
    }

    /// <summary>
    /// A deduction given to a competitor. Score is negative; JudgeId is 0 for the referee and -1
    /// for the whole panel. Count, FallIn and FallOut count the falls of a fall deduction.
    /// </summary>
    public class DeductionScoreDto
    {
        public int CompetitorId { get; set; }
        public int Count { get; set; }
        public int DeductionDtoId { get; set; }
        public int FallIn { get; set; }
        public int FallOut { get; set; }
        public int Id { get; set; }
        public int JudgeId { get; set; }
        public double Score { get; set; }
    }

    /// <summary>
    /// An element that can be chosen in an element group; Level is 0 for a no-value element.
    /// </summary>
    public class ElementDefinitionDto
    {
        public string Id { get; set; }
        public int Level { get; set; }
        public string Name { get; set; }
        public string Shortname { get; set; }
        public string UiText { get; set; }
    }

    /// <summary>
    /// One row of the element list. Id is the row index as text; Start and End are the recording
    /// offsets in seconds, -1 when not recorded. The Info fields carry the element's error signs,
    /// Info2 to Info4 in the forms the referee and judge screens show. A device leaves ReviewState
    /// unset when it does not change the review.
    /// </summary>
    public class ElementDto
    {
        public decimal? End { get; set; }
        public decimal ExecutionTime { get; set; }
        public int? FallIn { get; set; }
        public bool HasChanged { get; set; }
        public bool HasChangedJudgeIceDance { get; set; }
        public string Id { get; set; }
        public string Info { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public string Info3 { get; set; }
        public string Info4 { get; set; }
        public bool? IsNoValue { get; set; }
        public bool IsSecondHalf { get; set; }
        public string Name { get; set; }
        public string NameNoLevel { get; set; }
        public string NameNoLevelJudge { get; set; }
        public int Order { get; set; }
        public ElementReviewState? ReviewState { get; set; }
        public decimal? Start { get; set; }
    }

    /// <summary>
    /// A group of elements the scoring devices offer for one discipline, with the options (error
    /// signs) that go with them.
    /// </summary>
    public class ElementGroupDto
    {
        public CategoryGroup CategoryGroup { get; set; }
        public List<CategoryLevel> CategoryLevels { get; set; }
        public string Dance { get; set; }
        public IList<ElementDefinitionDto> ElementList { get; set; }
        public ElementGroupType ElementGroupType { get; set; }
        public string Name { get; set; }
        public IList<ElementOptionDefinitionDto> OptionList { get; set; }
        public IList<SegmentType> SegmentTypes { get; set; }
        public string Shortname { get; set; }
        public string Sort { get; set; }
    }

    public class ElementOptionDefinitionDto
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A judge's grade of execution for one element. Id is the element's row index as text.
    /// </summary>
    public class ElementScoreDto
    {
        public int CompetitorId { get; set; }
        public string Id { get; set; }
        public int JudgeId { get; set; }
        public int Score { get; set; }
    }

    /// <summary>
    /// An element type code of the custom element list.
    /// </summary>
    public class ElementTypeDto
    {
        public string Abbreviation { get; set; }
        public string TypeCode { get; set; }
    }

    /// <summary>
    /// Returned where a call has nothing to answer.
    /// </summary>
    public class EmptyDto
    {
    }

    /// <summary>
    /// The segment a device works on: its start list, its panel and its configuration.
    /// CurrentCompetitorId is the competitor result now on the ice.
    /// </summary>
    public class EventDto
    {
        public int CurrentCompetitorId { get; set; }
        public int Id { get; set; }
        public List<JudgeDto> Judges { get; set; }
        public string Name { get; set; }
        public SegmentConfiguration SegmentConfiguration { get; set; }
        public List<CompetitorDto> StartList { get; set; }
    }

    /// <summary>
    /// Tells a device whether this backend is the main one.
    /// </summary>
    public class FsmStatusDto
    {
        public bool IsMainMode { get; set; }
    }

    /// <summary>
    /// An official of the panel. Id is the official's id in the segment, Order the panel
    /// position.
    /// </summary>
    public class JudgeDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public int PersonId { get; set; }
        public bool ScoreApproved { get; set; }
        public JudgeType Type { get; set; }
    }

    public class PanelStateDto
    {
        public bool ElementsAuthorized { get; set; }
    }

    public class ScoresConfirmedDto
    {
        public bool ScoresConfirmed { get; set; }
    }

    /// <summary>
    /// Rules and names of the segment the devices score.
    /// </summary>
    public class SegmentConfiguration
    {
        public CategoryLevel CategoryLevel { get; set; }
        public string CategoryName { get; set; }
        public CategoryType CategoryType { get; set; }
        public string CompetitionName { get; set; }
        public string CompetitionShortName { get; set; }
        public List<string> DanceShortNames { get; set; }
        public List<ComponentDto> SegmentComponents { get; set; }
        public List<DeductionDto> SegmentDeductions { get; set; }
        public List<ElementDto> SegmentElements { get; set; }
        public string SegmentName { get; set; }
        public SegmentType SegmentType { get; set; }
        public VerificationRule VerificationRule { get; set; }
    }
}
