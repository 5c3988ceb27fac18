/*
 * Fallback long-name creator that ignores both arguments and always returns the same placeholder
 * text.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Settings.Helpers
{
    public class DefaultNameCreator : ILongNameCreator
    {
        public string CreateLongName(string abbreviation, ElementGroup elementGroup)
        {
            return "No name available";
        }
    }
}
