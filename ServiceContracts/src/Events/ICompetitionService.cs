/*
 * Lists, reads, saves and deletes competitions, and reads or saves branding and competition
 * settings; InitBackend takes its own request and response types.
 */
using ServiceContracts.Events;
using ServiceContracts.Events.Entries;
using ServiceContracts.Settings;

namespace ServiceContracts.Events
{
    public interface ICompetitionService
    {
        Response DeleteCompetition(DeleteEventRequest request);

        /// <summary>
        /// The reads of branding and competition settings take a plain Request, and saving branding
        /// returns the same response type as reading it.
        /// </summary>
        BrandingSettingsResponse GetBrandingSettings(Request request);

        GetCompetitionDetailsResponse GetCompetitionDetailsById(GetCompetitionDetailsRequest request);

        GetCompetitionListResponse GetCompetitionList(GetCompetitionListRequest request);

        GetCompetitionSettingsResponse GetCompetitionSettings(Request request);

        SetInitBackendResponse InitBackend(SetInitBackendRequest request);

        BrandingSettingsResponse SaveBrandingSettings(BrandingSettingsRequest request);

        SaveEventResponse SaveCompetition(SaveEventRequest request);
    }
}
