/*
 * Builds the HTML scoreboard page that lists one warm-up group of a segment. It computes the
 * segment's time schedule through a calculator taken from and returned to a factory. It keeps only
 * the competitor entries of the requested group. Each entry becomes a row with start number, long
 * scoreboard name, NOC and club fields, and the rows are rendered through the
 * "WarmupGroupTemplate" Razor template.
 */
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.RazorEngine.Services;
using System.Linq;
using System.Threading.Tasks;
using WarmupGroupModel = MelbeVex.FederationScoreBoard.Models.WarmupGroupModel;

namespace MelbeVex.FederationScoreBoard.Pages
{
    public class WarmupGroupPage : IWarmupGroupPage
    {
        /// <summary>
        /// The three services are public settable properties, so they are filled by property
        /// injection rather than through a constructor.
        /// </summary>
        public IOutputNames OutputNames { get; set; }

        public IRazorTemplateService RazorTemplateService { get; set; }

        public ISegmentScheduleCalcFactory SegmentScheduleCalcFactory { get; set; }

        public async Task<PageData> CreatePage(Segment segment, int warmupGroupNumber)
        {
            var pageData = new PageData();
            var setting = segment.ParentCategory.ParentEvent.CompetitionSetting;

            // The calculator is handed back to the factory as soon as the schedule exists, since
            // only the schedule is used after this.
            var scCalculator = SegmentScheduleCalcFactory.Create();
            var schedule = scCalculator.CreateTimeSchedule(segment);
            SegmentScheduleCalcFactory.Dispose(scCalculator);

            // Keeps only competitor entries in the requested warm-up group, so other entry types
            // in the same group are dropped.
            var filteredTimes = schedule.Times.Where(t => t.WarmupGroup.Equals(warmupGroupNumber) && (t.Type == TimeEntry.Types.Competitor)).ToList();

            var model = new WarmupGroupModel
            {
                WarmupGroup = filteredTimes.Select(entry => new TimeEntryModel
                {
                    StartNumber = entry.CompetitorResult.HasIrm() == false
                            ? entry.CompetitorResult.StartNumber.ToScbRank() + "."
                            : OutputNames.GetInvalidResultMarkName(entry.CompetitorResult.Status, OutputDescriptionType.NoBlank),
                    Name = entry.CompetitorResult.Entry.Competitor.SCBName(),
                    Noc = entry.CompetitorResult.Entry.Competitor.GetNocCode(),
                    Club = entry.CompetitorResult.Entry.Competitor.GetClubShort(),
                    ClubName = entry.CompetitorResult.Entry.Competitor.GetClub(),
                    ClubName2 = entry.CompetitorResult.Entry.Competitor.GetClub2()
                }).ToList(),
                ShowNation = setting.PdfShowNation,
                ShowClub = setting.PdfShowClub
            };

            // The rendered HTML becomes the page content under the fixed file name "scb.htm",
            // whatever the group number.
            var body = await RazorTemplateService.CompileAsync("WarmupGroupTemplate", model);
            pageData.Content = body;
            pageData.Name = "scb.htm";

            return pageData;
        }
    }
}
