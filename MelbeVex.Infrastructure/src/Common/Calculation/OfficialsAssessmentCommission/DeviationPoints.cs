/*
 * Per-judge result holders for an officials assessment calculation: GOE and PCS deviation points
 * with acceptable-range flags and per-unit or per-component case flags, bias deviation totals, and
 * total scores. Each object is tied to one judge through a JudgeId set only in its constructor.
 * The constructors create every collection empty, so callers can add entries without null checks.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;
using System.Linq;

namespace MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission
{
    public class DeviationPointsBase
    {
        public bool AcceptableScoreRangeTotal { get; set; }

        /// <summary>
        /// Protected setter: only derived types assign it, which both GoeDeviationPoints and
        /// PcsDeviationPoints do in their constructors.
        /// </summary>
        public int JudgeId { get; protected set; }

        public decimal Total { get; set; }
    }

    public class GoeDeviationPoints : DeviationPointsBase
    {
        public bool AcceptableScoreRangeNegative { get; set; }

        public bool AcceptableScoreRangePositive { get; set; }

        public IList<bool> CaseOfEvaluationPerUnit { get; set; }

        public IList<bool> CaseOfEvaluationPerUnit2526 { get; set; }

        public IList<bool> CaseOfGoeErrorPerUnit { get; set; }

        public decimal Negative { get; set; }

        public decimal Positive { get; set; }

        public GoeDeviationPoints(int judgeId)
        {
            JudgeId = judgeId;
            CaseOfEvaluationPerUnit = new List<bool>();
            CaseOfEvaluationPerUnit2526 = new List<bool>();
            CaseOfGoeErrorPerUnit = new List<bool>();
        }

        /// <summary>
        /// Counts only the true entries of CaseOfEvaluationPerUnit; CaseOfEvaluationPerUnit2526 and
        /// CaseOfGoeErrorPerUnit are not included. For example, [true, false, true] gives 2.
        /// </summary>
        public int GetCaseOfEvaluationCount()
        {
            return CaseOfEvaluationPerUnit.Count(item => item);
        }
    }

    public class OacBiasDeviationPoints
    {
        public int JudgeId { get; }

        public bool NotAvailable { get; set; }

        public decimal TotalElementDeviationPoints { get; set; }

        public decimal TotalProgramComponentDeviationPoints { get; set; }

        public decimal TotalSegmentComparisonDeviationPoints { get; set; }

        public decimal TotalSegmentDeviationPoints { get; set; }

        /// <summary>
        /// notAvailable defaults to false, so callers pass true only when no bias figures exist for
        /// this judge.
        /// </summary>
        public OacBiasDeviationPoints(int judgeId, bool notAvailable = false)
        {
            JudgeId = judgeId;
            NotAvailable = notAvailable;
        }
    }

    public class OacTotalScores
    {
        public int JudgeId { get; }

        public decimal TotalElementScore { get; set; }

        public decimal TotalProgramComponentScore { get; set; }

        public decimal TotalProgramComponentScoreFactorized { get; set; }

        public decimal TotalSegmentScore { get; set; }

        public OacTotalScores(int judgeId)
        {
            JudgeId = judgeId;
        }
    }

    public class PcsDeviationPoints : DeviationPointsBase
    {
        public IDictionary<SkatingComponent, bool> AcceptableScoreRangePerComponent { get; set; }
        
        public IDictionary<SkatingComponent, bool> CaseOfEvaluationPerComponent { get; set; }

        public IDictionary<SkatingComponent, bool> CaseOfPcsErrorPerComponent { get; set; }

        public IDictionary<SkatingComponent, decimal> DeviationPoints { get; set; }

        public PcsDeviationPoints(int judgeId)
        {
            JudgeId = judgeId;
            CaseOfEvaluationPerComponent = new Dictionary<SkatingComponent, bool>();
            DeviationPoints = new Dictionary<SkatingComponent, decimal>();
            AcceptableScoreRangePerComponent = new Dictionary<SkatingComponent, bool>();
            CaseOfPcsErrorPerComponent = new Dictionary<SkatingComponent, bool>();
        }

        /// <summary>
        /// Counts the components whose case-of-evaluation flag is true. For example, three
        /// components flagged true, false and true give 2.
        /// </summary>
        public int GetCaseOfEvaluationCount()
        {
            return CaseOfEvaluationPerComponent.Count(item => item.Value);
        }
    }
}
