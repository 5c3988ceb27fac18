namespace ServiceContracts.Website
{
    /// <summary>
    /// Builds every website of one competition event.
    /// </summary>
    public class CreateAllWebsitesRequest : Request
    {
        public int CompetitionEventId { get; set; }
    }

    /// <summary>
    /// Builds one website. WebsiteType picks the page; segment pages read SegmentId, category
    /// pages CategoryId, and index and team pages CompetitionEventId.
    /// </summary>
    public class CreateWebsiteRequest : Request
    {
        public int CategoryId { get; set; }
        public int CompetitionEventId { get; set; }
        public int SegmentId { get; set; }
        public WebsiteType WebsiteType { get; set; }
    }

    public class GetWebsiteCompetitionSettingsRequest : Request
    {
        public int CompetitionId { get; set; }
    }

    public class WebsiteCompetitionSettingsResponse : Response
    {
        public bool BiosLinkActivator { get; set; }
    }

    public class SaveWebsiteCompetitionSettingsRequest : Request
    {
        public bool BiosLinkActivator { get; set; }
        public int CompetitionId { get; set; }
    }

    public class WebsiteSettingsResponse : Response
    {
        public string WebsiteFolder { get; set; }
    }

    public class SaveWebsiteSettingsRequest : Request
    {
        public string WebsiteFolder { get; set; }
    }

    /// <summary>
    /// Echoes the saved folder and tells whether the service can write into it.
    /// </summary>
    public class SaveWebsiteSettingsResponse : Response
    {
        public bool IsRemoteFolderAccessible { get; set; }
        public string WebsiteFolder { get; set; }
    }
}
