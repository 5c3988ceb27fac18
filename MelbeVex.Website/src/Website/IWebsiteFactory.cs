/*
 * Windsor typed factory: each Get method passes a WebsiteType that CategoryWebsiteSelector maps to
 * a named component. Each instance obtained is handed back through the matching Dispose overload
 * so the container can release it.
 */
using ServiceContracts.Website;

namespace MelbeVex.Website.Website;

public interface IWebsiteFactory
{
    void Dispose(IIndexWebsite creator);
    void Dispose(ICategoryWebsite creator);
    void Dispose(ISegmentWebsite creator);
    void Dispose(ICompetitionWebsite creator);
    ICategoryWebsite GetCategoryWebsite(WebsiteType websiteType);
    IIndexWebsite GetIndexWebsite(WebsiteType websiteType);
    ISegmentWebsite GetSegmentWebsite(WebsiteType websiteType);
    ICompetitionWebsite GetCompetitionWebsite(WebsiteType websiteType);
}
