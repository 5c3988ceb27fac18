namespace MelbeVex.Ui.Print
{
    /// <summary>
    /// Names of the competition hub methods the print view models call through nameof; each
    /// member must match the server method exactly.
    /// </summary>
    public enum CompetitionHubMethods
    {
        GetCompetitionList,
        GetCompetitionSettings,
        GetStartList
    }
}
