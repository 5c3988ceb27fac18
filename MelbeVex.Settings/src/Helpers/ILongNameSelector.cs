/*
 * Contract that returns the long name string for a given abbreviation.
 */
namespace MelbeVex.Settings.Helpers
{
    public interface ILongNameSelector
    {
        string GetLongName(string abbreviation);
    }
}
