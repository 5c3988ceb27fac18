using Microsoft.AspNet.SignalR.Client;

namespace ServiceContracts
{
    public interface IServiceFactory
    {
        /// <summary>
        /// gets the accreditation hub used to communicate with the accreditation service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetAccreditationHub();

        /// <summary>
        /// gets the additional names hub used to communicate with the additional names service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetAdditionalNamesHub();

        /// <summary>
        /// gets the backup hub, used to backup/restore the database
        /// </summary>
        /// <returns></returns>
        IHubProxy GetBackupConfigurationHub();

        /// <summary>
        /// gets the club hub used to communicate with the club service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetClubHub();

        /// <summary>
        /// gets the coach hub used to communicate with the coach service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetCoachesHub();

        /// <summary>
        /// gets the competition hub used to communicate with the competition service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetCompetitionHub();

        /// <summary>
        /// gets the competition only hub used to communicate with the competition only service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetCompetitionOnlyHub();

        /// <summary>
        /// gets the couple hub used to communicate with the couple service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetCoupleHub();

        /// <summary>
        /// gets the csv hub used to communicate with the csv service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetCsvHub();

        /// <summary>
        /// gets the database hub used to communicate with the database service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetDatabaseHub();

        /// <summary>
        /// gets the expert legacy hub used to communicate with the expert legacy service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetExpertLegacyHub();

        /// <summary>
        /// gets the hovtp hub used to communicate with the hovtp service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetHovtpHub();

        /// <summary>
        /// gets the isu calculation fs legacy hub used to communicate with the isu calculation fs legacy service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetIsuCalcFsLegacyHub();

        /// <summary>
        /// gets the judges inputs hub used to communicate with the judges inputs service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetJudgesInputHub();

        /// <summary>
        /// gets the led hub used to communicate with the led service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetLedHub();

        /// <summary>
        /// gets the live hub used to communicate with the live service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetLiveHub();

        /// <summary>
        /// gets the odf export hub used to communicate with the odf export service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetOdfExportHub();

        /// <summary>
        /// gets the odf hub used to communicate with the odf service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetOdfHub();

        /// <summary>
        /// gets the odf import hub used to communicate with the odf import service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetOdfImportHub();

        /// <summary>
        /// gets the olympic broadcast service hub used to communicate with the olympic broadcast data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetOlympicBroadcastServiceHub();

        /// <summary>
        /// gets the osis hub used to communicate with the osis service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetOsisHub();

        /// <summary>
        /// gets the parameter hub used to communicate with the parameter service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetParameterHub();

        /// <summary>
        /// gets the people hub used to communicate with the people service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetPeopleHub();

        /// <summary>
        /// gets the performance details hub used to communicate with the performance details service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetPerformanceDetailsHub();

        /// <summary>
        /// gets the print hub used to communicate with the print service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetPrintHub();

        /// <summary>
        /// gets the result clearer hub used to communicate with the result clearer service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetResultClearerHub();

        /// <summary>
        /// gets the run segment hub used to communicate with the run segment service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetRunSegmentHub();

        /// <summary>
        /// gets the score board control hub used to communicate with the score board control service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetScoreBoardControlHub();

        /// <summary>
        /// gets the score board settings hub used to communicate with the score board settings service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetScoreBoardSettingsHub();

        /// <summary>
        /// gets the scoring interface hub used to communicate with the scoring interface service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetScoringInterfaceHub();

        /// <summary>
        /// gets the segment hub used to communicate with the segment service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetSegmentHub();

        /// <summary>
        /// gets the settings hub used to communicate with the settings service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetSettingsHub();

        /// <summary>
        /// gets the skating archive hub which lets you view past show performances.
        /// </summary>
        /// <returns></returns>
        IHubProxy GetSkatingArchiveHub();

        /// <summary>
        /// gets the statistic hub, used to generate statistics
        /// </summary>
        /// <returns></returns>
        IHubProxy GetStatisticHub();

        /// <summary>
        /// Gets the synchronized team hub used to communicate with the synchronized team service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetSynchronizedTeamHub();

        /// <summary>
        /// gets the team hub used to communicate with the team service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTeamHub();

        /// <summary>
        /// gets the technical panel hub used to communicate with the technical panel service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTechnicalPanelHub();

        /// <summary>
        /// gets the television control hub used to communicate with the television control service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTelevisionControlHub();

        /// <summary>
        /// gets the text output hub used to communicate with the text output service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTextOutputHub();

        /// <summary>
        /// gets the time schedule hub used to communicate with the time schedule service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTimeScheduleHub();

        /// <summary>
        /// gets the timing scoring feed hub used to communicate with the timing scoring feed service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetTimingScoringFeedHub();

        /// <summary>
        /// gets the university names hub used to communicate with the university names service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetUniversityNamesHub();

        /// <summary>
        /// gets the validation hub used to communicate with the validation service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetValidationHub();

        /// <summary>
        /// gets the website hub used to communicate with the website service and data
        /// </summary>
        /// <returns></returns>
        IHubProxy GetWebsiteHub();
    }
}
