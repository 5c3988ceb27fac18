/*
 * Builds the rows of a program component deviation table for one segment. For each competitor
 * result it adds one row per sorted skating component and then one total row. Each row holds a
 * deviation-points value and an acceptable-range flag for judges 1 to 12, plus a referee column
 * read with judge id 0. Each competitor's pass runs InitializationFill first, because it sets the
 * shared _id and _componentDeviationPoints fields that FillComponentData and FillTotalData then
 * read. All three injected properties must be set before CreateProgramComponentScoreSection is
 * called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataProgramComponentScore
{
    [OrisCode(PrintTable.DataProgramComponentScore)]
    public class OacProgramComponentsData : IDataProgramComponentScoreSectionCreator
    {
        /// <summary>
        /// Collects the rows of every competitor in the order they are produced. The same list
        /// instance is returned, so a second call to CreateProgramComponentScoreSection appends a
        /// further set of rows to the one already returned.
        /// </summary>
        private readonly IList<dataPCS> _dataPcsList;

        private readonly Segment _segment;
        /// <summary>
        /// Holds only the current competitor's per-judge results. InitializationFill replaces it
        /// for each competitor, and it stays null until that method first runs.
        /// </summary>
        private IList<PcsDeviationPoints> _componentDeviationPoints;
        /// <summary>
        /// Current competitor's row ID, copied into every component row and the total row, so a
        /// competitor's rows share one ID.
        /// </summary>
        private string _id;
        /// <summary>
        /// Property-injected and used without a null check, so every property here must be assigned
        /// by the caller or container before use.
        /// </summary>
        public IOacCalcFactory OacCalcFactory { get; set; }
        public IPermissionManagement PermissionManagement { get; set; }
        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        public OacProgramComponentsData(Segment segment)
        {
            _segment = segment;
            _dataPcsList = new List<dataPCS>();
        }

        public IList<dataPCS> CreateProgramComponentScoreSection()
        {
            // When the Oac feature is not purchased, the empty list is returned and no competitor
            // is read.
            if (!PermissionManagement.IsFeaturePurchased(PermissionForFeature.Oac))
                return _dataPcsList;

            foreach (var competitorResult in _segment.CompetitorResults)
            {
                // The order matters: both fill methods read the fields set here. Swapping the
                // calls would print the previous competitor's values, or throw on the first
                // competitor while the field is still null.
                InitializationFill(competitorResult);
                FillComponentData(competitorResult);
                FillTotalData();
            }

            return _dataPcsList;
        }

        private void FillComponentData(CompetitorResult competitorResult)
        {
            var components = competitorResult.ExecutedProgram.GetSortedSkatingComponents();
            // The rule is fetched once per competitor and handed back to the factory after all
            // component rows are built.
            var rule = SegmentRuleFactory.FindRuleFrom(_segment);
            foreach (var component in components)
            {
                // Every cell does its own lookup by judge id, and 0 selects the referee. A cell is
                // null when that judge has no entry or no value for the component. For example,
                // with deviation points only for judges 1 to 9 and the referee, J10 to J12 and
                // J10_h to J12_h stay null.
                var data = new dataPCS
                {
                    ID = _id,
                    ProgramComponents = rule.GetSkatingComponentNameFor(component),
                    J1 = GetComponentDeviationPointsForComponent(1, component),
                    J2 = GetComponentDeviationPointsForComponent(2, component),
                    J3 = GetComponentDeviationPointsForComponent(3, component),
                    J4 = GetComponentDeviationPointsForComponent(4, component),
                    J5 = GetComponentDeviationPointsForComponent(5, component),
                    J6 = GetComponentDeviationPointsForComponent(6, component),
                    J7 = GetComponentDeviationPointsForComponent(7, component),
                    J8 = GetComponentDeviationPointsForComponent(8, component),
                    J9 = GetComponentDeviationPointsForComponent(9, component),
                    J10 = GetComponentDeviationPointsForComponent(10, component),
                    J11 = GetComponentDeviationPointsForComponent(11, component),
                    J12 = GetComponentDeviationPointsForComponent(12, component),
                    Ref = GetComponentDeviationPointsForComponent(0, component),

                    J1_h = GetAcceptableScoreRangeForComponent(1, component),
                    J2_h = GetAcceptableScoreRangeForComponent(2, component),
                    J3_h = GetAcceptableScoreRangeForComponent(3, component),
                    J4_h = GetAcceptableScoreRangeForComponent(4, component),
                    J5_h = GetAcceptableScoreRangeForComponent(5, component),
                    J6_h = GetAcceptableScoreRangeForComponent(6, component),
                    J7_h = GetAcceptableScoreRangeForComponent(7, component),
                    J8_h = GetAcceptableScoreRangeForComponent(8, component),
                    J9_h = GetAcceptableScoreRangeForComponent(9, component),
                    J10_h = GetAcceptableScoreRangeForComponent(10, component),
                    J11_h = GetAcceptableScoreRangeForComponent(11, component),
                    J12_h = GetAcceptableScoreRangeForComponent(12, component),
                    Ref_h = GetAcceptableScoreRangeForComponent(0, component)
                };

                _dataPcsList.Add(data);
            }

            SegmentRuleFactory.Dispose(rule);
        }

        private void FillTotalData()
        {
            // The total row takes its label from Resource.DeviationTotal and its values from each
            // judge's Total and AcceptableScoreRangeTotal, not from a sum of the component rows
            // built here.
            var totalData = new dataPCS
            {
                ProgramComponents = Resource.DeviationTotal,
                ID = _id,
                J1 = GetTotalDeviationPoints(1),
                J2 = GetTotalDeviationPoints(2),
                J3 = GetTotalDeviationPoints(3),
                J4 = GetTotalDeviationPoints(4),
                J5 = GetTotalDeviationPoints(5),
                J6 = GetTotalDeviationPoints(6),
                J7 = GetTotalDeviationPoints(7),
                J8 = GetTotalDeviationPoints(8),
                J9 = GetTotalDeviationPoints(9),
                J10 = GetTotalDeviationPoints(10),
                J11 = GetTotalDeviationPoints(11),
                J12 = GetTotalDeviationPoints(12),
                Ref = GetTotalDeviationPoints(0),
                J1_h = GetAcceptableScoreRangeTotal(1),
                J2_h = GetAcceptableScoreRangeTotal(2),
                J3_h = GetAcceptableScoreRangeTotal(3),
                J4_h = GetAcceptableScoreRangeTotal(4),
                J5_h = GetAcceptableScoreRangeTotal(5),
                J6_h = GetAcceptableScoreRangeTotal(6),
                J7_h = GetAcceptableScoreRangeTotal(7),
                J8_h = GetAcceptableScoreRangeTotal(8),
                J9_h = GetAcceptableScoreRangeTotal(9),
                J10_h = GetAcceptableScoreRangeTotal(10),
                J11_h = GetAcceptableScoreRangeTotal(11),
                J12_h = GetAcceptableScoreRangeTotal(12),
                Ref_h = GetAcceptableScoreRangeTotal(0)
            };
            _dataPcsList.Add(totalData);
        }

        private string GetAcceptableScoreRangeForComponent(int judgeId, SkatingComponent component)
        {
            // FirstOrDefault takes the first entry with a matching JudgeId, so any later entry
            // with the same id is never printed.
            var points = _componentDeviationPoints.FirstOrDefault(points => points.JudgeId == judgeId);
            // ContainsKey guards the indexer, which would throw for a component that has no range
            // entry for this judge.
            if (points != null && points.AcceptableScoreRangePerComponent.ContainsKey(component))
                return points.AcceptableScoreRangePerComponent[component].ToPrintBoolean();
            return null;
        }

        private string GetAcceptableScoreRangeTotal(int judgeId)
        {
            var points = _componentDeviationPoints.FirstOrDefault(points => points.JudgeId == judgeId);

            // A judge with no entry, such as an unused panel seat, gets a null total cell instead
            // of a formatted value.
            if (points == null)
                return null;

            return points.AcceptableScoreRangeTotal.ToPrintBoolean();
        }

        private string GetComponentDeviationPointsForComponent(int judgeId, SkatingComponent component)
        {
            var points = _componentDeviationPoints.FirstOrDefault(points => points.JudgeId == judgeId);
            // Same lookup rule as the range cells: a missing judge or component yields null, while
            // a present value goes through ToPrintScoreWithZero.
            if (points != null && points.DeviationPoints.ContainsKey(component))
                return points.DeviationPoints[component].ToPrintScoreWithZero();
            return null;
        }

        private string GetTotalDeviationPoints(int judgeId)
        {
            var points = _componentDeviationPoints.FirstOrDefault(points => points.JudgeId == judgeId);

            if (points == null)
                return null;

            return points.Total.ToPrintScoreWithZero();
        }

        private void InitializationFill(CompetitorResult competitorResult)
        {
            // The null-conditional means a competitor with no participating competitor found for
            // this segment gets a null _id, and all of its rows carry a null ID.
            _id = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor)
                ?.Id.ToString();
            // A calculator is created for each executed program. Its per-judge list is read into
            // the field before the calculator is handed back to the factory, and the field keeps
            // that list reference after Dispose.
            var oacCalc = OacCalcFactory.Create(competitorResult.ExecutedProgram);
            _componentDeviationPoints = oacCalc.GetComponentDeviationPointsPerJudgesAndReferee();
            OacCalcFactory.Dispose(oacCalc);
        }
    }
}
