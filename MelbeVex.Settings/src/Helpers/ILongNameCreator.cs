/*
 * Contract that builds a long name from an abbreviation, with the element group optional and
 * defaulting to ElementGroup.None.
 */
using MelbeVex.Infrastructure.BasicComponents;

namespace MelbeVex.Settings.Helpers
{
    public interface ILongNameCreator
    {
        string CreateLongName(string abbreviation, ElementGroup elementGroup = ElementGroup.None);
    }
}
