/*
 * Tallies how often one element was performed, split into solo and combination uses, and merges
 * every ElementIn flag seen. The constructor counts the first use, CountUp counts later ones, and
 * GetCount returns the tally that matches the flags asked for.
 */
namespace MelbeVex.Validator.Basic;

public class ElementCount
{
    public ElementCount(ElementIn jumpIn)
    {
        JumpedIn = jumpIn;
        CountUpJumpInType(jumpIn);
    }

    public ElementIn JumpedIn { get; private set; }

    public int Times { get; private set; }

    public int TimesCombination { get; private set; }

    public int TimesSolo { get; private set; }

    public void CountUp(ElementIn jumpIn)
    {
        JumpedIn |= jumpIn;
        CountUpJumpInType(jumpIn);
    }

    public int GetCount(ElementIn jumpIn)
    {
        // Asking with both flags returns the total; a single use flagged both ways adds one to
        // TimesSolo, TimesCombination and Times.
        if (jumpIn.HasFlag(ElementIn.Solo) && jumpIn.HasFlag(ElementIn.Combo))
            return Times;
        if (jumpIn.HasFlag(ElementIn.Solo))
            return TimesSolo;
        return jumpIn.HasFlag(ElementIn.Combo) ? TimesCombination : 0;
    }

    private void CountUpJumpInType(ElementIn jumpIn)
    {
        if (jumpIn.HasFlag(ElementIn.Solo))
            TimesSolo++;
        if (jumpIn.HasFlag(ElementIn.Combo))
            TimesCombination++;
        Times++;
    }
}
