/*
 * Lets a view model be loaded with an ICompetitor through SetCompetitor or emptied again through
 * Clear.
 */
using MelbeVex.Ui.Infrastructure;

namespace MelbeVex.Ui.People.ViewModels
{
    public interface ICompetitorViewModel
    {
        void Clear();

        void SetCompetitor(ICompetitor competitor);
    }
}
