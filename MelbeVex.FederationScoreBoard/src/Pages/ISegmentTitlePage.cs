/*
 * Builds PageData asynchronously from a single segment.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public interface ISegmentTitlePage
    {
        Task<PageData> CreatePage(Segment segment);
    }
}
