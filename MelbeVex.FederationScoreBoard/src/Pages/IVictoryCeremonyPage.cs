/*
 * Builds PageData asynchronously from a category name alone.
 */
using System.Threading.Tasks;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IVictoryCeremonyPage
    {
        Task<PageData> CreatePage(
            string categoryName);
    }
}
