/*
 * Hands out hub proxies, with one getter per known hub plus GetOrCreate for any name, and exposes
 * a single connection state built on the SignalR client's HubConnectionState, with an event raised
 * when that state changes.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Collections.Generic;

namespace ServiceContracts.SignalR
{
    public interface IServiceFactory
    {
        /// <summary>
        /// One state standing for all proxies; HubConnectionState has Disconnected, Connected,
        /// Connecting and Reconnecting values.
        /// </summary>
        HubConnectionState CombinedState { get; }

        event EventHandler CombinedConnectionStateChanged;

        /// <summary>
        /// Each getter returns an IHubProxy, so callers work through Invoke and On rather than
        /// typed hub interfaces such as ILanrotroHub.
        /// </summary>
        IHubProxy GetAccreditationHub();
        IHubProxy GetAdditionalNamesHub();
        IList<string> GetAvailableHubNames();
        IHubProxy GetBackupConfigurationHub();
        IHubProxy GetClubHub();
        IHubProxy GetCoachesHub();
        IHubProxy GetCompetitionHub();
        IHubProxy GetCompetitionOnlyHub();
        IHubProxy GetCoupleHub();
        IHubProxy GetCsvHub();
        IHubProxy GetDatabaseHub();
        IHubProxy GetExpertLegacyHub();
        IHubProxy GetHovtpHub();
        IHubProxy GetIsuCalcFsLegacyHub();
        IHubProxy GetJudgesInputHub();
        IHubProxy GetLedHub();
        IHubProxy GetLiveHub();
        IHubProxy GetOdfExportHub();
        IHubProxy GetOdfHub();
        IHubProxy GetOdfImportHub();
        IHubProxy GetOlympicBroadcastServiceHub();
        /// <summary>
        /// Takes a hub name as a string, so a hub without its own getter can still be reached; what
        /// happens for an unknown name is up to the implementer.
        /// </summary>
        IHubProxy GetOrCreate(string hubName);
        IHubProxy GetOsisHub();
        IHubProxy GetParameterHub();
        IHubProxy GetPeopleHub();
        IHubProxy GetPerformanceDetailsHub();
        IHubProxy GetPrintHub();
        IHubProxy GetResultClearerHub();
        IHubProxy GetRunSegmentHub();
        IHubProxy GetScoreBoardControlHub();
        IHubProxy GetScoreBoardSettingsHub();
        IHubProxy GetScoringInterfaceHub();
        IHubProxy GetSegmentHub();
        IHubProxy GetSettingsHub();
        IHubProxy GetSkatingArchiveHub();
        IHubProxy GetStatisticHub();
        IHubProxy GetSynchronizedTeamHub();
        IHubProxy GetTeamHub();
        IHubProxy GetTechnicalPanelHub();
        IHubProxy GetTelevisionControlHub();
        IHubProxy GetTextOutputHub();
        IHubProxy GetTimeScheduleHub();
        IHubProxy GetTimingScoringFeedHub();
        IHubProxy GetUniversityNamesHub();
        IHubProxy GetLanrotroHub();
        IHubProxy GetValidationHub();
        IHubProxy GetWebsiteHub();
    }
}
