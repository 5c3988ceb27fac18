/*
 * Builds the single athlete row for a start confirmation of one competitor in one segment, using
 * the injected factory with the segment's parent category.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    [OrisCode(PrintTable.Report_StartConfirmations_Non_Drawn_60, PrintTable.Report_StartConfirmations_Fitness_61, PrintTable.Report_StartConfirmations_Tech_Individual_62, PrintTable.Report_StartConfirmations_Tech_Duet_63, PrintTable.Report_StartConfirmations_Tech_Team_64)]
    public class SingleCompetitor : IDataAthleteSectionCreator
    {
        #region Dependency Injection
        /// <summary>
        /// Assigned by property injection and must be set before CreateAthletes is called.
        /// </summary>
        public ICompetitorDataAthleteFactory CompetitorDataAthleteFactory { get; set; }
        #endregion
        readonly Competitor _competitor;
        readonly Segment _segment;

        public SingleCompetitor(Segment segment, Competitor competitor)
        {
            _segment = segment;
            _competitor = competitor;
        }

        /// <summary>
        /// Returns a list with all details about the competitor for the shared parts.
        /// </summary>
        public IList<ReportDocument.dataAthlete> CreateAthletes()
        {
            var category = _segment.ParentCategory;
            var creator = CompetitorDataAthleteFactory.CreateFor(_competitor, category);
            var dataAthlete = creator.CreateFor();
            CompetitorDataAthleteFactory.Dispose(creator);
            // The event cell holds the name of the category type enum value, not the category
            // name.
            dataAthlete.Event = category.Type.ToString();
            // The start number comes from the first segment result whose entry competitor equals
            // this competitor. With no such result, StartNo stays as the creator filled it.
            var result = _segment.CompetitorResults.FirstOrDefault(x => Equals(x.Entry.Competitor, _competitor));
            if (result != null)
            {
                dataAthlete.StartNo = result.StartNumber.ToString();
            }
            // Always a one-element list, matching the list shape the section interface returns.
            return new List<ReportDocument.dataAthlete> { dataAthlete };
        }

    }
}
