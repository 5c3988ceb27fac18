namespace MelbeVex.Ui.Website
{
    /// <summary>
    /// Names of the website hub methods; the view models pass them to Invoke through nameof, so
    /// each member must match the server method exactly.
    /// </summary>
    public enum WebsiteHubCommands
    {
        CreateAllWebsites,
        CreateWebsite,
        GetWebsiteCompetitionSettings,
        GetWebsiteSettings,
        SaveWebsiteCompetitionSettings,
        SaveWebsiteSettings
    }
}
