/*
 * Builds the legend for the judges-details tables of each listed segment type, Arabic variants
 * included. Four abbreviations always lead; each further row appears only when the injected
 * LegendTypeCache has recorded its flag, in a fixed order, and several symbols recur with
 * different meanings depending on which flags are set. The competition setting, reached from a
 * segment, category or event, is read only to choose between "e" and "!" by season.
 * LegendTypeCache must be assigned before CreateLegendSection, because the lazy iterator reads it
 * while AddRange enumerates.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(
      PrintTable.JUDGES_DETAILS_SP,
      PrintTable.JUDGES_DETAILS_SP_ARABIC,
      PrintTable.JUDGES_DETAILS_FS,
      PrintTable.JUDGES_DETAILS_FS_ARABIC
      , PrintTable.JUDGES_DETAILS_PD
      , PrintTable.JUDGES_DETAILS_PD_ARABIC
      , PrintTable.JUDGES_DETAILS_RD, PrintTable.JUDGES_DETAILS_RD_ARABIC
    )]
public class JudgesDetails : ILegendSectionCreator
{
    /// <summary>
    /// Only its Season is read, and only when one of the three PDE or choreographic-element flags
    /// is set.
    /// </summary>
    private readonly CompetitionSetting _competitionSetting;

    public ILegendTypeCache LegendTypeCache { get; set; }

    /// <summary>
    /// Each constructor walks up to the same event-level setting; they differ only in the starting
    /// object.
    /// </summary>
    public JudgesDetails(Segment segment)
    {
        _competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
    }

    public JudgesDetails(Category category)
    {
        _competitionSetting = category.ParentEvent.CompetitionSetting;
    }

    public JudgesDetails(CompetitionEvent competitionEvent)
    {
        _competitionSetting = competitionEvent.CompetitionSetting;
    }
    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegends());
        return result;
    }

    /// <summary>
    /// Runs lazily: no flag is read until the enumeration inside CreateLegendSection, so the flags
    /// present in the cache at that moment decide the rows.
    /// </summary>
    private IEnumerable<legend> GetLegends()
    {
        yield return new legend("#", "Sequence number");
        yield return new legend("GOE", "Grade of Execution");
        yield return new legend("Jx", "Judges (x=1-9)");
        yield return new legend("Ref.", "Referee");

        // Starts at the four fixed rows above and grows by one per flagged row; blank rows are not
        // counted.
        var counter = 4;

        if (LegendTypeCache.HasLegendType(LegendType.InvalidElement))
        {
            counter++;
            yield return new legend("*", "Invalid element");
        }
        if (LegendTypeCache.HasLegendType(LegendType.WrongEdge))
        {
            counter++;
            yield return new legend("e", "Wrong edge");
        }
        if (LegendTypeCache.HasLegendType(LegendType.UnderRotatedJump))
        {
            counter++;
            yield return new legend("<", "Under-rotated jump");
        }
        // Shares the "<" symbol with the under-rotated row; when both flags are set both rows
        // appear with the same symbol.
        if (LegendTypeCache.HasLegendType(LegendType.PositionEdgeTimingErrors))
        {
            counter++;
            yield return new legend("<", "Position, Edge, Timing errors");
        }
        if (LegendTypeCache.HasLegendType(LegendType.DownGradedJump))
        {
            counter++;
            yield return new legend("<<", "Downgraded jump");
        }
        if (LegendTypeCache.HasLegendType(LegendType.DownGraded))
        {
            counter++;
            yield return new legend("<<", "Downgraded");
        }
        if (LegendTypeCache.HasLegendType(LegendType.CreditForHighlightDistribution))
        {
            counter++;
            // The count already includes this row, so a blank is inserted first when it lands on a
            // multiple of four. Example: InvalidElement, WrongEdge and UnderRotatedJump set give 7
            // before this block and 8 here, 8 % 4 == 0, so a blank precedes "x"; with only two of
            // them it is 7, no blank. A blank always follows "x".
            if ((counter % 4) == 0)
            {
                yield return new legend("", "");
            }
            yield return new legend("x", "Credit for highlight distribution, base value multiplied by 1.1");
            yield return new legend("", "");
        }
        if (LegendTypeCache.HasLegendType(LegendType.NotClearEdge))
        {
            counter++;
            yield return new legend("!", "Not clear edge");
        }
        if (LegendTypeCache.HasLegendType(LegendType.AtTheSameTime))
        {
            counter++;
            yield return new legend("!", "At the same time");
        }
        if (LegendTypeCache.HasLegendType(LegendType.Repetition))
        {
            counter++;
            yield return new legend("REP", "Jump repetition");
        }
        if (LegendTypeCache.HasLegendType(LegendType.InterruptionOfMoreThan4Beats))
        {
            counter++;
            yield return new legend("<<", "Interruption of more than 4 beats in PDE");
        }
        if (LegendTypeCache.HasLegendType(LegendType.InterruptionOfLessThan4Beats))
        {
            counter++;
            yield return new legend("<", "Interruption of 4 beats or less in PDE");
        }
        if (LegendTypeCache.HasLegendType(LegendType.LessThan75PercentOfPdeCompleted))
        {
            counter++;
            // Casts both to int and compares, so any season whose underlying value is at least
            // that of Season2526 prints "e", earlier ones "!"; the next two rows use the same
            // test.
            yield return new legend((int)_competitionSetting.Season >= (int)Season.Season2526 ? "e" : "!", "Interruption of more than 25% of the PDE");
        }
        if (LegendTypeCache.HasLegendType(LegendType.LessThan50PercentOfPdeCompleted))
        {
            counter++;
            yield return new legend((int)_competitionSetting.Season >= (int)Season.Season2526 ? "e" : "!", "Interruption of more than 50% of the PDE");
        }
        if (LegendTypeCache.HasLegendType(LegendType.ChoreographicElementNotFulfillRequirements))
        {
            counter++;
            yield return new legend((int)_competitionSetting.Season >= (int)Season.Season2526 ? "e" : "!", "Element does not fulfill all requirements");
        }
        if (LegendTypeCache.HasLegendType(LegendType.LiftTooLong))
        {
            counter++;
            yield return new legend(">", "Extended Dance Lift");
        }
        if (LegendTypeCache.HasLegendType(LegendType.Separation))
        {
            counter++;
            yield return new legend("S", "Separation of hold/contact/touch");
        }
        if (LegendTypeCache.HasLegendType(LegendType.ExtraElement))
        {
            counter++;
            yield return new legend("ExEl", "Extra Element");
        }
        // The four fall flags each add their own row, so F, F2, F3 and Fx can be listed together.
        if (LegendTypeCache.HasLegendType(LegendType.FallPerElementMinusOne))
        {
            counter++;
            yield return new legend("F", "Fall");
        }
        if (LegendTypeCache.HasLegendType(LegendType.FallPerElementMinusTwo))
        {
            counter++;
            yield return new legend("F2", "Fall");
        }
        if (LegendTypeCache.HasLegendType(LegendType.FallPerElementMinusThree))
        {
            counter++;
            yield return new legend("F3", "Fall");
        }
        if (LegendTypeCache.HasLegendType(LegendType.FallPerElementMinusX))
        {
            counter++;
            yield return new legend("Fx", "Fall > 1");
        }
        if (LegendTypeCache.HasLegendType(LegendType.DeductionApplied))
        {
            counter++;
            yield return new legend("D", "Deduction applied");
        }
        if (LegendTypeCache.HasLegendType(LegendType.JumpLandedOnTheQuarter))
        {
            counter++;
            yield return new legend("q", "Jump landed on the quarter");
        }

        if (LegendTypeCache.HasLegendType(LegendType.JumpBonus))
        {
            counter++;
            yield return new legend("b", "Bonus Point for jump added to the element score");
        }
    }
}
