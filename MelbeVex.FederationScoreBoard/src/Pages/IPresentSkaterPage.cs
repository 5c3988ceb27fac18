/*
 * Builds PageData asynchronously for a segment and a starting-order number.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IPresentSkaterPage
    {
        Task<PageData> CreatePage(Segment segment, int startingOrder);
    }
}
