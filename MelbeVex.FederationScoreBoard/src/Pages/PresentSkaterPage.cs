/*
 * Builds the scoreboard page that introduces the skater about to perform in a segment. It finds
 * the competitor result whose start number equals the requested starting order and fills a
 * PresentSkaterModel from that competitor, the category and the event's competition settings. When
 * there is a preceding segment, it adds the rank and score from that segment. It then renders the
 * model through the "PresentSkaterTemplate" Razor template into a PageData named scb.htm.
 */
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.RazorEngine.Services;
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Models;

namespace MelbeVex.FederationScoreBoard.Pages;

public class PresentSkaterPage : IPresentSkaterPage
{
    public IMapper Mapper { get; set; }
    public IRazorTemplateService RazorTemplateService { get; set; }
    public ISegmentRankingCalc SegmentRankingCalc { get; set; }

    public async Task<PageData> CreatePage(Segment segment, int startingOrder)
    {
        var result = new PageData();

        // The lookup goes by start number, not by list position. When nothing matches, cr and c
        // stay null, so every competitor field below is null and StartNumber falls back to 0.
        var cr = segment.CompetitorResults.FirstOrDefault(r => r.StartNumber.Equals(startingOrder));
        var c = cr?.Entry.Competitor;
        var category = segment.ParentCategory;
        var compSetting = category.ParentEvent.CompetitionSetting;
        var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(category.Type);
        // HasSeasonsBest uses a lifted comparison: a missing Statistic gives null, which compares
        // as false, so only a season best above zero counts. Music is taken from the short program
        // set when the segment is short, otherwise from the free set.
        var presentSkaterModel = new PresentSkaterModel
                                 {
                                     CategorySegmentTitle = $"{category.Name} - {segment.Name}".ToUpper(),
                                     Name = c?.SCBName(),
                                     ShowNation = compSetting.PdfShowNation,
                                     Noc = c?.GetNocCode(),
                                     Club = c?.GetClubShort(),
                                     ClubName = c?.GetClub(),
                                     ClubName2 = c?.GetClub2(),
                                     ShowClub = compSetting.PdfShowClub,
                                     StartNumber = cr?.StartNumber ?? 0,
                                     IsFirstSegment = segment.IsFirstSegment(),
                                     HasSeasonsBest = c?.Statistic?.SeasonBestTotal > default(decimal),
                                     SeasonsBest = c?.Statistic?.SeasonBestTotal.FormatScore(),
                                     Coach = c?.CoachesString,
                                     Music = segment.IsShortSegment()
                                         ? c?.GetShortMusic(musicGroup)?.Title
                                         : c?.GetFreeMusic(musicGroup)?.Title
                                 };

        // ShortRank and ShortPoints are set only when a preceding segment exists; for the first
        // segment they keep the model's defaults.
        var previousSegment = category.GetPreviousSegment(segment);
        if (previousSegment is not null)
        {
            var previousCompetitorResult = cr?.Entry.GetCompetitorResult(previousSegment, cr.Competitor);
            // The previous segment is ranked afresh and searched for this entry's result there;
            // without a match the rank becomes 0 and the points null.
            var previousSegmentRank =
                SegmentRankingCalc.CalculateRank(previousSegment)
                    .FirstOrDefault(r => r.CompetitorResult.Id == previousCompetitorResult?.Id);
            
            presentSkaterModel.ShortRank = previousSegmentRank?.Rank ?? 0;
            presentSkaterModel.ShortPoints = previousSegmentRank?.TotalScore.ToScbScore();
        }
        
        var content = await RazorTemplateService.CompileAsync("PresentSkaterTemplate", presentSkaterModel);
        result.Content = content;
        result.Name = "scb.htm";

        return result;
    }
}
