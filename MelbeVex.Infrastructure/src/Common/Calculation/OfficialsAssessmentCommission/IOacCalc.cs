/*
 * Reports assessment figures for the officials of one program: average GOE per unit, average per
 * SkatingComponent, deviation points for bias, components and GOE, and total scores per judge and
 * referee.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;

public interface IOacCalc
{
	IList<decimal> GetAverageGoePerUnit();
	IDictionary<SkatingComponent, decimal> GetAveragePerComponent();
	IList<OacBiasDeviationPoints> GetBiasDeviationPointsPerJudgesAndReferee(IList<SegmentRank> segmentRanks);
	IList<PcsDeviationPoints> GetComponentDeviationPointsPerJudgesAndReferee();
	IList<GoeDeviationPoints> GetGoeDeviationPointsPerJudgesAndReferee();
	/// <summary>
	/// Grades arrive as a params array of nullable values, so a caller may pass none, several, or
	/// null entries along with the element name.
	/// </summary>
	IList<decimal> GetGoeScores(string elementName, params GradeOfExecution?[] gradeOfExecutions);
	IList<OacTotalScores> GetTotalScoresPerJudgesAndReferee();
}
