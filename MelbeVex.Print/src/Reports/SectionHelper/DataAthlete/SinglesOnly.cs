/*
 * Lists the athletes of every singles and ice dance category in an event, one row per entry, for a
 * report ordered by nation. Rows come from per-competitor builders obtained from Factory, which
 * must be set first, and each builder is disposed right after its row is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete
{
    public class SinglesOnly : IDataAthleteSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;
        public ICompetitorDataAthleteFactory Factory { get; set; }

        public SinglesOnly(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<dataAthlete> CreateAthletes()
        {
            var dataAthletes = new List<dataAthlete>();
            foreach (var category in _competitionEvent.Categories)
            {
                // Categories of any other type are left out entirely, and within the kept
                // categories every entry is taken regardless of its status.
                if (category.Type == Category.Types.Singles || category.Type == Category.Types.IceDance)
                {
                    foreach (var entry in category.Entries)
                    {
                        var csaFactory = Factory.CreateFor(entry.Competitor, category);

                        var row = csaFactory.CreateFor();

                        Factory.Dispose(csaFactory);

                        row.Event = category.Name;

                        dataAthletes.Add(row);
                    }
                }
            }
            // A competitor entered in several of these categories gets one row per category, and
            // sorting by Event last keeps those rows next to each other.
            return dataAthletes.OrderBy(x => x.NOC_Sort).ThenBy(x => x.Gender).ThenBy(x => x.Name).ThenBy(x => x.Event).ToList();
        }
    }
}
