/*
 * Pairs a rhythm with a free-text musical string.
 */
namespace ServiceContracts.Athletes.PerformanceDetails
{
    public class RhythmDto
    {
        public string Musical { get; set; }
        public Rhythm Rhythm { get; set; }
    }
}
