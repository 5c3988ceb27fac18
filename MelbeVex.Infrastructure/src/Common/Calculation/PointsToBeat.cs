/*
 * Plain holder for three score thresholds, the last qualifying rank and its points.
 */
namespace MelbeVex.Infrastructure.Common.Calculation;

public class PointsToBeat
{
    public decimal First { get; set; }
    public decimal LastQualificationPoints { get; set; }
    public int LastQualificationRank { get; set; }
    public decimal Second { get; set; }
    public decimal Third { get; set; }
}
