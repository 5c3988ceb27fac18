/*
 * Renders a segment's officials page as a single HTML string and returns it with the page name. It
 * loads the segment through a session, then builds four view models: a page header, a header
 * picture, the officials list and a page footer. Each is compiled with the Razor template service,
 * and the outputs are joined in that order. Officials are added to the model in a fixed order by
 * function. Each row's style index and each judge's number depend on how many rows were added
 * before it, so BuildOfficialModel must be called in display order.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.RazorEngine.Services;
using MelbeVex.Website.Extension;
using MelbeVex.Website.Helper;
using MelbeVex.Website.Models;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MelbeVex.Website.Website
{
    public class SegmentOfficialWebsite : ISegmentWebsite
    {
        /// <summary>
        /// Each collaborator is a settable property that is used without checks, so all of them
        /// must be assigned before CreateSegmentWebsite runs.
        /// </summary>
        public ILinkGenerator LinkGenerator { get; set; }
        public IPrintNamesGenerator NamesGenerator { get; set; }
        public IRazorTemplateService RazorTemplateService { get; set; }
        public ISessionManager SessionManager { get; set; }
        public IStyleGenerator StyleGenerator { get; set; }

        public async Task<WebsiteResult> CreateSegmentWebsite(int segmentId)
        {
            var result = new WebsiteResult();

            using (var session = SessionManager.GetSession())
            {
                using (var tx = session.BeginTransaction())
                {
                    var segment = session.Load<Segment>(segmentId);

                    // The page name comes from the segment link of the Judge link type.
                    var websiteName = LinkGenerator.GetSegmentLink(segment, SegmentLinkType.Judge);

                    var beginModel = BuildBeginWebsiteModel(segment);
                    var beginWebsite = await RazorTemplateService.CompileAsync("BeginWebsiteTemplate", beginModel);

                    // The picture template is compiled with no model.
                    var picture = await RazorTemplateService.CompileAsync("HeaderPictureTemplate", null);

                    var officialsModel = BuildOfficialsModel(segment);
                    var segmentOfficials = await RazorTemplateService.CompileAsync("SegmentOfficialsTemplate", officialsModel);

                    var endModel = BuildEndWebsiteModel();
                    var end = await RazorTemplateService.CompileAsync("EndWebsiteTemplate", endModel);

                    var websiteContent = beginWebsite
                        + picture
                        + segmentOfficials
                        + end;

                    result.WebsiteContent = websiteContent;
                    result.WebsiteName = websiteName;

                    // The session is only read from here, so the transaction ends with a rollback
                    // rather than a commit.
                    tx.Rollback();
                }
            }

            return result;
        }

        private static BeginWebsiteModel BuildBeginWebsiteModel(Segment segment)
        {
            // Segment, category, event and competition setting must all be present, or these
            // navigations throw.
            var competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            var eventName = competitionSetting.GetName();

            // For event "Cup", category "Ladies" and segment "Free", the title is "Cup - Ladies -
            // Free". The year comes from the competition start date, formatted with the invariant
            // culture.
            return new BeginWebsiteModel
            {
                Title = $"{eventName} - {segment.ParentCategory.Name} - {segment.Name}",
                Year = competitionSetting.StartDate.Year.ToString(CultureInfo.InvariantCulture),
                Description = eventName
            };
        }

        private static EndWebsiteModel BuildEndWebsiteModel()
        {
            var now = DateTime.Now;

            return new EndWebsiteModel
            {
                Copyright = now.Year.ToString(),
                LastUpdate = now.ToWebsiteDateWithTime()
            };
        }

        private OfficialModel BuildOfficialModel(SegmentOfficialsModel segmentOfficialsModel, OfficialInSegment officialInSegment, Segment segment, bool isJudge = false)
        {
            var function = officialInSegment.Function.GetDescription(OutputDescriptionType.WebsiteNames);

            // The judge number is one more than the judges already in the model. The third judge
            // is numbered while two are listed, so it gets "No.3", which requires each judge to be
            // added before the next is built.
            function = isJudge
                ? function + " No." + (segmentOfficialsModel.Judges.Count + 1)
                : function;

            // A courtesy prefix is added only when the additional language is English: "Ms. " for
            // Female and "Mr. " for any other gender.
            var title = segment.ParentCategory.ParentEvent.CompetitionSetting.AdditionalLanguage != AdditionalLanguage.English
                ? string.Empty
                : officialInSegment.Person.Gender == Gender.Female
                    ? "Ms. "
                    : "Mr. ";

            // ClassColor reflects the row's position among all rows already added, so it must be
            // computed before this model is added to a list.
            return new OfficialModel
            {
                ClassColor = GetClassColor(segmentOfficialsModel, segment),
                FullName = title + NamesGenerator.GetNameLongFrom(officialInSegment.Person),
                FunctionName = function,
                NationFlagLink = LinkGenerator.GetNocImageLink(GetNocCode(officialInSegment)),
                Noc = GetNocCode(officialInSegment)
            };
        }

        private SegmentOfficialsModel BuildOfficialsModel(Segment segment)
        {
            var headerText = segment.ParentCategory.Name + " - " + segment.Name;
            var competitionEvent = segment.ParentCategory.ParentEvent;
            var isSynchro = competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.SynchroTeam;

            // Team events other than synchro teams get the event name in front. For example, "Team
            // Event - Men - Short" becomes the header for category "Men" and segment "Short".
            if (competitionEvent.IsTeamCompetition && !isSynchro)
                headerText = competitionEvent.Name + " - " + headerText;

            var model = new SegmentOfficialsModel
            {
                ClassColor = StyleGenerator.GetHeaderStyle(segment),
                HeaderText = headerText,
                Judges = new(),
                Referees = new(),
                Operators = new(),
                ShowNation = competitionEvent.CompetitionSetting.PdfShowNation
            };

            // With no officials, the model returns with three empty lists.
            if (segment.Officials.Count == 0)
                return model;

            // Referee
            var operationSpecialist = segment.Officials.FirstOrDefault(official => official.Function == SegmentOfficialFunction.Referee);
            // Only the first Referee is used. The Referees list then receives the referee,
            // technical controller, technical specialists and ISU official, in that order.
            if (operationSpecialist != null)
                model.Referees.Add(BuildOfficialModel(model, operationSpecialist, segment));

            // TC (Technical Controller)
            var technicalController = segment.Officials.FirstOrDefault(official => official.Function == SegmentOfficialFunction.TechnicalController);
            if (technicalController != null)
                model.Referees.Add(BuildOfficialModel(model, technicalController, segment));

            // TS (Technical Specialist), ordered by judge id
            var technicalSpecialists = segment.Officials
                .Where(official => official.Function == SegmentOfficialFunction.TechnicalSpecialist)
                .OrderBy(official => official.JudgeId);

            // Specialists are sorted by JudgeId, so their row order is independent of collection
            // order.
            foreach (var technicalSpecialist in technicalSpecialists)
                model.Referees.Add(BuildOfficialModel(model, technicalSpecialist, segment));

            // ISU
            var isu = segment.Officials.FirstOrDefault(official => official.Function == SegmentOfficialFunction.ISU);
            if (isu != null)
                model.Referees.Add(BuildOfficialModel(model, isu, segment));

            // Judges
            foreach (var judge in segment.Officials.Where(o => o.Function == SegmentOfficialFunction.Judge))
                model.Judges.Add(BuildOfficialModel(model, judge, segment, true));

            // Technical Operator
            var tdOfficial = segment.Officials.FirstOrDefault(official => official.Function == SegmentOfficialFunction.TechnicalOperator);
            // Judges above keep the officials collection order. Operators follow, with the
            // technical operator before the data operator; only the first of each is taken.
            if (tdOfficial != null)
                model.Operators.Add(BuildOfficialModel(model, tdOfficial, segment));

            // DA (Data)
            var daOfficial = segment.Officials.FirstOrDefault(official => official.Function == SegmentOfficialFunction.DataOperator);
            if (daOfficial != null)
                model.Operators.Add(BuildOfficialModel(model, daOfficial, segment));


            return model;
        }

        private string GetClassColor(SegmentOfficialsModel segmentOfficialsModel, Segment segment)
        {
            // The count covers all three lists, so the row index runs across them. After two
            // referees and three judges, the next row gets index 6.
            var count = segmentOfficialsModel.Referees.Count + segmentOfficialsModel.Judges.Count + segmentOfficialsModel.Operators.Count;
            return StyleGenerator.GetStyleClassLine(segment, count + 1, false);
        }

        private static string GetNocCode(OfficialInSegment segmentOfficial)
        {
            // ISU officials show "ISU" instead of a nation. A person with no nation yields a null
            // NOC code.
            return segmentOfficial.IsISU
                ? "ISU"
                : segmentOfficial.Person.Nation?.NocCode;
        }
    }
}
