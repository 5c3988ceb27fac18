/*
 * The kinds of screen the draw display can show; DrawScreenSelectionArgs carries one.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Draw
{
    public enum DrawScreenType
    {
        Opener,
        Entries,
        Results,
        Officials,
        Draw,
    }
}
