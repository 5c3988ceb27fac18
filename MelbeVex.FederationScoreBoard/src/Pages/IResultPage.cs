/*
 * Builds PageData asynchronously for a segment and a competitor id.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IResultPage
    {
        Task<PageData> CreatePage(Segment segment, int competitorId);
    }
}
