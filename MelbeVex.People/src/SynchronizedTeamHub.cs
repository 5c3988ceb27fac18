/*
 * Exposes synchronized team records to hub clients for listing, fetching, saving, deleting, XML
 * import and clearing change markers. Each database method opens its own session and transaction
 * from SessionManager, works on NHibernate entities, and commits or rolls back before returning.
 * Entities become SynchronizedTeamDto through the mapper, and SetInformation then sets the
 * accreditations, coaches and display and sort names on it while the session is still open.
 * Deletion is refused, with a rollback, when the team still has category entries in a competition
 * it is accredited for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Castle.Windsor;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Settings;
using NHibernate;

namespace MelbeVex.People;

[AuthorizeClients(Clients = "FullAccess")]
public class SynchronizedTeamHub : Hub, ISynchronizedTeamService
{
    /// <summary>
    /// Settable dependencies: the mapper copies in both directions (entity to DTO, and incoming DTO
    /// onto entity), and SessionManager supplies a fresh session for every database call.
    /// </summary>
    public IMapper Mapper { get; set; }
    public IPrintNamesGenerator PrintNamesGenerator { get; set; }
    public ISessionManager SessionManager { get; set; }
    public MelbeVex.Infrastructure.Common.ISynchronizedTeamImporter SynchronizedTeamImporter { get; set; }
    public DeleteSynchronizedTeamResponse DeleteSynchronizedTeam(DeleteSynchronizedTeamRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var synchronizedTeam = session.Load<SynchronizedTeam>(request.Identifier.Id);

                // Walks every competition reachable from the team's accreditation keys down to
                // each category entry, and keeps only entries whose competitor is this team,
                // matched by Id. Each match is written as event name, a slash, then category name,
                // e.g. "EventName/CategoryName".
                var participations = synchronizedTeam.Accreditations.Keys
                    .SelectMany(x => x.Competitions)
                    .SelectMany(x => x.Categories)
                    .SelectMany(x => x.Entries)
                    .Select(entry => new
                    {
                        entry = entry,
                        entryTeam = entry.Competitor as SynchronizedTeam
                    })
                    .Where(foundTeam => foundTeam.entryTeam != null)
                    .Where(foundTeam => foundTeam.entryTeam.Id == synchronizedTeam.Id)
                    .Select(foundTeam => foundTeam.entry.Category.ParentEvent.Name + "/" + foundTeam.entry.Category.Name)
                    .ToList();

                // Any remaining participation blocks the delete, so nothing is written and the
                // caller only gets the list back.
                if (participations.Count > 0)
                {
                    transaction.Rollback();
                }
                else
                {
                    session.Delete(synchronizedTeam);
                    transaction.Commit();
                }

                // The response always echoes the identifier and the participation list; an empty
                // list means the team was deleted.
                var response = new DeleteSynchronizedTeamResponse { Identifier = request.Identifier };
                response.Participations = participations;

                return response;
            }
        }
    }

    public GetSynchronizedTeamByIdResponse GetSynchronizedTeamById(GetSynchronizedTeamByIdRequest request)
    {
        var response = new GetSynchronizedTeamByIdResponse();

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                var synchronizedTeam = session.Load<SynchronizedTeam>(request.Identifier.Id);

                // SetInformation must run here, inside the session, because it walks the entity's
                // accreditations and coaches.
                response.SynchronizedTeam = Mapper.Map<SynchronizedTeamDto>(synchronizedTeam);
                SetInformation(response.SynchronizedTeam, synchronizedTeam);

                transaction.Commit();
            }
        }

        return response;
    }

    public GetSynchronizedTeamsResponse GetSynchronizedTeams(GetSynchronizedTeamsRequest request)
    {
        var response = new GetSynchronizedTeamsResponse { SynchronizedTeams = new List<SynchronizedTeamDto>() };

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // Paging comes from the request options: Count limits how many rows are taken and
                // StartIndex how many are skipped.
                var synchronizedTeams = session.QueryOver<SynchronizedTeam>()
                    .Take(request.Options.Count)
                    .Skip(request.Options.StartIndex)
                    .List();

                foreach (var synchronizedTeam in synchronizedTeams)
                {
                    var synchronizedTeamDto = Mapper.Map<SynchronizedTeamDto>(synchronizedTeam);
                    SetInformation(synchronizedTeamDto, synchronizedTeam);
                    response.SynchronizedTeams.Add(synchronizedTeamDto);
                }

                // Only reads happen here, so the transaction is rolled back rather than committed.
                transaction.Rollback();
            }
        }

        return response;
    }

    public ServiceContracts.Response ImportFromXml(ServiceContracts.Athletes.ImportFromXmlRequest request)
    {
        // The importer takes the raw XML and import information as given, and this method returns
        // an empty response without touching a session itself.
        SynchronizedTeamImporter.Import(request.ImportXml, request.ImportInformation);

        return new ServiceContracts.Response();
    }

    public ServiceContracts.Response RemoveModificationIndicator(ServiceContracts.Athletes.RemoveModificationIndicatorRequest request)
    {
        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // Only teams accredited through this competition's settings and carrying a
                // non-empty indicator are touched.
                var synchronizedTeams = session.Load<CompetitionEvent>(request.CompetitionIdentifier.Id)
                    .CompetitionSetting.SynchronizedTeamAccreditations.Keys
                    .Where(x => !string.IsNullOrEmpty(x.ModificationIndicator));

                foreach (var synchronizedTeam in synchronizedTeams)
                {
                    synchronizedTeam.ModificationIndicator = string.Empty;
                }

                // NHibernate flushes the changed entities on commit, so the blanked indicators are
                // written without an explicit save.
                transaction.Commit();
            }
        }

        return new ServiceContracts.Response();
    }

    public SaveSynchronizedTeamResponse SaveSynchronizedTeam(SaveSynchronizedTeamRequest request)
    {
        SynchronizedTeamDto synchronizedTeamDto;

        using (var session = SessionManager.GetSession())
        {
            using (var transaction = session.BeginTransaction())
            {
                // An Id of 0 means a new team; any other Id is looked up with Get, which yields
                // null when no such row exists.
                var synchronizedTeam = request.SynchronizedTeam.Id == 0 ? new SynchronizedTeam() : session.Get<SynchronizedTeam>(request.SynchronizedTeam.Id);
                // A stored team may come back without a music set, so one is created before
                // mapping copies values onto it.
                if (synchronizedTeam != null && synchronizedTeam.MusicCollection == null) synchronizedTeam.MusicCollection = new HashSet<MelbeVex.Infrastructure.DomainModel.Performance.Music>();

                Mapper.Map(request.SynchronizedTeam, synchronizedTeam);

                // A null NOC code leaves the existing nation unchanged, whereas an empty or null
                // club name below clears the club.
                if (request.SynchronizedTeam.NocCode != null)
                {
                    synchronizedTeam.Nation = session.Get<Nation>(request.SynchronizedTeam.NocCode)!;
                }

                synchronizedTeam.Club = !string.IsNullOrEmpty(request.SynchronizedTeam.Club) ? session.Get<Club>(request.SynchronizedTeam.Club)! : null;
                
                session.SaveOrUpdate(synchronizedTeam);
                // Flushing sends the insert or update to the database inside the transaction
                // before the entity is mapped back into the returned DTO.
                session.Flush();

                synchronizedTeamDto = Mapper.Map<SynchronizedTeamDto>(synchronizedTeam);
                SetInformation(synchronizedTeamDto, synchronizedTeam);

                transaction.Commit();
            }
        }

        return new SaveSynchronizedTeamResponse { SynchronizedTeam = synchronizedTeamDto };
    }

    private IList<ServiceContracts.Athletes.Accreditation.AccreditationDto> GetAccreditations(SynchronizedTeam synchronizedTeam)
    {
        // Only the accreditation values are mapped; the keys that DeleteSynchronizedTeam searches
        // are not part of the result.
        return synchronizedTeam.Accreditations.Select(pair => Mapper.Map(pair.Value, new ServiceContracts.Athletes.Accreditation.AccreditationDto())).ToList();
    }

    private ISet<ServiceContracts.Athletes.PersonDto> GetCoaches(Competitor competitor)
    {
        // Collecting into a set drops coaches that PersonDto's equality treats as the same.
        var coaches = new HashSet<ServiceContracts.Athletes.PersonDto>();

        var coachesTemp = competitor.Coaches.Select(coach => Mapper.Map(coach, new ServiceContracts.Athletes.PersonDto()));
        foreach (var coach in coachesTemp)
        {
            coaches.Add(coach);
        }

        return coaches;
    }

    /// <summary>
    /// Shared by the fetch, list and save paths to fill the DTO fields derived from the entity:
    /// mapped accreditations and coaches, the long printable name, and the entity's own name as the
    /// sort key.
    /// </summary>
    private void SetInformation(SynchronizedTeamDto synchronizedTeamDto, SynchronizedTeam synchronizedTeam)
    {
        synchronizedTeamDto.Accreditations = GetAccreditations(synchronizedTeam);
        synchronizedTeamDto.Coaches = GetCoaches(synchronizedTeam);

        synchronizedTeamDto.DisplayName = PrintNamesGenerator.GetNameLongFrom(synchronizedTeam);
        synchronizedTeamDto.SortName = synchronizedTeam.GetName();
    }
}
