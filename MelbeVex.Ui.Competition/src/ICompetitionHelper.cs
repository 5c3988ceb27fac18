/*
 * Contract whose one method asynchronously returns a Level for a given competition id.
 */
using System.Threading.Tasks;
using ServiceContracts.Events.Categories;

namespace MelbeVex.Ui.Competition
{
    public interface ICompetitionHelper
    {
        Task<Level> SetCategoryLevel(int competitionId);
    }
}
