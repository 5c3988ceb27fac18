/*
 * Builds the scoreboard page for one official. It looks first among the segment's officials for
 * the given person with the given segment function. If none matches, it falls back to the
 * competition setting's officials, matched on person and competition function. A match fills the
 * name, function, nation and club fields of a JudgeModel, whose title and show flags come from the
 * competition setting. With no match, those fields stay unset and the template is still rendered.
 */
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using NHibernate;

namespace MelbeVex.FederationScoreBoard.Pages;

public class JudgePage : IJudgePage
{
    public IRazorTemplateService RazorTemplateService { get; set; }

    public async Task<PageData> CreatePage(Infrastructure.DomainModel.Competition.Segment segment, OfficialFunction? competitionOfficialFunction, SegmentOfficialFunction? segmentOfficialFunction, int personId, ISession session)
    {
        var pageData = new PageData();
        var setting = segment.ParentCategory.ParentEvent.CompetitionSetting;

        var model = new JudgeModel
                    {
                        SegmentTitle = (segment.ParentCategory.Name + " - " + segment.Name).ToUpper(),
                        ShowNation = setting.PdfShowNation,
                        ShowClub = setting.PdfShowClub
                    };

        // Both the person and the function must match. A null segmentOfficialFunction finds no
        // official with a set function, so the lookup falls through to the competition officials.
        var judge = segment.Officials.FirstOrDefault(j => j.Person.Id.Equals(personId) && j.Function == segmentOfficialFunction);

        if(judge != null)
        {
            // A title is added only when the additional language is English: "Mr. " for male and
            // "Ms. " for every other gender value.
            var title = setting.AdditionalLanguage != AdditionalLanguage.English
                ? string.Empty
                : (judge.Person.Gender == Gender.Male ? "Mr. " : "Ms. ");

            model.Name = title + judge.Person.SCBName();
            model.Function = judge.Function.Description();
            
            model.Noc = judge.GetNocCode();
            model.Club = judge.GetClub();
            model.ClubName = judge.Person?.Club?.Name;
            model.ClubName2 = judge.Person?.Club?.Name2;

            model.Number = string.Empty;

            // Only technical specialists get a number, and only when JudgeId is non-zero; for
            // example, JudgeId 2 gives "NO.2".
            if(judge.Function == SegmentOfficialFunction.TechnicalSpecialist)
            {
                model.Number = judge.JudgeId == 0 ? string.Empty : $"NO.{judge.JudgeId}";
            }
        }
        else
        {
            // Fallback lookup in the competition-wide officials, matched on person id and the
            // competition-level function.
            var officer = setting.Officials.FirstOrDefault(o => o.Person.Id == personId && o.Function == competitionOfficialFunction);

            if(officer != null)
            {
                var title = setting.AdditionalLanguage != AdditionalLanguage.English
                    ? string.Empty
                    : (officer.Person.Gender == Gender.Male ? "Mr. " : "Ms. ");

                model.Name = model.Name = title + officer.Person.SCBName();
                model.Function = officer.Function.Description();
                // Nation and club are read straight from the person with null-conditional access,
                // so a missing nation or club leaves the field null.
                model.Noc = officer.Person?.Nation?.NocCode;
                model.Club = officer.Person?.Club?.ShortName;
                model.ClubName = officer.Person?.Club?.Name;
                model.ClubName2 = officer.Person?.Club?.Name2;

                model.Number = string.Empty;
            }
        }

        var pageContent = await RazorTemplateService.CompileAsync("JudgeTemplate", model);
        pageData.Content = pageContent;

        pageData.Name = "scb.htm";

        return pageData;
    }
}
