/*
 * Produces the officials list for a names report from the officials of the event's competition
 * setting. Each official is copied first, so changing a function does not change the original
 * official records. Medical team leaders are then reported as team leaders, and unassigned
 * functions, physiotherapists and the zero value are dropped. The rest are ordered by function
 * order, then by person name, and mapped to rows whose function text comes from the mapper.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataNames.NamesForPerson;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataNames
{
    [OrisCode(PrintTable.EntryCheckListOfficials)]

    public class EntryCheckListOfficials : IDataNamesSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;
        public ICreatorDataNamesFromPerson CreatorPerson { get; set; }
        public IGenderShortNames GenderShortNames { get; set; }
        public IMapper Mapper { get; set; }

        public EntryCheckListOfficials(CompetitionEvent competitionEvent)
        {
            _competitionEvent = competitionEvent;
        }

        public IList<dataNames> CreateNames()
        {
            // A null event yields an empty list instead of an exception.
            var officialCopies = _competitionEvent?.CompetitionSetting.Officials.Select(CreateCopy).ToList() ?? new List<OfficialInCompetition>();
            // Relabeling happens before the sort, so these officials are ordered among the team
            // leaders.
            foreach (var officialCopy in officialCopies.Where(officialCopy => officialCopy.Function == OfficialFunction.MedicalTeamLeader))
            {
                officialCopy.Function = OfficialFunction.TeamLeader;
            }

            var result = officialCopies.Where(competition => competition.Function != OfficialFunction.NotAssigned && competition.Function != OfficialFunction.Physiotherapist && competition.Function != 0).OrderBy(x => x.Function.GetOrder()).ThenBy(x => x.Person.GetName()).Select(MapDataNames);
            return result.ToList();
        }

        /// <summary>
        /// Copies id, person, function and setting; the person is the same instance, and only the
        /// function assignment is isolated.
        /// </summary>
        private static OfficialInCompetition CreateCopy(OfficialInCompetition officialInCompetition)
        {
            var officialCopy = new OfficialInCompetition
            {
                CompetitionSetting = officialInCompetition.CompetitionSetting
            };
            officialCopy.Id = officialInCompetition.Id;
            officialCopy.Person = officialInCompetition.Person;
            officialCopy.Function = officialInCompetition.Function;
            return officialCopy;
        }

        private dataNames MapDataNames(OfficialInCompetition officialInCompetition)
        {
            var competitionSetting = officialInCompetition.CompetitionSetting;
            var person = officialInCompetition.Person;
            var officialFunction = Mapper.Map<string>(officialInCompetition.Function);
            var dataName = CreatorPerson.CreateDataAthleteFrom(person);
            dataName.ID = person.Id.ToString();
            dataName.WFName = person.FirstName;
            dataName.WNAme = person.LastName;
            // Passport name is the family name, a space, then the given name; a missing part still
            // leaves the space.
            dataName.PasspName = person.PassportFamilyName + " " + person.PassportGivenName;
            dataName.Gender = GenderShortNames.GetPersonGender(person.Gender);
            dataName.DoB = person.BirthDate.ToPrintDate();
            dataName.NOC = person.Nation?.NocCode;
            dataName.NOC_Sort = person.Nation?.SortCode;
            dataName.Function = officialFunction;
            dataName.ISUNo = "ISU";
            dataName.AccreditationNumber = person.GetAccreditation(competitionSetting)?.AccreditationId;
            // The federation id goes into the column matching the gender and the other column is
            // empty; both are empty for any other gender value.
            dataName.ISUNoLad = person.Gender == Gender.Female ? person.FederationId : "";
            dataName.ISUNoMan = person.Gender == Gender.Male ? person.FederationId : "";
            return dataName;
        }
    }
}
