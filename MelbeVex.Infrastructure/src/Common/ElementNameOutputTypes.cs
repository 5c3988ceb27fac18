/*
 * Selects which generator produces element names: print or television output.
 */
namespace MelbeVex.Infrastructure.Common
{
    public enum ElementNameOutputTypes
    {
        PrintNamesGenerator = 0,
        TelevisionNamesGenerator = 1
    }
}
