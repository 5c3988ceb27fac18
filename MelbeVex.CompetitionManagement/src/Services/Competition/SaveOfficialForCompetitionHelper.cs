/*
 * Replaces the full list of officials for one competition with the list in the request. Every
 * requested person that exists is first checked against the setting's accreditations, and the
 * first failure rolls back the transaction and is returned unchanged. Only after all checks pass
 * are the old official records deleted and flushed, and new records are created with mapped
 * functions. The event is then saved and committed.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Criterion;
using ServiceContracts;
using ServiceContracts.Events.Officials;

namespace MelbeVex.CompetitionManagement.Services.Competition;

using AutoMapper;

public class SaveOfficialForCompetitionHelper
{
    public ISessionManager SessionManager { get; set; }
    public IMapper Mapper { get; set; }

    public Response SetOfficialsForCompetition(SaveOfficialForCompetitionRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var tx = session.BeginTransaction())
            {
                var competitionEvent = session.Load<CompetitionEvent>(request.CompetitionId);

                // Validation runs over the whole request before anything is deleted, so a rejected
                // official leaves the stored list untouched.
                foreach (var official in request.Officials)
                {
                    var person = session.Get<Person>(official.Id);
                    if (person != null)
                    {
                        var response = OfficialAccreditationValidation.ValidateOfficialNotCanceledForCompetition(person, competitionEvent.CompetitionSetting);
                        if (response != null)
                        {
                            tx.Rollback();
                            return response;
                        }
                    }
                }

                foreach (var official in competitionEvent.CompetitionSetting.Officials)
                {
                    session.Delete(official);
                }

                competitionEvent.CompetitionSetting.Officials.Clear();
                // Flushing sends the deletes to the database before any new official records are
                // added in the same transaction.
                session.Flush();

                foreach (var person in request.Officials)
                {
                    var op = session.Load<Person>(person.Id);
                    // The function in the request is nullable, and the mapper turns it into the
                    // stored OfficialFunction for each new record.
                    var function = Mapper.Map<OfficialFunctionDto?, OfficialFunction>(person.Function);
                    var oic = new OfficialInCompetition()
                    {
                        Person = op,
                        Function = function,
                        CompetitionSetting = competitionEvent.CompetitionSetting
                    };
                    // Each new record points back to the setting, and is added to the setting's
                    // collection, so both sides of the relation match when the event is saved.
                    competitionEvent.CompetitionSetting.Officials.Add(oic);
                }

                session.Save(competitionEvent);

                tx.Commit();

            }
        }

        return new Response();
    }
}
