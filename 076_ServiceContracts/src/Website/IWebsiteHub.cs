using System.ComponentModel;

namespace ServiceContracts.Website
{
    /// <summary>
    /// Builds and configures the generated result websites.
    /// </summary>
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
    /// Members carry implicit values from zero in order; the Description text is the display label.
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
        // Names the website service (039) and its factory selector use for the pages above.
        Judge = SegmentOfficials,
        SegmentOfficial = SegmentOfficials,
        SegmentResult = SegmentResults,
        CompetitionEntries = CategoryEntries,
        Entries = CategoryEntries,
        CategoryResult = CategoryResults,
        Results = CategoryResults,
        // Pages of the federation website (004) and the start list pages of the client (062).
        Overview = 6,
        TeamOverview,
        Livestream,
        SkaterPresentation,
        Team,
        StartListOverall,
        StartListCategoryStatic,
        StartListCategoryLive,
        StartListSegmentRegistered,
        StartListSegmentLineup
    }
}
