/*
 * Uses GeneralDeduction unchanged: an empty deduction list with default factors.
 */
namespace MelbeVex.RunSegment.Rules
{
    public class DefaultDeduction : GeneralDeduction
    {
    }
}
