/*
 * Builds the couple rows of a names list by visiting the competitor of every entry in all
 * competitions of the event's setting. CreateNames resets the shared result list and sends each
 * competitor through Accept, so the Visit overloads only make sense during that call. Couples
 * become rows directly, teams are searched for couple members, and singles and synchronized teams
 * add nothing. Rows are de-duplicated by couple id and sorted by NOC sort code, then gender.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForCompetitor;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames
{
    [OrisCode(PrintTable.NameDataList)]

    public class EntryCheckListCouple : IDataNamesSectionCreator, ICompetitorVisitor<int>
    {
        private readonly CompetitionEvent _competitionEvent;
        /// <summary>
        /// Null until CreateNames runs, and Visit(Couple) adds to it, so that overload depends on
        /// CreateNames having started.
        /// </summary>
        private List<dataNames> _resultList;

        public ICreatorDataNamesFromCompetitor CreatorDataNames { get; set; }

        public EntryCheckListCouple(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public int Visit(Single single) => -1;

        public int Visit(Couple couple)
        {
            var dataName = CreatorDataNames.CreateDataAthleteFrom(couple);
            FillDataAthleteDetailsFrom(couple, dataName);
            // The ID is set by the fill step above, so a couple entered in several categories or
            // teams is listed once.
            if (!_resultList.Any(x => x.ID.Equals(dataName.ID)))
            {
                _resultList.Add(dataName);
            }
            return couple.Id;
        }

        public int Visit(Team team)
        {
            // Each couple member is sent back through Accept, which lands in Visit(Couple) and its
            // duplicate check.
            foreach (var competitor in team.GetTeamMembers().Where(x => x.Competitor is Couple))
            {
                competitor.Competitor.Accept(this);
            }
            return team.Id;
        }

        public int Visit(SynchronizedTeam synchronizedTeam) => -1;

        public IList<dataNames> CreateNames()
        {
            _resultList = new List<dataNames>();

            foreach (var entry in _competitionEvent.CompetitionSetting.Competitions.SelectMany(x => x.Categories).SelectMany(x => x.Entries))
            {
                entry.Competitor.Accept(this);
            }

            return _resultList.OrderBy(x => x.NOC_Sort).ThenBy(x => x.Gender).ToList();
        }

        private void FillDataAthleteDetailsFrom(Couple couple, dataNames dataName)
        {
            dataName.ID = couple.Id.ToString();
            dataName.DoB = GetBirthdates(couple.Lady?.BirthDate, couple.Man?.BirthDate);
            // The nation is taken from the lady only.
            dataName.NOC = couple.Lady?.Nation?.NocCode;
            dataName.NOC_Sort = couple.GetNocSortCode();
            dataName.ISUNoLad = couple.Lady?.FederationId;
            dataName.ISUNoMan = couple.Man?.FederationId;
            dataName.ISUNoCpl = couple.FederationId;
            dataName.AccreditationNumber = couple.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId;
        }

        /// <summary>
        /// Returns both dates as "lady / man" only when both are known; if either is missing the
        /// cell is empty rather than half filled.
        /// </summary>
        private static string GetBirthdates(System.DateTime? birthDateLady, System.DateTime? birthDateMan)
        {
            if (!birthDateMan.HasValue || !birthDateLady.HasValue)
            {
                return string.Empty;
            }
            return $"{birthDateLady.ToPrintDate()} / {birthDateMan.ToPrintDate()}";
        }
    }
}
