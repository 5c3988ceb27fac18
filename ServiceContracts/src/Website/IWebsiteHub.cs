/*
 * Creates websites one at a time or all at once, and reads and saves global and per-competition
 * website settings; WebsiteType lists the page kinds.
 */
using System.ComponentModel;

namespace ServiceContracts.Website
{
    public interface IWebsiteHub
    {
        Response CreateAllWebsites(CreateAllWebsitesRequest request);
        Response CreateWebsite(CreateWebsiteRequest request);
        WebsiteCompetitionSettingsResponse GetWebsiteCompetitionSettings(GetWebsiteCompetitionSettingsRequest request);
        WebsiteSettingsResponse GetWebsiteSettings(Request request);
        Response SaveWebsiteCompetitionSettings(SaveWebsiteCompetitionSettingsRequest request);
        SaveWebsiteSettingsResponse SaveWebsiteSettings(SaveWebsiteSettingsRequest request);
    }

    /// <summary>
    /// Numbered implicitly from Index at 0; only the first six members carry Description texts, so
    /// lookups for the five StartList members find no Description attribute.
    /// </summary>
    public enum WebsiteType
    {
        [Description("Index")]
        Index,
        [Description("Segment Officials")]
        SegmentOfficials,
        [Description("Segment Results")]
        SegmentResults,
        [Description("Category Entries")]
        CategoryEntries,
        [Description("Category Results")]
        CategoryResults,
        [Description("Team Results")]
        TeamResults,
        StartListOverall,
        StartListCategoryStatic,
        StartListCategoryLive,
        StartListSegmentRegistered,
        StartListSegmentLineup
    }
}
