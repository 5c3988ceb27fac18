/*
 * Builds the print-info section for a category's best-list report. The title is built at category
 * level and is also told whether the parent event is a team competition. The multi-sport flag
 * comes from the event's CompetitionSetting, and the mapped PrintTable code completes the
 * arguments to the base section creator.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo
{
    [OrisCode(PrintTable._26_Bestenliste)]
    public class NewSeasonBest : IPrintInfoSectionCreator
    {
        private readonly Category _category;
        private readonly PrintTable _orisCode;

        public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
        public IMapper Mapper { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }


        public NewSeasonBest(PrintTable orisCode, Category category)
        {
            _category = category;
            _orisCode = orisCode;
        }

        public IList<ReportDocument.printinfo> CreatePrintInfoSection()
        {
            // This is the only creator here that passes IsTeamCompetition to GetFrom; the other
            // category-level creators use the two-argument form.
            var title = ResultSystemCode.GetFrom(_category, Level.Category, _category.ParentEvent.IsTeamCompetition);
            var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
            return BaseSectionCreator.CreatePrintInfoSection(title, Mapper.Map<string>(_orisCode), multiSportMode);
        }
    }
}
