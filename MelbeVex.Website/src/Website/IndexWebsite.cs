/*
 * Builds the site's start page for the competition setting marked current. One session and a
 * rolled-back transaction wrap the lookup and the rendering of a fixed sequence of templates,
 * which are concatenated into the page body. The team standings table comes from the injected
 * competition website's builder and is included only for a club team event where scoring has
 * begun. CreateWebsite pairs the body with the index link name.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelbeVex.Website.Extension;
using MelbeVex.Website.Helper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using MelbeVex.Website.Models;

namespace MelbeVex.Website.Website
{
    public class IndexWebsite : IIndexWebsite
    {
        public ICompetitionInformationModelBuilder CompetitionInformationModelBuilder { get; set; }
        public ICompetitionWebsite CompetitionWebsite { get; set; }
        public ILinkGenerator LinkGenerator { get; set; }
        public IRazorTemplateService RazorTemplateService { get; set; }
        public ISessionManager SessionManager { get; set; }

        /// <summary>
        /// When no setting is marked current, the content is an empty string but the page name is
        /// still set.
        /// </summary>
        public async Task<WebsiteResult> CreateWebsite()
        {
            var websiteContent = await GetIndexWebsite();
            var websiteName = LinkGenerator.GetIndexLink();
            return new WebsiteResult
            {
                WebsiteName = websiteName,
                WebsiteContent = websiteContent
            };
        }

        /// <summary>
        /// Unlike the team results page, the year comes from the current clock rather than the
        /// competition start date, and IsStartSite is set.
        /// </summary>
        private static BeginWebsiteModel BuildBeginWebsiteModel(CompetitionSetting competitionSetting)
        {
            return new BeginWebsiteModel
            {
                Title = competitionSetting.GetName(),
                Year = DateTime.Now.Year.ToString(),
                Description = competitionSetting.GetName(),
                IsStartSite = true
            };
        }

        /// <summary>
        /// The footer stamp uses the local clock at render time.
        /// </summary>
        private static EndWebsiteModel BuildEndWebsiteModel()
        {
            var currentTime = DateTime.Now;
            return new EndWebsiteModel
            {
                Copyright = currentTime.Year.ToString(),
                LastUpdate = currentTime.ToWebsiteDateWithTime()
            };
        }

        private async Task<string> GetIndexWebsite()
        {
            string final;

            using (var session = SessionManager.GetSession())
            using (var tx = session.BeginTransaction())
            {
                // Lists every setting flagged current and takes the first. If several are flagged,
                // which one wins depends on the row order the query returns.
                var currentCompetitionSetting = session.QueryOver<CompetitionSetting>()
                    .Where(setting => setting.IsCurrent)
                    .List()
                    .FirstOrDefault();

                // Returns before any rendering. The using blocks dispose the transaction without
                // the explicit rollback.
                if (currentCompetitionSetting == null)
                    return "";

                var beginWebsiteModel = BuildBeginWebsiteModel(currentCompetitionSetting);
                var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", beginWebsiteModel);

                var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate", null);

                // information
                var competitionInformationModel = this.CompetitionInformationModelBuilder.BuildCompetitionInformationModel(currentCompetitionSetting);
                var competitionInformation = await RazorTemplateService.CompileAsync("CompetitionInformationTemplate", competitionInformationModel);
                
                // protocol
                if (competitionInformationModel.IsFinished)
                {
                    // The event protocol is appended to the information block only once the
                    // competition is finished, and it reuses the same model.
                    var eventProtocol = await RazorTemplateService.CompileAsync("EventProtocol", competitionInformationModel);
                    competitionInformation += eventProtocol;
                }

                // team results
                var teamCompetition = currentCompetitionSetting.GetTeamCompetition();
                var firstSegment = teamCompetition?.GetFirstSegmentOfCompetition();
                var isTeamCompetition = currentCompetitionSetting.CompetitionType == CompetitionType.ClubTeamEvent;

                string teamResults = string.Empty;
                // The team table needs a team competition with a first segment, some scoring done
                // in that segment, and the club team event type. Otherwise the block stays empty.
                if (teamCompetition != null && firstSegment != null && !firstSegment.NoOneHasScoringDone() && isTeamCompetition)
                {
                    var teamStandingsModel = CompetitionWebsite.BuildTeamStandingsModel(teamCompetition);
                    teamResults = await RazorTemplateService.CompileAsync("TeamResultsTemplate", teamStandingsModel);
                }


                var categoryTemplate = await RazorTemplateService.CompileAsync("ScheduleTableTemplate", competitionInformationModel);
                var timeSchedule = await RazorTemplateService.CompileAsync("TimeScheduleTemplate", competitionInformationModel);
                

                var endWebsiteModel = BuildEndWebsiteModel();
                var endWebsite = await RazorTemplateService.CompileAsync<EndWebsiteModel>("EndIndexWebsiteTemplate", endWebsiteModel);

                // The fragment order fixes the page layout: start, picture, information and
                // protocol, team table, schedule table, time schedule, end.
                final = string.Concat(beginWebsite, picture, competitionInformation, teamResults, categoryTemplate, timeSchedule, endWebsite);

                // Rolled back so nothing read or touched while rendering is committed.
                tx.Rollback();
            }

            return final;
        }
    }
}
