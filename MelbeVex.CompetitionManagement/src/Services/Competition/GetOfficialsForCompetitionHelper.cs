/*
 * Builds the list of officials assigned to one competition, in display order. The event is loaded
 * by id, and its setting's officials are sorted by nation sort code, then last name, then first
 * name. Each entry's person is mapped to a DTO, then given the function, federation id and a long
 * print name from NamesGenerator.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Events.Officials;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class GetOfficialsForCompetitionHelper
{
    public IMapper Mapper { get; set; }
    public IPrintNamesGenerator NamesGenerator { get; set; }
    public ISessionManager SessionManager { get; set; }

    public GetOfficialsForCompetitionResponse GetOfficialForCompetitionList(GetOfficialsForCompetitionRequest request)
    {
        var resp = new GetOfficialsForCompetitionResponse() { Officials = [] };
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var competitionEvent = session.Load<CompetitionEvent>(request.CompetitionId);
                // Officials whose person has no nation get a null sort key, which the default
                // comparer places ahead of all others.
                var personsInCompetition = competitionEvent.CompetitionSetting.Officials
                    .OrderBy(o => o.Person.Nation?.SortCode).ThenBy(o => o.Person.LastName)
                    .ThenBy(o => o.Person.FirstName);

                foreach (var person in personsInCompetition)
                {
                    var officialDto = Mapper.Map<CompetitionOfficialDto>(person.Person);
                    // The function is mapped separately because it belongs to the
                    // official-in-competition record, not to the person that the first mapping
                    // copies from.
                    officialDto.Function = Mapper.Map<OfficialFunction, OfficialFunctionDto>(person.Function);
                    officialDto.FederationId = person.Person.FederationId;
                    officialDto.DisplayName = NamesGenerator.GetNameLongFrom(person.Person);
                    resp.Officials.Add(officialDto);
                }

                tx.Commit();
            }
        }

        return resp;
    }
}
