/*
 * Defines one int constant, STRING_MAX_LENGTH.Value, equal to 256.
 */
namespace renlarex.dds.monitoring
{
    public static class STRING_MAX_LENGTH
    {
        public const int Value = 256;
    }
}
