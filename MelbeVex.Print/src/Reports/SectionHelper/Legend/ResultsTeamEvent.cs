/*
 * Builds the legend for team event results from the legend types recorded in LegendTypeCache. That
 * cache must be filled, as DataTeamSectionCreator does, before this runs. For a free segment at
 * OlympicWinterGames, entries for "Fin." and "Qual." come first. Status entries follow in a fixed
 * order: DQB, DSQ, Q, WD. The "Q" entry is limited to OlympicWinterGames.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    [OrisCode(PrintTable.ocQuWettkampfmannschaft)]
    public class ResultsTeamEvent : ILegendSectionCreator
    {
        private readonly Segment _segment;

        public ILegendTypeCache LegendTypeCache { get; set; }

        public ResultsTeamEvent(Segment segment)
        {
            _segment = segment;
        }

        public IList<legend> CreateLegendSection()
        {
            var legends = new List<legend>();
            var isOwg = _segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType == CompetitionType.OlympicWinterGames;

            // The final and qualification abbreviations are added only for a free segment at
            // OlympicWinterGames.
            if (_segment.IsFreeSegment() && isOwg)
            {
                SetLegendFinal(legends);
            }
            
            // This runs in every case, so a report with no recorded legend types and no final
            // entries gets an empty list.
            SetLegendQualification(legends, isOwg);

            return legends;
        }

        private static void SetLegendFinal(ICollection<legend> legends)
        {
            legends.Add(new legend("Fin.", "Final"));
            legends.Add(new legend("Qual.", "Qualification"));
        }

        private void SetLegendQualification(ICollection<legend> legends, bool isOwg)
        {
            if (LegendTypeCache.HasLegendType(LegendType.DisqualifiedForUnsportsmanlike))
                legends.Add(new legend("DQB", "Disqualified for unsportsmanlike behaviour"));
            if (LegendTypeCache.HasLegendType(LegendType.Disqualified))
                legends.Add(new legend("DSQ", "Disqualified"));
            // A recorded Qualified type is ignored outside OlympicWinterGames.
            if (isOwg && LegendTypeCache.HasLegendType(LegendType.Qualified))
                legends.Add(new legend("Q", "Qualified for Final"));
            if (LegendTypeCache.HasLegendType(LegendType.WithDrawn))
                legends.Add(new legend("WD", "Withdrawn"));
        }
    }
}
