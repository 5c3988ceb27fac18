/*
 * Collects the distinct nations of couple entrants across every category of a competition event,
 * for the couple-entries-by-nation table. CreateNocs creates a fresh _resultNocs list and sends
 * each entry's competitor through this visitor. Visit(Couple) adds the lady's and the man's
 * nation, and Visit(Team) visits only the members that are couples; singles and synchronized teams
 * add nothing. The collected rows are grouped by NOC code, the first row of each group is kept,
 * and the result is ordered by NOC_Sort. CreateNocs ignores the ids that the Visit methods return.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Noc
{
    [OrisCode(PrintTable.CoupleEntriesNoc)]
    public class NocSectionCoupleCreator : INocSectionCreator, ICompetitorVisitor<int>
    {
        private readonly CompetitionEvent _competitionEvent;
        /// <summary>
        /// Created anew by each CreateNocs call, so Visit calls made outside CreateNocs find it
        /// null or still holding rows from the previous run.
        /// </summary>
        private List<nocs> _resultNocs;

        public NocSectionCoupleCreator(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public int Visit(Single single)
        {
            return -1;
        }

        public int Visit(Couple couple)
        {
            AddOrIgnoreNoc(couple.Lady);
            AddOrIgnoreNoc(couple.Man);
            return couple.Id;
        }

        public int Visit(Team team)
        {
            // Each couple member's Accept dispatches back to Visit(Couple), which adds that
            // couple's nations to the same shared list.
            foreach (TeamMember member in team.GetTeamMembers().Where(member => member.Competitor is Couple))
            {
                member.Competitor.Accept(this);
            }
            return team.Id;
        }

        public int Visit(SynchronizedTeam synchronizedTeam)
        {
            return -1;
        }

        public IList<nocs> CreateNocs()
        {
            _resultNocs = new List<nocs>();
            foreach (Entry entry in _competitionEvent.CompetitionSetting.GetAllCategories().SelectMany(x => x.Entries))
            {
                entry.Competitor.Accept(this);
            }

            // AddOrIgnoreNoc already keeps one row per code, so the grouping leaves the rows
            // unchanged. Example: codes with sort codes 3, 1 and 2 come out in the order 1, 2, 3.
            return _resultNocs.GroupBy(item => item.NOC).Select(item => item.First()).OrderBy(it => it.NOC_Sort).ToList();
        }

        private void AddOrIgnoreNoc(Person person)
        {
            Nation nation = person.Nation;
            // A person without a nation gives a null code, and string.Equals(null, null) is true,
            // so only the first such person adds a row, with all three fields null.
            if (_resultNocs.Any(x => string.Equals(x.NOC, nation?.NocCode)))
            {
                return;
            }
            var newNocs = new nocs
                              {
                                  NOC = nation?.NocCode,
                                  Country = nation?.LongName,
                                  NOC_Sort = nation?.SortCode
                              };
            _resultNocs.Add(newNocs);
        }
    }
}
