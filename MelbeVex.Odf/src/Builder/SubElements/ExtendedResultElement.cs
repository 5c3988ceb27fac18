/*
 * Builds the ODF extended-result ("ER") entries for one competitor's executed program.
 * GetExtendedResult resets a shared list, then fills it in a fixed order: an optional
 * START_RECORDING entry, the TOT element total, and one ELEMENT entry per unit. Each ELEMENT entry
 * carries base value, element code, long name, GoE, info texts and a bonus flag. Result messages
 * add per-judge marks and, on export, cutter times; other message types add review status and
 * execution time instead. The message parameter given at construction decides these branches, and
 * calculators taken from factories are handed back to the factory's Dispose after use.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Calculation.OfficialsAssessmentCommission;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.OdfHandling;
using MelbeVex.Odf.Schema;
using ServiceContracts.Publisher.LiveScores;
using System;
using System.Collections.Generic;
using System.Linq;
using Environment = System.Environment;
using ReviewStatus = ServiceContracts.Publisher.LiveScores.ReviewStatus;

namespace MelbeVex.Odf.Builder.SubElements;

#region Using

#endregion Using

/// <summary>
/// Dependencies are set as properties after construction and start as null!, so every one must be
/// assigned before GetExtendedResult is called.
/// </summary>
public class ExtendedResultElement : IExtendedResult
{
    private readonly OdfMessageParameter _odfMessageParameter;
    /// <summary>
    /// Holds the entries of the running call: GetExtendedResult resets it and the three Set methods
    /// append to it, so overlapping calls on one instance would share one list.
    /// </summary>
    private List<extendedResultsDataType> _resultList;

    public ExtendedResultElement(OdfMessageParameter odfMessageParameter) => _odfMessageParameter = odfMessageParameter;

    public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; } = null!;
    public ILongNameFinder                     LongNameFinder             { get; set; } = null!;
    public IOacCalcFactory                     OacCalcFactory             { get; set; } = null!;

    public IOdfDateTimeFormatter OdfDateTimeFormatter { get; set; } = null!;

    public IRunSegmentCache             RunSegmentCache      { get; set; } = null!;
    public ISecondHalfBonusUnitsCalc    SecondHalfBonusUnitsCalc    { get; set; } = null!;
    public IUnitErrorInformation        UnitErrorInformation { get; set; }             = null!;

    /// <summary>
    /// Gets the extended result.
    /// </summary>
    /// <param name="competitorResult">The competitor result.</param>
    /// <returns></returns>
    public List<extendedResultsDataType> GetExtendedResult(CompetitorResult competitorResult)
    {
        _resultList = [];

        // no results output for taken penalties
        if ((_odfMessageParameter.MessageType == documentTypeType.DT_RESULT)
            && competitorResult.NeedsToRun())
        {
            // The freshly reset empty list is returned, so a competitor who still needs to run
            // yields no ER entries in a result message; other message types go on.
            return _resultList;
        }

        ExecutedProgram executedProgram = competitorResult.ExecutedProgram;

        IExecutedProgramCalcBase executedProgramCalc = ExecutedProgramCalcFactory.Create(executedProgram);
        ExecutedProgramValue     executedProgramValue   = executedProgramCalc.GetExecutedProgramValue();

        // The order of these calls fixes the order of entries: START_RECORDING when present, then
        // the TOT total, then one ELEMENT per unit.
        SetStartRecording(executedProgram);
        SetTotalElement(executedProgramValue);
        SetExtendedResultElement(competitorResult, executedProgramValue);

        // The calculator is handed back only after both methods that read executedProgramValue
        // have finished.
        ExecutedProgramCalcFactory.Dispose(executedProgramCalc);

        // nur Ergebnis für die Total-Tageswertung
        if (_resultList.Count == 1)
        {
            // no total count
            return new List<extendedResultsDataType>();
        }
        // With no START_RECORDING entry and every unit filtered out, the list holds only the TOT
        // entry (count 1), and an empty list is returned above instead.
        return _resultList;
    }

    /// <summary>
    /// Maps the live-score review status to its ODF text; None and any other value give an empty
    /// string, though the caller only asks for statuses other than None.
    /// </summary>
    private static string GetReviewStatus(ReviewStatus status) => status switch
    {
        ReviewStatus.Requested => "REVIEW_REQUESTED",
        ReviewStatus.UnderReview => "UNDER_REVIEW",
        ReviewStatus.Finished => "REVIEW_FINISHED",
        _ => string.Empty,
    };

    /// <summary>
    /// Finds the flag for this unit with Equals; the first matching pair wins, and a unit with no
    /// pair yields false, the default of bool.
    /// </summary>
    private static bool HasSecondHalfBonus(IEnumerable<KeyValuePair<Unit, bool>> secondHalfBonusUnits, Unit unit) =>
        secondHalfBonusUnits.Where(secondHalfBonusUnit => Equals(secondHalfBonusUnit.Key, unit))
                            .Select(secondHalfBonusUnit => secondHalfBonusUnit.Value)
                            .FirstOrDefault();

    private void SetExtendedResultElement(CompetitorResult competitorResult, ExecutedProgramValue executedProgramValue)
    {
        List<UnitValues>    unitValues = executedProgramValue.Units;
        Segment             segment    = competitorResult.ParentSegment;
        // Pairs units of the program with their second-half bonus flag for this segment; ToList
        // runs the calculation once for all later per-element lookups.
        List<KeyValuePair<Unit, bool>> secondHalfBonusUnits = SecondHalfBonusUnitsCalc
                                                             .GetSecondHalfBonusUnits(competitorResult.ExecutedProgram.Units, segment).ToList();

        IList<GradeOfExecutionUnit> gradeOfExecutionsForUnits = competitorResult.ExecutedProgram.GetGradeOfExecutionsOrderedByJudgeIdForUnits();

        // delete newly added empty units, because their GoEs are (maybe) not valid
        for (int i = gradeOfExecutionsForUnits.Count - 1; i >= 0; i--)
        {
            // The loop walks backwards so RemoveAt does not shift entries still to be checked. A
            // unit is dropped only when it has no element name, no Info, no Info1, FallIn of 0 or
            // less and a zero deduction; any one of these keeps it.
            Unit unit = gradeOfExecutionsForUnits[i].Unit;
            if (string.IsNullOrEmpty(unit.ElementName)
                && string.IsNullOrEmpty(unit.Info)
                && string.IsNullOrEmpty(unit.Info1)
                && unit.FallIn <= 0
                && unit.Deduction == decimal.Zero)
            {
                gradeOfExecutionsForUnits.RemoveAt(i);
            }
        }

        for (int index = 0; index < gradeOfExecutionsForUnits.Count; index++)
        {
            GradeOfExecutionUnit   gradeOfExecutionUnit = gradeOfExecutionsForUnits[index];
            // Position in the full, unfiltered Units list, which also indexes unitValues, so Pos
            // follows the program: with units 0 and 2 kept and unit 1 removed, Pos is "1" and "3".
            // A unit absent from Units gives -1, and the unitValues indexer throws.
            int                    indexInList   = competitorResult.ExecutedProgram.Units.IndexOf(gradeOfExecutionUnit.Unit);

            var extendedResult = new extendedResultsDataType
            {
                Type  = "ER",
                Code  = "ELEMENT",
                Pos   = (indexInList + 1).ToString(),
                Value = unitValues[indexInList].UnitTotalScore.ToOdfScore(),
            };

            // BASE is the unit base value including bonus; ELEMENT_DESC is looked up from the
            // element name for this segment.
            var extendList = new List<extensionType>
            {
                new ("BASE", unitValues[indexInList].UnitBaseValueWithBonus.ToOdfScore()),
                new ("ELEMENT_CODE", gradeOfExecutionUnit.Unit.ElementName),
                new ("ELEMENT_DESC", LongNameFinder.GetLongNameOdfFrom(gradeOfExecutionUnit.Unit.ElementName, segment)),
                new ("GOE", unitValues[indexInList].UnitAverageGoeValue.ToOdfScore()),
            };

            if (!string.IsNullOrEmpty(gradeOfExecutionUnit.Unit.Info))
            {
                extendList.Add(new extensionType("INFO", gradeOfExecutionUnit.Unit.Info));
            }

            if (!string.IsNullOrEmpty(gradeOfExecutionUnit.Unit.Info1))
            {
                // INFO_1 and INFO_2 are tagged with Class ODF_EXTENDED, which INFO is not.
                var  extensionInfo1 = new extensionType("INFO_1", gradeOfExecutionUnit.Unit.Info1) { Class = "ODF_EXTENDED" };
                extendList.Add(extensionInfo1);
            }

            // INFO_2 is derived from element name, Info and the category, and is added only when
            // non-empty.
            string  info2 = UnitErrorInformation.GetUnitInfo2(gradeOfExecutionUnit.Unit.ElementName, gradeOfExecutionUnit.Unit.Info, segment.ParentCategory);
            if (!string.IsNullOrEmpty(info2))
            {
                var  extensionInfo2 = new extensionType("INFO_2", info2) { Class = "ODF_EXTENDED" };
                extendList.Add(extensionInfo2);
            }

            if (HasSecondHalfBonus(secondHalfBonusUnits, gradeOfExecutionUnit.Unit))
            {
                extendList.Add(new extensionType("FACTOR_FLAG","Y"));
            }

            // Stays empty when OAC values are off; otherwise a new OAC calculator is created and
            // disposed for each element to score that element's marks.
            IList<decimal> oacGoeValues = new List<decimal>();
            if (_odfMessageParameter.WithOacValues)
            {
                IOacCalc oacCalc = OacCalcFactory.Create(competitorResult.ExecutedProgram);
                oacGoeValues = oacCalc.GetGoeScores(gradeOfExecutionUnit.Unit.ElementName,
                                                    gradeOfExecutionUnit.Goes.ToArray());
                OacCalcFactory.Dispose(oacCalc);
            }

            if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT)
            {
                for (int i = 0; i < gradeOfExecutionUnit.Goes.Count; i++)
                {
                    // Index 0 of Goes is written as REFEREE with no second position, and only when
                    // OAC values are on; index i from 1 becomes JUDGE i. Four marks with OAC give
                    // REFEREE, JUDGE 1, JUDGE 2, JUDGE 3; without OAC only the three JUDGE
                    // entries.
                    if (gradeOfExecutionUnit.Goes.Count <= i
                        || (!_odfMessageParameter.WithOacValues && i == 0))
                    {
                        continue;
                    }

                    GradeOfExecution? grade = gradeOfExecutionUnit.Goes[i];
                    if (_odfMessageParameter.WithOacValues)
                    {
                        string  position;
                        string? position2;
                        if (i == 0)
                        {
                            position  = "REFEREE";
                            position2 = null;
                        }
                        else
                        {
                            position  = "JUDGE";
                            position2 = i.ToString();
                        }

                        // A zero base value with bonus puts dashes in place of both mark and OAC
                        // score, whatever marks were given.
                        if (unitValues[indexInList].UnitBaseValueWithBonus == decimal.Zero)
                        {
                            extendList.Add(new extensionType(position, position2, "-", "-"));
                        }
                        else
                        {
                            // An OAC list shorter than the marks gives "-" for the missing
                            // positions, as a null mark does; marks are written as their integer
                            // value.
                            decimal? oacGoe = oacGoeValues.Count <= i ? null : oacGoeValues[i];
                            extendList.Add(new extensionType(position, position2, grade is null ? "-" : ((int)grade).ToString(), oacGoe is not null ? oacGoe.Value.ToOdfScore() : "-"));
                        }
                    }
                    else
                    {
                        if (unitValues[indexInList].UnitBaseValueWithBonus == decimal.Zero)
                        {
                            extendList.Add(new extensionType("JUDGE", i.ToString(), "-"));
                        }
                        else
                        {
                            extendList.Add(new extensionType("JUDGE", i.ToString(), grade is null ? "-" : ((int)grade).ToString()));
                        }
                    }
                }

                // Ausgabe nur bei Export
                if (_odfMessageParameter.IsForExport && _odfMessageParameter.WithCutterTimes)
                {
                    // Cutter times are written only for export messages with cutter times enabled,
                    // each one only when its recording time is set.
                    if (gradeOfExecutionUnit.Unit.StartRecording.HasValue)
                    {
                        extendList.Add(
                                       new extensionType("ELEMENT_TRIMIN",
                                                         OdfDateTimeFormatter.GetOdfTimeWithDots(gradeOfExecutionUnit.Unit.StartRecording.Value)));
                    }

                    if (gradeOfExecutionUnit.Unit.StopRecording.HasValue)
                    {
                        extendList.Add(
                                       new extensionType("ELEMENT_TRIMOUT",
                                                         OdfDateTimeFormatter.GetOdfTimeWithDots(gradeOfExecutionUnit.Unit.StopRecording.Value)));
                    }
                }
            }
            else
            {
                // Same position as indexInList; the run-segment cache keeps element review status
                // by this index.
                int index2 = competitorResult.ExecutedProgram.Units.IndexOf(gradeOfExecutionUnit.Unit);
                ReviewStatus reviewStatus = RunSegmentCache.GetElementReviewStatus(index2);
                if (reviewStatus != ReviewStatus.None)
                {
                    extendList.Add(new extensionType("REVIEW_STATUS", GetReviewStatus(reviewStatus)));
                }

                // Non-result messages carry review status, omitted for None, and execution time in
                // place of judge marks.
                if (gradeOfExecutionUnit.Unit.ExecutionTime != null)
                {
                    extendList.Add(new extensionType("EXECUTION_TIME", OdfDateTimeFormatter.GetOdfTimeMinutesSeconds(gradeOfExecutionUnit.Unit.ExecutionTime.Value)));
                }
            }

            extendedResult.Extension = extendList.ToArray();

            _resultList.Add(extendedResult);
        }
    }

    private void SetStartRecording(ExecutedProgram executedProgram)
    {
        // START_RECORDING needs export, cutter times and a recorded program start; without any of
        // them no entry is added.
        if (!_odfMessageParameter.IsForExport || !_odfMessageParameter.WithCutterTimes)
        {
            return;
        }

        if (executedProgram.StartRecording == null)
        {
            return;
        }

        var startRecording = new extendedResultsDataType
        {
            Type = "ER", Code = "START_RECORDING", Value = OdfDateTimeFormatter.GetOdfDateTimeStringWithOffset(executedProgram.StartRecording.Value),
        };
        _resultList.Add(startRecording);
    }

    private void SetTotalElement(ExecutedProgramValue executedProgramValue)
    {
        var totalElement = new extendedResultsDataType
        {
            Type  = "ER",
            Code  = "ELEMENT",
            Pos   = "TOT",
            Value = executedProgramValue.TotalElementScoreTrimmed.ToOdfScore(),
        };

        // BASE_TOT holds the program's total base value with bonus, beside the trimmed element
        // total in Value.
        var totalExtendList = new List<extensionType> { new ("BASE_TOT", executedProgramValue.GetTotalBaseValueWithBonus().ToOdfScore()) };
        totalElement.Extension = totalExtendList.ToArray();

        _resultList.Add(totalElement);
    }
}
