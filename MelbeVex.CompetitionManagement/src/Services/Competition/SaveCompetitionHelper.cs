/*
 * Creates or updates a competition event from a request and returns its mapped details. It keeps
 * the current flag across competition settings consistent, rejects unknown nonzero ids, and
 * recomputes the open-draw flag for new or open-draw events. It also resolves the nation, attaches
 * team events to an existing shared setting and assigns default rink ids. After the commit it maps
 * the event back and adds custom levels from SetupManager.
 */
using AutoMapper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate;
using NHibernate.Criterion;
using ServiceContracts.Events;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class SaveCompetitionHelper
{
    public IMapper Mapper { get; set; }
    public ISessionManager SessionManager { get; set; }

    public ISetupManager SetupManager { get; set; }

    public SaveEventResponse SaveEvent(SaveEventRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var competitionSettings = session.QueryOver<CompetitionSetting>().List();
                // With no stored settings, or a single one that is not current, the incoming
                // setting is forced current. For example, saving the first competition ever finds
                // zero settings and sets IsCurrent to true.
                if (competitionSettings.Count <= 1 &&
                    competitionSettings.Any(setting => setting.IsCurrent) == false)
                {
                    request.Setting.IsCurrent = true;
                }
                else if (request.Setting.IsCurrent)
                {
                    // Clears IsCurrent on every stored setting before the save, so the requested
                    // setting can become the current one.
                    ResetCurrentOfAllCompetitions(competitionSettings, session);
                }

                var competitionEvent = session.Get<CompetitionEvent>(request.Setting.Id);
                bool newEvent;

                if (competitionEvent == null)
                {
                    // An id of 0 means a new event; a nonzero id with no stored row is rejected
                    // instead of being created.
                    if (request.Setting.Id != 0)
                    {
                        throw new ObjectNotFoundException(request.Setting.Id, typeof(CompetitionEvent));
                    }

                    // The nested initializer sets PdfShowNation on the setting the constructor
                    // already created, so new events show nations in PDFs by default.
                    competitionEvent = new CompetitionEvent
                    {
                        CompetitionSetting =
                        {
                            PdfShowNation = true
                        }
                    };
                    newEvent = true;
                }
                else
                {
                    // For existing events the flag is reused to mean the stored setting was an
                    // open-draw competition, checked before the request is mapped over it.
                    newEvent = competitionEvent.CompetitionSetting.IsOpenDrawCompetition();
                }

                Mapper.Map(request.Setting, competitionEvent);
                if (newEvent)
                {
                    // Once set, the open-draw state sticks: if the mapped setting counts as an
                    // open-draw competition, IsOpenDraw becomes true even when the request sends
                    // false.
                    competitionEvent.IsOpenDraw = request.Setting.IsOpenDraw ||
                        competitionEvent.CompetitionSetting.IsOpenDrawCompetition();
                }

                // The nation is looked up by its code, and an empty code clears it.
                competitionEvent.CompetitionSetting.Nation =
                    string.IsNullOrEmpty(request.Setting.Nation) == false
                        ? session.Get<Nation>(request.Setting.Nation)
                        : null;

                if (request.Setting.IsTeamCompetition)
                {
                    var competitionSetting =
                        competitionSettings.FirstOrDefault(setting => setting.Id == request.Setting.SettingsId);

                    if (competitionSetting != null)
                    {
                        // Team events take the already stored setting named by SettingsId,
                        // replacing the setting the mapper just filled.
                        competitionEvent.CompetitionSetting = competitionSetting;
                    }
                    else
                    {
                        throw new ObjectNotFoundException(request.Setting.Id, typeof(CompetitionSetting));
                    }
                }

                GenerateRinkIds(competitionEvent.CompetitionSetting);

                session.SaveOrUpdate(competitionEvent);
                // The response is built only after the commit, so the mapped details reflect the
                // saved state, including any generated id.
                transaction.Commit();

                var response = new SaveEventResponse()
                {
                    Detail = Mapper.Map<CompetitionDetailsDto>(competitionEvent)
                };

                response.Detail.CustomLevels = SetupManager.GetCustomLevels(competitionEvent.CustomSetupName,
                    competitionEvent.CompetitionSetting.Season);

                return response;
            }
        }
    }

    /// <summary>
    /// Each setting is updated explicitly so the cleared flags are saved along with the event.
    /// </summary>
    private static void ResetCurrentOfAllCompetitions(IEnumerable<CompetitionSetting> competitionList,
        ISession session)
    {
        foreach (var competitionSetting in competitionList)
        {
            competitionSetting.IsCurrent = false;
            session.Update(competitionSetting);
        }
    }

    /// <summary>
    /// Each of the three rink slots gets the fixed id 1, 2 or 3 when it has a name and no id, and
    /// loses its id when the name is blank. For example, RinkName2 "North" with RinkId2 null gets
    /// 2, while an existing RinkId2 of 7 is kept. A whitespace-only RinkName3 sets RinkId3 to null.
    /// </summary>
    private static void GenerateRinkIds(CompetitionSetting competitionSetting)
    {
        if (!string.IsNullOrWhiteSpace(competitionSetting.RinkName) && competitionSetting.RinkId is null)
        {
            competitionSetting.RinkId = 1;
        }

        if (!string.IsNullOrWhiteSpace(competitionSetting.RinkName2) && competitionSetting.RinkId2 is null)
        {
            competitionSetting.RinkId2 = 2;
        }

        if (!string.IsNullOrWhiteSpace(competitionSetting.RinkName3) && competitionSetting.RinkId3 is null)
        {
            competitionSetting.RinkId3 = 3;
        }

        if (string.IsNullOrWhiteSpace(competitionSetting.RinkName))
        {
            competitionSetting.RinkId = null;
        }

        if (string.IsNullOrWhiteSpace(competitionSetting.RinkName2))
        {
            competitionSetting.RinkId2 = null;
        }

        if (string.IsNullOrWhiteSpace(competitionSetting.RinkName3))
        {
            competitionSetting.RinkId3 = null;
        }
    }
}
