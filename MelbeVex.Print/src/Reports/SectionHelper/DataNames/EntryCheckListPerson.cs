/*
 * Builds the per-person rows for the entry check list. CreateNames walks every entry of every
 * category in every competition, in that order, and dispatches each competitor to a Visit
 * overload. Singles, both partners of a couple and the members of a team each become one row, and
 * a synchronized team adds none. Rows share the _resultList that CreateNames resets, so a person
 * reached through several entries appears once, taken from the first entry met. The finished list
 * is sorted by nation sort code, gender, last name and first name.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForCompetitor;
using MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForPerson;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames;

[OrisCode(new[] { PrintTable.C017, PrintTable.C020 })]
public class EntryCheckListPerson : IDataNamesSectionCreator, ICompetitorVisitor<int>
{
    private readonly CompetitionEvent _competitionEvent;
    // Holds the rows while CreateNames runs. It is null until CreateNames is first called, so
    // calling a Visit overload before that fails when it adds a row.
    private IList<dataNames> _resultList;
    public ICreatorDataNamesFromCompetitor CreatorDataNamesCompetitor { get; set; }
    public ICreatorDataNamesFromPerson CreatorDataNamesPerson { get; set; }
    public IGenderShortNames GenderShortNames { get; set; }

    public EntryCheckListPerson(CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
    }

    // A single's base names come from the competitor-level creator, then its person fills the
    // identity fields. ID must be set before AddIgnoreDuplicates, because that check compares IDs.
    public int Visit(Single single)
    {
        var dataName = CreatorDataNamesCompetitor.CreateDataAthleteFrom(single);
        FillDataAthleteDetailsFrom(single.Person, dataName);
        AddIgnoreDuplicates(dataName);
        return single.Id;
    }

    // Each partner who is present gets a row of their own, built from the person-level creator. A
    // missing lady or man is skipped without adding a placeholder.
    public int Visit(Couple couple)
    {
        if (couple.Lady != null)
        {
            var dataName = CreatorDataNamesPerson.CreateDataAthleteFrom(couple.Lady);
            FillDataAthleteDetailsFrom(couple.Lady, dataName);
            AddIgnoreDuplicates(dataName);
        }

        if (couple.Man != null)
        {
            var dataName = CreatorDataNamesPerson.CreateDataAthleteFrom(couple.Man);
            FillDataAthleteDetailsFrom(couple.Man, dataName);
            AddIgnoreDuplicates(dataName);
        }
        
        return couple.Id;
    }

    // Each member's competitor is dispatched back through Accept, so a member that is a single or
    // couple is handled by the matching overload. The team itself gets no row.
    public int Visit(Team team)
    {
        foreach (var teamMember in team.GetTeamMembers())
        {
            teamMember.Competitor.Accept(this);
        }

        return team.Id;
    }

    // Synchronized teams add no rows, and -1 is returned in place of an id.
    public int Visit(SynchronizedTeam synchronizedTeam)
    {
        return -1;
    }

    // The list is recreated on every call, so the object can be reused and results from a previous
    // call do not carry over. The int ids returned by the Visit overloads are ignored here.
    public IList<dataNames> CreateNames()
    {
        _resultList = new List<dataNames>();
        var allEntriesInOrder = _competitionEvent.CompetitionSetting.Competitions
            .SelectMany(x => x.Categories).SelectMany(x => x.Entries);

        foreach (var entry in allEntriesInOrder)
        {
            entry.Competitor.Accept(this);
        }
    
        // Sort keys apply in order. For example, two rows with the same NOC_Sort and gender are
        // ordered by WNAme, and WFName breaks ties only when the last names match too.
        return _resultList.OrderBy(x => x.NOC_Sort)
            .ThenBy(x => x.Gender)
            .ThenBy(x => x.WNAme)
            .ThenBy(x => x.WFName).ToList();
    }
    
    // Only the first row for an ID is kept, and any later one is dropped whole. The check scans
    // the whole list, so its cost grows with the number of rows already added.
    private void AddIgnoreDuplicates(dataNames dataName)
    {
        if (_resultList.Any(x => x.ID.Equals(dataName.ID)))
        {
            return;
        }
        
        _resultList.Add(dataName);
    }

    private void FillDataAthleteDetailsFrom(Person person, dataNames dataName)
    {
        dataName.ID = person.Id.ToString();
        dataName.AccreditationNumber = person.GetAccreditation(_competitionEvent.CompetitionSetting)?.AccreditationId;
        dataName.WFName = person.FirstName;
        dataName.WNAme = person.LastName;
        // Family name comes first and is joined to the given name by one space. If either part is
        // empty, a leading or trailing space remains.
        dataName.PasspName = person.PassportFamilyName + " " + person.PassportGivenName;
        dataName.Gender = GenderShortNames.GetPersonGender(person.Gender);
        dataName.NOC = person.Nation?.NocCode;
        dataName.NOC_Sort = person.Nation?.SortCode;
        // The federation id fills only the column for the person's gender. A person of any other
        // gender value leaves both columns unset.
        if (person.Gender == Gender.Female)
        {
            dataName.ISUNoLad = person.FederationId;
        }
        else if (person.Gender == Gender.Male)
        {
            dataName.ISUNoMan = person.FederationId;
        }
    }
}
