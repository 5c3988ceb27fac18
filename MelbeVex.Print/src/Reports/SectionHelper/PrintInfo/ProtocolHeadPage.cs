/*
 * Builds the print-info section for a category's protocol head page. The PrintTable value is
 * mapped to a string and then adjusted for the category by GetForProtocolHeadPage. That code, the
 * category-level title and the parent event's multi-sport flag are passed to the base section
 * creator.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;


namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo
{
    [OrisCode(PrintTable._18_Protokollkopf_jede_OZ_2_Seiten)]
    public class ProtocolHeadPage : IPrintInfoSectionCreator
    {
        private readonly Category _category;
        private readonly PrintTable _orisCode;

        public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
        public IMapper Mapper { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }

        public ProtocolHeadPage(PrintTable orisCode, Category category)
        {
            _orisCode = orisCode;
            _category = category;
        }

        public IList<ReportDocument.printinfo> CreatePrintInfoSection()
        {
            var orisCodeFromDb = Mapper.Map<string>(_orisCode);
            // With the null-conditional call, a null mapping skips the adjustment, and null is
            // passed on as the code instead of throwing here.
            orisCodeFromDb = orisCodeFromDb?.GetForProtocolHeadPage(_category);

            var title = ResultSystemCode.GetFrom(_category, Level.Category);
            var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
            return BaseSectionCreator.CreatePrintInfoSection(title, orisCodeFromDb, multiSportMode);
        }
    }
}
