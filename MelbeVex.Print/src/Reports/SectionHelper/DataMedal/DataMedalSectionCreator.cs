/*
 * Builds the medal rows for one category. When the category's last segment is finished, it ranks
 * the category, keeps ranks 1 to 3 and writes one row per person of each medallist. The first
 * person carries rank, NOC and nation, and the others carry only their name. Unlike the event-wide
 * table, rows carry no event name or date.
 */
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Installer;
using ServiceContracts.Print;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Print.Reports.SectionHelper.DataMedal
{
    /// <summary>
    /// CategoryRankCalcFactory and PrintNames are used without null checks, so they must be set
    /// before CreateDataMedal runs.
    /// </summary>
    [OrisCode(PrintTable.MedalData)]
    public class DataMedalSectionCreator : IDataMedalSectionCreator
    {
        private readonly Category _category;
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }

        public IPrintNamesGenerator PrintNames { get; set; }

        public DataMedalSectionCreator(Category category)
        {
            _category = category;
        }

        public IList<MelbeVex.Print.ReportDocument.dataMed> CreateDataMedal()
        {
            var dataMedal = new List<MelbeVex.Print.ReportDocument.dataMed>();
            
            // Only an existing, unfinished last segment returns the empty list; a null segment
            // makes the comparison null rather than false and does not exit here.
            if (_category.GetLastSegment()?.IsFinished() == false)
            {
                return dataMedal;
            }

            var calc = CategoryRankCalcFactory.Create(_category.GetLastSegment());
            var overallRanking = calc.CalculateRanking("Print: Medal");
            CategoryRankCalcFactory.Dispose(calc);
        
            // Ranks are filtered one by one, so tied bronze competitors both get rows.
            foreach (var competitor in overallRanking)
            {
                if (competitor.Rank < 1 || competitor.Rank > 3)
                {
                    continue;
                }

                // Example: a two-person competitor at rank 2 yields a row with rank 2, the first
                // person's name and the competitor's NOC and nation, then a row with the second
                // name only.
                var allPeople = competitor.Competitor.GetAllPeople();                
                dataMedal.AddRange(allPeople
                    .Select((t, i) => (i == 0) ? GetMedal(competitor, t) : GetNameOnly(t)));
            }

            return dataMedal;
        }

        private MelbeVex.Print.ReportDocument.dataMed GetMedal(CategoryRank categoryRank, Person person)
        {
            return new MelbeVex.Print.ReportDocument.dataMed()
            {
                Rank = categoryRank.Rank.ToString(),
                Name = this.PrintNames.GetNameLongFrom(person),
                NOC = categoryRank.Competitor.GetNocCode(),
                Nation = categoryRank.Competitor.GetNation()
            };
        }

        private MelbeVex.Print.ReportDocument.dataMed GetNameOnly(Person person)
        {
            return new MelbeVex.Print.ReportDocument.dataMed()
            {
                Name = this.PrintNames.GetNameLongFrom(person)
            };
        }
    }
}
