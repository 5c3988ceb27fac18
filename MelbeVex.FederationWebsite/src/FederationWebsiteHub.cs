/*
 * Exposes a SignalR hub that reads and saves website settings. The folder location is kept in
 * application settings through ConfigurationHelper. The per-competition bios link flag is stored
 * on the competition's settings through NHibernate sessions from SessionManager. Saving the folder
 * writes and persists the setting first, then CheckFolderPermissions reports whether the folder
 * exists and has an access rule granting write rights. Both helper properties are set from outside
 * and must be in place before any method that uses them is called.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Website;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using NHibernate.Linq;
using ServiceContracts;
using ServiceContracts.Website;

namespace MelbeVex.FederationWebsite
{
  [AuthorizeClients(Clients = "FullAccess")]
  [HubName("FederationWebsiteHub")]
  public class FederationWebsiteHub : Hub, IWebsiteHub
  {
    /// <summary>
    /// Key under which the website folder path is read and written in application settings, shared
    /// by GetWebsiteSettings and SaveWebsiteSettings.
    /// </summary>
    private const string WEBSITE_FOLDER_LOCATION = "WebsiteFolderLocation";
    public IConfigurationHelper ConfigurationHelper { get; set; }
    public ISessionManager SessionManager { get; set; }

    public Response CreateAllWebsites(CreateAllWebsitesRequest request)
    {
      return new Response();
    }

    public Response CreateWebsite(CreateWebsiteRequest request)
    {
      var website = request.WebsiteType;
      return new Response();
    }

    public WebsiteCompetitionSettingsResponse GetWebsiteCompetitionSettings(
      GetWebsiteCompetitionSettingsRequest request)
    {
      var response = new WebsiteCompetitionSettingsResponse();
      using (var session = SessionManager.GetSession())
      using (var transaction = session.BeginTransaction())
      {
        // Load returns an NHibernate proxy, so an unknown id surfaces as an exception only when
        // the competition's properties are first read on the next line.
        var competition = session.Load<CompetitionEvent>(request.CompetitionId);
        // A competition with no website settings yet reports false instead of failing.
        response.BiosLinkActivator = competition.CompetitionSetting.Website?.BiosLinkActivator ?? false;
        // Nothing is changed here, so the transaction is rolled back instead of committed.
        transaction.Rollback();
      }
      return response;
    }

    public WebsiteSettingsResponse GetWebsiteSettings(Request request)
    {
      return new WebsiteSettingsResponse
      {
        WebsiteFolder = ConfigurationHelper.GetAppSettings(WEBSITE_FOLDER_LOCATION)
      };
    }

    public Response SaveWebsiteCompetitionSettings(SaveWebsiteCompetitionSettingsRequest request)
    {
      using (var session = SessionManager.GetSession())
      using (var transaction = session.BeginTransaction())
      {
        var competition = session.Load<CompetitionEvent>(request.CompetitionId);
        // The website settings object is created on first save and linked to the competition
        // setting, so later reads of BiosLinkActivator find it.
        if (competition.CompetitionSetting.Website == null)
        {
          competition.CompetitionSetting.Website = new WebsiteCompetition(competition.CompetitionSetting);
        }
        competition.CompetitionSetting.Website.BiosLinkActivator = request.BiosLinkActivator;
        // Commit flushes the new or changed website settings to the database.
        transaction.Commit();
      }
      return new Response();
    }

    public SaveWebsiteSettingsResponse SaveWebsiteSettings(SaveWebsiteSettingsRequest request)
    {
      // The setting is saved before the check, so a folder that turns out missing or inaccessible
      // is still stored, and the response then carries the error.
      ConfigurationHelper.ChangeAppSettings(WEBSITE_FOLDER_LOCATION, request.WebsiteFolder);
      ConfigurationHelper.Save();
      return CheckFolderPermissions(request.WebsiteFolder, FileSystemRights.Write);
    }

    /// <summary>
    /// The response starts out accessible. A missing folder, access rules that grant no matching
    /// right, or any exception while the access rules are read, marks it not accessible and adds
    /// an error message.
    /// </summary>
    public static SaveWebsiteSettingsResponse CheckFolderPermissions(string directoryPath, FileSystemRights accessType)
    {
      var response = new SaveWebsiteSettingsResponse
      {
        WebsiteFolder = directoryPath,
        IsRemoteFolderAccessible = true
      };

      var info = new DirectoryInfo(directoryPath);
      if (!info.Exists)
      {
        response.IsRemoteFolderAccessible = false;
        response.ErrorMessage = "Folder not exists!";
        return response;
      }

      try
      {
        // Reads both explicit and inherited rules, with identities resolved to account names.
        var usersAccess = Directory.GetAccessControl(directoryPath)
          .GetAccessRules(true, true, typeof(NTAccount));
        var hasAllow = false;
        foreach (FileSystemAccessRule rule in usersAccess)
        {
          // Any overlap of bits counts: Write combines several rights, so a rule granting only
          // WriteData already matches. The loop keeps going after a match, but the result stays
          // true.
          if ((rule.FileSystemRights & accessType) > 0 && rule.AccessControlType == AccessControlType.Allow)
          {
            hasAllow = true;
          }
        }
        response.IsRemoteFolderAccessible = hasAllow;
        if (!response.IsRemoteFolderAccessible)
        {
          response.ErrorMessage = "No permissions to write into specified folder.";
        }
      }
      catch (Exception)
      {
        response.ErrorMessage = "No permissions to write into specified folder.";
        response.IsRemoteFolderAccessible = false;
      }

      return response;
    }
  }
}
