/*
 * Holds a JudgeOnly type and two judge ids, each defaulting to -1.
 */
namespace MelbeVex.Infrastructure.Common.Calculation;

public class JudgeOnly
{
    public JudgeOnlyType Type { get; set; }
    public int JudgeIdComponents { get; set; } = -1;
    public int JudgeIdElements { get; set; } = -1;
}
