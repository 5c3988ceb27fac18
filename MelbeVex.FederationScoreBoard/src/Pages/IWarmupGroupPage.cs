/*
 * Builds PageData asynchronously for a segment and a warm-up group number.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface IWarmupGroupPage
    {
        Task<PageData> CreatePage(Segment segment, int warmupGroupNumber);
    }
}
