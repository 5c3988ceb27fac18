/*
 * Builds PageData asynchronously for a segment and a competitor id; instances come from the pages
 * factory.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IFirstScoreFreePage
    {
        Task<PageData> CreatePage(Segment segment, int competitorId);
    }
}
