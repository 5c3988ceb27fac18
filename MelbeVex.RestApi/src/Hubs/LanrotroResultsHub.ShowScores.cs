using System.Threading.Tasks;
using ServiceContracts.Lanrotro;

namespace MelbeVex.RestApi.Hubs
{
    public partial class LanrotroResultsHub
    {
        /// <summary>
        /// Called by LanrotroResultsUploadListener once a segment's scores are shown: sends that
        /// segment's results to the federation as SendSegmentResults does.
        /// </summary>
        public Task<SendSegmentResultsResponse> UploadResultsAfterShowScoresAsync(int segmentId)
        {
            return SendSegmentResults(new SendSegmentResultsRequest { SegmentId = segmentId });
        }
    }
}
