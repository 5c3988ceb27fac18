/*
 * Contract for an input-free PageData builder, obtained with GetIndexPage and returned through
 * Dispose.
 */
using System.Threading.Tasks;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IIndexPage
    {
        Task<PageData> CreatePage();
    }
}
