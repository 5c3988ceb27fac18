/*
 * Deletes one competition event and its categories inside a single session and transaction.
 * Categories are looked up by parent event and deleted one by one before the event itself. When a
 * team event's setting is shared with other competitions, the event is first detached from the
 * setting so that the setting survives.
 */
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts;
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class DeleteCompetitionHelper
{
    public ISessionManager SessionManager { get; set; }

    public Response DeleteEvent(DeleteEventRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var competitionEvent = session.Load<CompetitionEvent>(request.Id);

                if (competitionEvent != null)
                {
                    // Categories are queried by parent id rather than read from the event's
                    // collection, so every stored category of the event is deleted explicitly.
                    var categoriesInEvent = session.QueryOver<MelbeVex.Infrastructure.DomainModel.Competition.Category>()
                        .Where(category => category.ParentEvent.Id == competitionEvent.Id).List();

                    foreach (var cat in categoriesInEvent)
                        session.Delete(cat);

                    // if an existing team competition is deleted, check if there are other competitions in the setting,
                    // than don't delete it
                    if (competitionEvent.IsTeamCompetition && competitionEvent.CompetitionSetting.Competitions.Count > 1)
                    {
                        // Both sides of the link are cut, removing the event from the shared list
                        // and nulling its reference, so the remaining competitions still own the
                        // setting.
                        competitionEvent.CompetitionSetting.Competitions.Remove(competitionEvent);
                        competitionEvent.CompetitionSetting = null;
                    }

                    session.Delete(competitionEvent);
                }

                // The commit runs even when no event was found, so a missing id still yields an
                // empty success response.
                transaction.Commit();
            }
        }

        return new Response();
    }
}
