/*
 * Builds the page for one segment id asynchronously and yields a WebsiteResult.
 */
using System.Threading.Tasks;

namespace MelbeVex.Website.Website;

public interface ISegmentWebsite
{
    Task<WebsiteResult> CreateSegmentWebsite(int segmentId);
}
