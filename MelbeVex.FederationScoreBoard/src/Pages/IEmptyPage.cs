/*
 * Contract for an input-free PageData builder, obtained through the factory's GetEmptyPage.
 */
using System.Threading.Tasks;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IEmptyPage
    {
        Task<PageData> CreatePage();
    }
}
