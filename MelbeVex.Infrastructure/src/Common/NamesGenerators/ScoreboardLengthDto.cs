/*
 * Carries three integer lengths, short, medium and long, as plain settable properties.
 */
namespace MelbeVex.Infrastructure.Common.NamesGenerators
{
    public class ScoreboardLengthDto
    {
        public int ShortLength { get; set; }

        public int MediumLength { get; set; }

        public int LongLength { get; set; }
    }
}
