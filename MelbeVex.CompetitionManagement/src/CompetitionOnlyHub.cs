/*
 * Serves competition-wide data to clients through a SignalR hub: listing, reading, saving and
 * deleting competitions, branding settings and backend start-up flags. Read methods open a session
 * and a transaction, map domain entities to DTOs with AutoMapper, then roll the transaction back.
 * Reading the settings list and saving a competition also refresh shared caches from the
 * competition setting flagged as current. Starting the backend reads two configuration values and
 * publishes each one as an event only when it parses as a boolean.
 */
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.CompetitionManagement.Services.Competition;
using MelbeVex.CompetitionManagement.Settings;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.Common.Validator;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Event.Connections;
using MelbeVex.Infrastructure.Event.Results;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Parameter;
using ServiceContracts.Settings;
using Microsoft.AspNetCore.SignalR;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Parameter;

namespace MelbeVex.CompetitionManagement;

[AuthorizeClients(Clients = AuthorizeClientsAttribute.FULL_ACCESS)]
public class CompetitionOnlyHub : Hub, ICompetitionService
{
    /// <summary>
    /// Configuration key whose boolean value switches test mode; InitBackend reads it alongside the
    /// IsMain key.
    /// </summary>
    private const string TEST_MODE_PATH = "FsManagerTest";

    #region IoC properties and methods

    /// <summary>
    /// All collaborators are assigned by property injection; the session manager and mapper are
    /// used directly here, while save and delete work is handed to helpers.
    /// </summary>
    public IBrandingSettings BrandingSettings { get; set; }
    public ICompetitionPropertiesCache CompetitionPropertiesCache { get; set; }
    public IConfigurationHelper ConfigurationHelper { get; set; }
    public DeleteCompetitionHelper DeleteCompetitionHelper { get; set; }
    public IEventAggregator EventAggregator { get; set; }
    public IMapper Mapper { get; set; }
    public SaveCompetitionHelper SaveCompetitionHelper { get; set; }
    public IScoreboardLengthCache ScoreboardLengthCache { get; set; }
    public ISessionManager SessionManager { get; set; }
    public ISetupManager SetupManager { get; set; }
    public IValidationManager ValidationManager { get; set; }
    #endregion

    public Response DeleteCompetition(DeleteEventRequest request)
    {
        return DeleteCompetitionHelper.DeleteEvent(request);
    }
    
    public BrandingSettingsResponse GetBrandingSettings(Request request)
    {
        return BrandingSettings.GetBrandingSettings();
    }

    public GetCompetitionDetailsResponse GetCompetitionDetailsById(GetCompetitionDetailsRequest request)
    {
        var response = new GetCompetitionDetailsResponse();
        // Each read opens its own session and transaction, and both are disposed by the using
        // blocks even if mapping throws.
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // The request id must name an existing event, because its settings are read on the
                // next line without a null check.
                var competitionEvent = session.Get<CompetitionEvent>(request.Competition.Id);
                var competitionSettings = competitionEvent.CompetitionSetting;
                response.Competition = Mapper.Map<CompetitionDetailsDto>(competitionEvent);
                // Custom validations and setups are global lists, not filtered by this
                // competition, and are attached beside the mapped details.
                var customValidations = ValidationManager.GetCustomValidations();
                var customSetups = SetupManager.GetCustomSetups();
                response.CompetitionParameter = new CompetitionParameterDto
                {
                    CustomValidations = customValidations,
                    CustomSetups = customSetups
                };
                // Custom levels depend on both the event's custom setup name and the season of its
                // competition setting, so the same setup name can give different levels in
                // different seasons.
                response.Competition.CustomLevels = SetupManager.GetCustomLevels(competitionEvent.CustomSetupName, competitionSettings.Season);
                // Rolling back ends the read-only transaction without writing anything to the
                // store.
                transaction.Rollback();
            }

        }
        return response;
    }

    public GetCompetitionListResponse GetCompetitionList(GetCompetitionListRequest request)
    {
        var response = new GetCompetitionListResponse { Competitions = new List<CompetitionDto>() };
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // Only the settings id is used to filter the events, and custom levels for every
                // event in the list use that settings' season.
                var competitionSettings = session.Load<CompetitionSetting>(request.SettingsId);
                var competitionEvents = session.QueryOver<CompetitionEvent>().Where(x => x.CompetitionSetting.Id == competitionSettings.Id).List();

                foreach (var competitionEvent in competitionEvents)
                {
                    var competitionDto = Mapper.Map<CompetitionDto>(competitionEvent);
                    competitionDto.CustomLevels = SetupManager.GetCustomLevels(competitionEvent.CustomSetupName, competitionSettings.Season);
                    response.Competitions.Add(competitionDto);
                }

                transaction.Rollback();
            }
        }
        return response;
    }

    public GetCompetitionSettingsResponse GetCompetitionSettings(Request request)
    {
        var response = new GetCompetitionSettingsResponse { Settings = new List<CompetitionSettingsDto>() };
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var competitions = session.QueryOver<CompetitionSetting>().List();
                foreach (var competitionSettings in competitions)
                {
                    // All events of the setting are loaded and the first non-team event is picked
                    // in memory; when a setting has only team events, DisplayName stays null.
                    var competitionEvent = session.QueryOver<CompetitionEvent>().Where(x => x.CompetitionSetting.Id == competitionSettings.Id).List().FirstOrDefault(e => e.IsTeamCompetition == false);

                    response.Settings.Add(new CompetitionSettingsDto
                    {
                        SettingsId = new Identifier {Id =competitionSettings.Id},
                        OdfCompetitionCode = competitionSettings.Odf?.CompetitionCode,
                        IsCurrent = competitionSettings.IsCurrent,
                        CompetitionType = Mapper.Map<ServiceContracts.Events.CompetitionType>(competitionSettings.CompetitionType),
                        DisplayName = competitionEvent?.Name,
                        Season = Mapper.Map<ServiceContracts.Events.Season>(competitionSettings.Season),
                        AdditionalLanguage = Mapper.Map<ServiceContracts.Events.AdditionalLanguage>(competitionSettings.AdditionalLanguage),
                    });
                }

                // Scoreboard lengths come only from the first settings row returned; if that row
                // has no scoreboard, the cached lengths are left as they were.
                var firstSettings = competitions.FirstOrDefault();
                if (firstSettings?.Scoreboard != null)
                {
                    var scoreboardLengths = new ScoreboardLengthDto
                    {
                        ShortLength = Convert.ToInt32(firstSettings.Scoreboard.ScoreboardLengthShort),
                        MediumLength = Convert.ToInt32(firstSettings.Scoreboard.ScoreboardLengthMedium),
                        LongLength = Convert.ToInt32(firstSettings.Scoreboard.ScoreboardLengthLong)
                    };
                    ScoreboardLengthCache.SetLengthScoreboardNames(scoreboardLengths);
                }

                // Cache flags come from the setting marked IsCurrent, which may differ from the
                // first row used for scoreboard lengths; with no current setting the cache keeps
                // its old values.
                var currentSetting = session.QueryOver<CompetitionSetting>().Where(x => x.IsCurrent).List().FirstOrDefault();

                if (currentSetting != null)
                {
                    // Olympic mode is on exactly when the current setting's competition type is
                    // OlympicWinterGames.
                    CompetitionPropertiesCache.IsOlympicMode = currentSetting.CompetitionType == Infrastructure.DomainModel.Competition.CompetitionType.OlympicWinterGames;
                    CompetitionPropertiesCache.IsMultiSportMode = currentSetting.IsMultiSportCompetition();
                    CompetitionPropertiesCache.SwapAsianNamesForTv = currentSetting.SwapAsianNamesForTv;
                    CompetitionPropertiesCache.AdditionalLanguage = currentSetting.AdditionalLanguage;
                }

                transaction.Rollback();
            }

        }
        return response;
    }

    public SetInitBackendResponse InitBackend(SetInitBackendRequest request)
    {
        // For example, IsMain set to "true" or "False" publishes true or false, while a missing,
        // empty or non-boolean value such as "yes" publishes nothing and leaves the main/backup
        // state alone.
        var main = ConfigurationHelper.GetAppSettings("IsMain");
        if (!string.IsNullOrEmpty(main) && bool.TryParse(main, out var isMain))
        {
            EventAggregator.GetEvent<MainBackupChanged>().Publish(isMain);
        }

        var testMode = ConfigurationHelper.GetAppSettings(TEST_MODE_PATH);
        // Test mode follows the same rule: only a value that parses as a boolean raises
        // TestModeChanged.
        if (!string.IsNullOrEmpty(testMode) && bool.TryParse(testMode, out var configValue))
        {
            EventAggregator.GetEvent<TestModeChanged>().Publish(new TestModeStatus { IsTestMode = configValue});
        }

        return new SetInitBackendResponse();
    }

    public BrandingSettingsResponse SaveBrandingSettings(BrandingSettingsRequest request)
    {
        return BrandingSettings.SaveBrandingSettings(request);
    }

    public SaveEventResponse SaveCompetition(SaveEventRequest request)
    {
        // The save runs before the cache refresh, so the refresh reads the current setting as it
        // stands once the helper returns.
        var response = SaveCompetitionHelper.SaveEvent(request);

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // After saving, only the multi-sport and Asian-name-swap flags are refreshed;
                // Olympic mode and additional language stay as GetCompetitionSettings last set
                // them.
                var competitions = session.QueryOver<CompetitionSetting>().Where(x => x.IsCurrent).List();
                
                var currentSetting = competitions.FirstOrDefault();

                if (currentSetting != null)
                {
                    CompetitionPropertiesCache.IsMultiSportMode = currentSetting.IsMultiSportCompetition();
                    CompetitionPropertiesCache.SwapAsianNamesForTv = currentSetting.SwapAsianNamesForTv;
                }

                transaction.Rollback();
            }

        }

        return response;
    }
    
}
