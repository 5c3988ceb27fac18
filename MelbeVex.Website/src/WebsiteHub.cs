/*
 * Exposes the website operations to SignalR clients. The AuthorizeClients attribute restricts the
 * hub to the "FullAccess" client group. Each hub method passes its request straight to the
 * injected WebsiteService and returns that service's response unchanged, so all creation and
 * settings logic lives in the service.
 */
namespace MelbeVex.Website;

using MelbeVex.Infrastructure;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Website;
using Website;
using Request = ServiceContracts.Request;
using Response = ServiceContracts.Response;

[AuthorizeClients(Clients = "FullAccess")]
public class WebsiteHub : Hub, IWebsiteHub
{
    /// <summary>
    /// The service is supplied through the constructor, so the hub keeps no state of its own beyond
    /// this reference.
    /// </summary>
    private readonly WebsiteService websiteService;

    public WebsiteHub(WebsiteService websiteService)
    {
        this.websiteService = websiteService;
    }

    public Response CreateAllWebsites(CreateAllWebsitesRequest request)
    {
        return websiteService.CreateAllWebsites(request);
    }

    public Response CreateWebsite(CreateWebsiteRequest request)
    {
        return websiteService.CreateWebsite(request);
    }

    public WebsiteCompetitionSettingsResponse GetWebsiteCompetitionSettings(
        GetWebsiteCompetitionSettingsRequest request)
    {
        return websiteService.GetWebsiteCompetitionSettings(request);
    }

    public WebsiteSettingsResponse GetWebsiteSettings(Request request)
    {
        return websiteService.GetWebsiteSettings(request);
    }

    public Response SaveWebsiteCompetitionSettings(SaveWebsiteCompetitionSettingsRequest request)
    {
        return websiteService.SaveWebsiteCompetitionSettings(request);
    }

    public SaveWebsiteSettingsResponse SaveWebsiteSettings(SaveWebsiteSettingsRequest request)
    {
        return websiteService.SaveWebsiteSettings(request);
    }
}
