/*
 * Builds the athlete rows for a set of segment result lists, one row per ranked competitor of a
 * single segment. The rows are shaped by the print table code that is passed in. CreateAthletes
 * gets the segment ranking, may reorder it, and either emits one row for the Free competitor or
 * walks every rank. For each rank it may skip the entry, creates a row, and fills the rank or a
 * running counter, the per-skater legend, the scores and the components. LegendTypeCache is shared
 * state: it is cleared at the start of each run and then collects legend types while rows are
 * filled, so the report legend reflects only this run.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    using Extensions;
    using MelbeVex.Infrastructure.BasicComponents;
    using MelbeVex.Infrastructure.DomainModel.Athletes;
    using MelbeVex.Infrastructure.DomainModel.Competition;

    /// <summary>
    /// One instance serves every print table code listed in the attribute; the code stored in
    /// _orisCode decides ordering, skipping, ranking style and which columns get dashes.
    /// </summary>
    [OrisCode(PrintTable.famsegflist, PrintTable.famsegflistip, PrintTable.famsegrllist, PrintTable.famsegrllistip, PrintTable.famsegllistip, PrintTable.artsegflist, PrintTable.artsegflistip, PrintTable.artsegrllist, PrintTable.artsegrllistip, PrintTable.famsegrllistlv, PrintTable.famsegrllistipte, PrintTable.artsegrllistlv, PrintTable.artsegrllistipte, PrintTable.famsegflistc, PrintTable.famsegrllistc, PrintTable.famseglistc, PrintTable.artsegflistc, PrintTable.artsegrllistc)]
    public class ResultLists : IDataAthleteSectionCreator
    {
        /// <summary>
        /// Selects the list variant; it is compared against fixed sets of codes throughout
        /// CreateAthletes, FillScores and FillMajorityDeductionLegend.
        /// </summary>
        private readonly PrintTable _orisCode;
        private readonly Segment segment;

        /// <summary>
        /// The factories and services below are assigned from outside and used without null checks,
        /// so all of them must be set before CreateAthletes runs.
        /// </summary>
        public ICompetitorDataAthleteFactory CompetitorDataAthleteFactory { get; set; }
        public ICompetitorResultFinderFactory CompetitorResultFinderFactory { get; set; }
        public ILegendTypeCache LegendTypeCache { get; set; }
        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }
        public IOutputNames OutputNames { get; set; }
        public IProgramComponentsCalcFactory ProgramComponentsCalcFactory { get; set; }
        public ISecondHalfBonusUnitsCalc SecondHalfBonusUnitsCalc { get; set; }
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
        public IUnitErrorInformation UnitErrorInformation { get; set; }

        public ResultLists(Segment segment, PrintTable orisCode)
        {
            this.segment = segment;
            _orisCode = orisCode;
        }

        /// <summary>
        /// Produces the rows in print order; an empty list is returned when the segment has no
        /// ranks or, for the two single-row variants, when no row can be built.
        /// </summary>
        public IList<dataAthlete> CreateAthletes()
        {
            List<dataAthlete> resultList = new List<dataAthlete>();

            // Clearing first keeps legend types added during an earlier run out of this report's
            // legend.
            LegendTypeCache.Clear();

            // The ranking service is created, used once and handed back to its factory for
            // disposal before any row is built.
            ISegmentRankingCalc segmentRankService = SegmentRankingCalcFactory.Create();
            IEnumerable<SegmentRank> segmentRanks = segmentRankService.CalculateRank(segment);
            SegmentRankingCalcFactory.Dispose(segmentRankService);

            // Element-score and component-score lists sort descending on that score, and the "c"
            // lists sort by start number. Ties fall back to NOC sort code and then name. All other
            // codes keep the order CalculateRank returned.
            switch (_orisCode)
            {
                case PrintTable.artsegrllist:
                    segmentRanks = segmentRanks.OrderByDescending(x => x.TotalElementScore).ThenBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName());
                    break;
                case PrintTable.artsegrllistip:
                    segmentRanks = segmentRanks.OrderByDescending(x => x.TotalComponentScore).ThenBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName());
                    break;
                case PrintTable.famsegflistc:
                case PrintTable.famsegrllistc:
                case PrintTable.famseglistc:
                case PrintTable.artsegflistc:
                case PrintTable.artsegrllistc:
                    segmentRanks = segmentRanks.OrderBy(x => x.CompetitorResult.StartNumber).ThenBy(x => x.Competitor.GetNocSortCode()).ThenBy(x => x.Competitor.GetName());
                    break;
            }

            // Read once and passed down, because it decides whether TeamName is filled and how
            // team IRMs show in TeamPtsQ.
            bool isTeamCompetition = segment.ParentCategory.ParentEvent.IsTeamCompetition;

            switch (_orisCode)
            {
                // These two variants print a single row only, for the competitor the finder
                // returns for the Free result, and they return before the general loop.
                case PrintTable.artsegrllistlv:
                case PrintTable.artsegrllistipte:
                {
                    ICompetitorResultFinder competitorResultFinder = CompetitorResultFinderFactory.Create(segment);
                    CompetitorResult lastCompetitorResult = competitorResultFinder.GetCompetitorResult(SegmentCompetitorResult.Free);

                    // FirstOrDefault yields null when no ranked entry matches the competitor the
                    // finder returned for Free. In that case no row is created, as when
                    // CreateDataAthleteFor returns null.
                    SegmentRank lastSegmentRank = segmentRanks.FirstOrDefault(x => Equals(x.CompetitorResult, lastCompetitorResult));
                    dataAthlete dataAthlete = lastSegmentRank == null ? null : CreateDataAthleteFor(lastSegmentRank, isTeamCompetition);
                    if (dataAthlete == null)
                    {
                        return resultList;
                    }
                    // This path always prints the real rank and never sets a legend string, unlike
                    // the loop below.
                    FillSegmentRank(lastSegmentRank, dataAthlete);

                    FillScores(lastSegmentRank, dataAthlete, isTeamCompetition);

                    resultList.Add(dataAthlete);

                    CompetitorResultFinderFactory.Dispose(competitorResultFinder);
                    return resultList;
                }
            }

            // Running position for the variants that print a counter instead of the computed rank;
            // it only advances when a row is actually added.
            int counter = 1;
            foreach (SegmentRank segmentRank in segmentRanks)
            {
                // Entries with status WR or CR or a rank of zero or less are left out unless the
                // entry carries an individual IRM. For famsegflist and famsegllistip this check
                // never applies, so those lists keep every rank.
                bool skip = ((segmentRank.CompetitorResult.Status == PerformanceStatus.WR || segmentRank.CompetitorResult.Status == PerformanceStatus.CR || segmentRank.Rank <= 0) && !segmentRank.CompetitorResult.Entry.HasIndividualIrm()) && (_orisCode == PrintTable.famsegflistip || _orisCode == PrintTable.famsegrllist || _orisCode == PrintTable.famsegrllistip || _orisCode == PrintTable.artsegflist || _orisCode == PrintTable.artsegflistip || _orisCode == PrintTable.artsegrllist || _orisCode == PrintTable.artsegrllistip || _orisCode == PrintTable.famsegflistc || _orisCode == PrintTable.famsegrllistc || _orisCode == PrintTable.famseglistc || _orisCode == PrintTable.artsegflistc || _orisCode == PrintTable.artsegrllistc || _orisCode == PrintTable.famsegrllistlv || _orisCode == PrintTable.famsegrllistipte);

                if (!skip)
                {
                    // A null row means no participating competitor was found; such ranks add
                    // nothing and do not advance the counter.
                    dataAthlete dataAthlete = CreateDataAthleteFor(segmentRank, isTeamCompetition);

                    if (dataAthlete != null && (_orisCode == PrintTable.famsegrllist || _orisCode == PrintTable.famsegrllistip
                      || _orisCode == PrintTable.artsegrllistlv || _orisCode == PrintTable.artsegrllistipte
                      || _orisCode == PrintTable.famsegrllistlv || _orisCode == PrintTable.famsegrllistipte))
                    {
                        // Only the ranked variants listed here carry the per-skater legend string,
                        // such as "x@<@D".
                        dataAthlete.Legend = FillLegendPerSkater(segmentRank);
                    }

                    if (dataAthlete != null)
                    {

                        // These lists are reordered by score or start number, so the computed rank
                        // would not match the print order. They number the rows 1, 2, 3 instead,
                        // e.g. three added rows get ranks 1 to 3 even if a skipped entry sat
                        // between them.
                        if (_orisCode == PrintTable.artsegrllist || _orisCode == PrintTable.artsegrllistip
                                         || _orisCode == PrintTable.famsegflistc || _orisCode == PrintTable.famsegrllistc || _orisCode == PrintTable.famseglistc
                                         || _orisCode == PrintTable.artsegflistc || _orisCode == PrintTable.artsegrllistc)
                        {
                            FillCounter(counter, dataAthlete);
                            counter++;
                        }
                        else
                        {
                            FillSegmentRank(segmentRank, dataAthlete);
                        }

                        FillScores(segmentRank, dataAthlete, isTeamCompetition);

                        resultList.Add(dataAthlete);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// Returns null when the entry has no competitor taking part in this segment; otherwise it
        /// builds the base row through a factory service that is disposed right after use.
        /// </summary>
        private dataAthlete CreateDataAthleteFor(SegmentRank segmentRank, bool isTeamCompetition)
        {
            CompetitorResult competitorResult = segmentRank.CompetitorResult;
            Competitor athlete = competitorResult.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);
            if (athlete == null)
            {
                return null;
            }

            Category category = competitorResult.ParentSegment.ParentCategory;
            ICompetitorDataAthlete service = CompetitorDataAthleteFactory.CreateFor(athlete, category);
            dataAthlete dataAthlete = service.CreateFor();
            CompetitorDataAthleteFactory.Dispose(service);

            // Event stays null when the entry has no category.
            dataAthlete.StartNo = competitorResult.StartNumber.ToString();
            dataAthlete.Event = competitorResult.Entry.Category?.Type.ToString();

            if (isTeamCompetition)
            {
                // For team events the row also carries the entry competitor's name as the team
                // name.
                dataAthlete.TeamName = competitorResult.Entry.Competitor.GetName();
            }

            return dataAthlete;
        }

        /// <summary>
        /// Writes the trimmed score of each component into Unfac_component1 to 5, in the order the
        /// calculator's dictionary enumerates them. A sixth or later component is ignored, and
        /// slots beyond the number of components are left untouched.
        /// </summary>
        private void FillComponents(CompetitorResult competitorResult, dataAthlete dataAthlete)
        {
            IProgramComponentsCalc programComponentsCalc = ProgramComponentsCalcFactory.Create();
            Dictionary<SkatingComponent, decimal> calculatedTrimmedComponentScore = programComponentsCalc.CalculatedTrimmedScorePerComponent(competitorResult.ExecutedProgram);
            ProgramComponentsCalcFactory.Dispose(programComponentsCalc);

            int i = 1;

            foreach (KeyValuePair<SkatingComponent, decimal> pair in calculatedTrimmedComponentScore)
            {
                switch (i)
                {
                    case 1:
                        dataAthlete.Unfac_component1 = pair.Value.ToPrintScore();
                        break;
                    case 2:
                        dataAthlete.Unfac_component2 = pair.Value.ToPrintScore();
                        break;
                    case 3:
                        dataAthlete.Unfac_component3 = pair.Value.ToPrintScore();
                        break;
                    case 4:
                        dataAthlete.Unfac_component4 = pair.Value.ToPrintScore();
                        break;
                    case 5:
                        dataAthlete.Unfac_component5 = pair.Value.ToPrintScore();
                        break;
                }
                i++;
            }
        }

        /// <summary>
        /// Used instead of FillSegmentRank for the counter-ranked variants, so the row never gets a
        /// Status text.
        /// </summary>
        private static void FillCounter(int counter, dataAthlete dataAthlete)
        {
            dataAthlete.Rank = counter.ToPrintRank();
        }

        /// <summary>
        /// Adds each recognised error mark of the unit at most once to the shared list and returns
        /// that same list. The family "b", "b1", "b2" and "b3" collapses to one "b" entry.
        /// Repetition and extra-element flags are shown as "REP" and "ExEl". Marks not matched here
        /// are dropped.
        /// </summary>
        private List<string> FillLegend(List<string> legendList, Unit unit)
        {
            IEnumerable<string> unitErrors = UnitErrorInformation.GetUnitErrors(unit);
            foreach (string unitError in unitErrors)
            {
                if (unitError.Equals('<'.ToString()) && !legendList.Contains('<'.ToString()))
                {
                    legendList.Add('<'.ToString());
                }
                if (unitError.Equals("<<") && !legendList.Contains("<<"))
                {
                    legendList.Add("<<");
                }
                if (unitError.Equals('*'.ToString()) && !legendList.Contains('*'.ToString()))
                {
                    legendList.Add('*'.ToString());
                }
                if (unit.ElementName.IsJump())
                {
                    if (unitError.Equals('e'.ToString()) && !legendList.Contains('e'.ToString()))
                    {
                        legendList.Add('e'.ToString());
                    }
                }
                else
                {
                    if (unitError.Equals('e'.ToString()) && !legendList.Contains('e'.ToString()))
                    {
                        legendList.Add('e'.ToString());
                    }
                }
                if (unitError.Equals('>'.ToString()) && !legendList.Contains('>'.ToString()))
                {
                    legendList.Add('>'.ToString());
                }
                if (unitError.Equals('!'.ToString()) && !legendList.Contains('!'.ToString()))
                {
                    legendList.Add('!'.ToString());
                }
                if ((unitError.Equals('b'.ToString()) || unitError.Equals("b1") || unitError.Equals("b2") || unitError.Equals("b3")) && !legendList.Contains('b'.ToString()))
                {
                    legendList.Add('b'.ToString());
                }
                if (unitError.Equals('q'.ToString()) && !legendList.Contains('q'.ToString()))
                {
                    legendList.Add('q'.ToString());
                }
                if (unitError.Equals('S'.ToString()) && !legendList.Contains('S'.ToString()))
                {
                    legendList.Add('S'.ToString());
                }
                if (unitError.IsRepetitionFlag() && !legendList.Contains("REP"))
                {
                    legendList.Add("REP");
                }
                // The extra check on the upper-case spelling keeps "ExEl" from being added when
                // "EXEL" is already in the list.
                if (unitError.IsExtraElementFlag() && !legendList.Contains("ExEl") && !legendList.Contains("ExEl".ToUpper()))
                {
                    legendList.Add("ExEl");
                }
                if (unitError.Equals('F'.ToString()) && !legendList.Contains('F'.ToString()))
                {
                    legendList.Add('F'.ToString());
                }
                if (unitError.Equals("F2") && !legendList.Contains("F2"))
                {
                    legendList.Add("F2");
                }
                if (unitError.Equals("F3") && !legendList.Contains("F3"))
                {
                    legendList.Add("F3");
                }
                if (unitError.Equals("Fx") && !legendList.Contains("Fx"))
                {
                    legendList.Add("Fx");
                }
            }

            return legendList;
        }

        private string FillLegendPerSkater(SegmentRank segmentRank)
        {
            List<string> legendList = new List<string>();

            CompetitorResult competitorResult = segmentRank.CompetitorResult;
            // Materialised once so each grade-of-execution entry can look up its unit without
            // recalculating the bonus units.
            List<KeyValuePair<Unit, bool>> secondHalfBonusUnits = SecondHalfBonusUnitsCalc.GetSecondHalfBonusUnits(competitorResult.ExecutedProgram.Units, competitorResult.ParentSegment).ToList();
            foreach (GradeOfExecutionUnit gradeOfExecution in segmentRank.CompetitorResult.ExecutedProgram.GetGradeOfExecutionsOrderedByJudgeIdForUnits())
            {
                if (HasSecondHalfBonus(secondHalfBonusUnits, gradeOfExecution.Unit) && !legendList.Contains("x"))
                {
                    legendList.Add("x");
                }
                legendList = FillLegend(legendList, gradeOfExecution.Unit);
                // Called for every entry, but it adds "D" at most once, because later calls find
                // "D" already in the list.
                legendList = FillMajorityDeductionLegend(legendList, segmentRank.CompetitorResult.ExecutedProgram);
            }

            string legend = legendList.Aggregate("", (current, legendType) => $"{current}{legendType}@");
            return legend.TrimEnd('@');
        }

        /// <summary>
        /// Adds "D" and records DeductionApplied in the legend cache when a deduction type was
        /// given by majority, or for famsegrllistlv and famsegrllistipte listed at all, and some
        /// judge assigned to the segment marked it. All returns true for an empty sequence, so the
        /// list comes back unchanged when no deduction qualifies or when "D" is already present.
        /// </summary>
        private List<string> FillMajorityDeductionLegend(List<string> legendList, ExecutedProgram executedProgram)
        {
            IMajorityDeductionCalc service = MajorityDeductionCalcFactory.Create(executedProgram);
            IOrderedEnumerable<MajorityDeductionValue> majorityDeductionValues = service.GetDeductions().OrderByDescending(x => x.DeductionWasGiven);
            MajorityDeductionCalcFactory.Dispose(service);

            if (majorityDeductionValues.Where(majorityDeductionValue => majorityDeductionValue.DeductionWasGiven || _orisCode == PrintTable.famsegrllistlv || _orisCode == PrintTable.famsegrllistipte).Where(majorityDeductionValue => executedProgram.Judgements.Where(judgement => executedProgram.Result.ParentSegment.IsJudgeAssigned(judgement.JudgeId)).Any(judgement => judgement.Deductions.Contains(majorityDeductionValue.Type))).All(_ => legendList.Contains("D")))
            {
                return legendList;
            }

            legendList.Add("D");
            LegendTypeCache.AddToLegend(LegendType.DeductionApplied);

            return legendList;
        }

        /// <summary>
        /// Fills the score columns for the row. For famsegrllist, famsegrllistip, artsegrllistlv
        /// and artsegrllistipte, an IRM on the entry or on the participating team member turns
        /// element, component, segment and deduction scores into "-".
        /// </summary>
        private void FillScores(SegmentRank segmentRank, dataAthlete dataAthlete, bool iSTeamCompetition)
        {
            Team team = segmentRank.Competitor as Team;
            CompetitorResult competitorResult = segmentRank.CompetitorResult;
            bool hasEntryIndividualIrm = competitorResult.Entry.HasIndividualIrm();
            bool hasTeamMemberIrm = team?.GetParticipatingTeamMember(segmentRank.Segment, competitorResult.Competitor)?.HasTeamMemberIrm() == true;
            bool teamMemberHasParticipatedInRun = (hasTeamMemberIrm || hasEntryIndividualIrm) && (_orisCode == PrintTable.famsegrllist || _orisCode == PrintTable.famsegrllistip || _orisCode == PrintTable.artsegrllistlv || _orisCode == PrintTable.artsegrllistipte);

            dataAthlete.TecBonus = competitorResult.ExecutedProgram.Bonus.ToPrintScore();
            dataAthlete.VarBonus = competitorResult.ExecutedProgram.VarietyBonus.ToPrintScore();
            dataAthlete.Tot_Element_Score = teamMemberHasParticipatedInRun ? "-" : segmentRank.TotalElementScore.ToPrintScore();
            dataAthlete.Factored_Tot_Comp_Score = teamMemberHasParticipatedInRun ? "-" : segmentRank.TotalComponentScore.ToPrintScore();

            // An active or ranked entry shows its total, with "-" in the dash case above or an
            // empty string for an individual IRM. Otherwise the invalid-result mark for the status
            // is printed and its legend type is recorded.
            if (segmentRank.Status == PerformanceStatus.Active || segmentRank.Rank > 0)
            {
                if (teamMemberHasParticipatedInRun || hasEntryIndividualIrm)
                {
                    dataAthlete.Tot_Segment_Score = teamMemberHasParticipatedInRun ? "-" : string.Empty;
                }
                else
                {
                    dataAthlete.Tot_Segment_Score = segmentRank.TotalScore.ToPrintScore();
                }
            }
            else
            {
                dataAthlete.Tot_Segment_Score = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
                segmentRank.Status.AddToLegend(LegendTypeCache);
            }

            // "Q" needs a qualified mark and a segment that qualifies at least one competitor, and
            // it is suppressed for individual IRM entries.
            if (segmentRank.QualifiedForNextRound == QualificationMark.Qualified && segmentRank.Segment.NumberQualified > 0 && !hasEntryIndividualIrm)
            {
                dataAthlete.Qual_Flag = "Q";
                LegendTypeCache.AddToLegend(LegendType.Qualified);
            }

            dataAthlete.Tot_Deductions = teamMemberHasParticipatedInRun ? "-" : segmentRank.TotalDeductions.ToPrintDeductionNegative();

            // Positive team points are printed. When there are none, a team IRM prints the status
            // mark; otherwise the column is left empty.
            dataAthlete.TeamPtsQ = segmentRank.TeamPoints > 0 ? segmentRank.TeamPoints.ToPrintRankPoints() : segmentRank.CompetitorResult.HasTeamIrm(iSTeamCompetition) ? OutputNames.GetInvalidResultMarkName(segmentRank.Status) : string.Empty;

            FillComponents(segmentRank.CompetitorResult, dataAthlete);
        }

        /// <summary>
        /// The rank is only written for ranks above zero, with a team member IRM taking precedence
        /// over an entry IRM, and both over the numeric rank. A non-active status is always written
        /// to Status, even when no rank was set.
        /// </summary>
        private void FillSegmentRank(SegmentRank segmentRank, dataAthlete dataAthlete)
        {
            Team team = segmentRank.Competitor as Team;
            CompetitorResult competitorResult = segmentRank.CompetitorResult;
            TeamMember teamMember = team?.GetParticipatingTeamMember(segmentRank.Segment, competitorResult.Competitor);

            if (segmentRank.Rank > 0)
            {
                if (teamMember?.HasTeamMemberIrm() == true)
                {
                    dataAthlete.Rank = OutputNames.GetInvalidResultMarkName(teamMember.Status);
                }
                else if (competitorResult.Entry.HasIndividualIrm())
                {
                    dataAthlete.Rank = OutputNames.GetInvalidResultMarkName(competitorResult.Entry.Status);
                }
                else
                {
                    dataAthlete.Rank = segmentRank.Rank.ToPrintRank();
                }
            }

            if (segmentRank.Status != PerformanceStatus.Active)
            {
                dataAthlete.Status = OutputNames.GetInvalidResultMarkName(segmentRank.Status);
            }
        }

        /// <summary>
        /// Returns the bonus flag of the first pair whose unit equals the given one, or false when
        /// the unit is not in the list, since FirstOrDefault on bool yields false.
        /// </summary>
        private static bool HasSecondHalfBonus(IEnumerable<KeyValuePair<Unit, bool>> secondHalfBonusUnits, Unit unit)
        {
            return secondHalfBonusUnits.Where(secondHalfBonusUnit => Equals(secondHalfBonusUnit.Key, unit)).Select(secondHalfBonusUnit => secondHalfBonusUnit.Value).FirstOrDefault();
        }
    }
}
