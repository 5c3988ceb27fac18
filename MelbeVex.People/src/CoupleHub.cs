/*
 * SignalR hub that lists, loads, saves, deletes and imports couples and clears their modification
 * flags. Each database method opens its own NHibernate session and transaction from
 * SessionManager. Read methods map Couple entities to CoupleDto through Mapper, then
 * SetDisplayNames fills in the name fields from NamesGenerator. DeleteCouple deletes a couple only
 * when no competition entry refers to it. Otherwise it rolls back and returns the blocking
 * event/category pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Exception;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Linq;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Settings;

namespace MelbeVex.People
{
    [AuthorizeClients(Clients = "FullAccess")]
    public class CoupleHub : Hub, ICoupleService
    {
        /// <summary>
        /// These dependencies are settable properties with no null checks, so all four must be
        /// assigned before any hub method runs.
        /// </summary>
        public ICoupleImporter CoupleImporter { get; set; }
        public IMapper Mapper { get; set; }
        public IPrintNamesGenerator NamesGenerator { get; set; }
        public ISessionManager SessionManager { get; set; }

        public DeleteCoupleResponse DeleteCouple(DeleteCoupleRequest request)
        {
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // Entries are gathered from every category of every competition the couple holds
                // an accreditation key for, so entries for other competitors are included and
                // filtered below.
                var couple = session.Load<Couple>(request.Couple.Id);

                var participations = new List<string>();
                var entries = couple.Accreditations.Keys.SelectMany(x => x.Competitions).SelectMany(x => x.Categories).SelectMany(x => x.Entries);
                // Holds the first team found to contain this couple; once set, later team entries
                // add no further participations.
                Competitor team = null;

                foreach (var entry in entries)
                {
                    if (entry.Category.ParentEvent.IsTeamCompetition)
                    {
                        // Searches the team's members for one whose key is a Couple with this
                        // couple's id; null when the competitor is not a Team or the couple is not
                        // a member.
                        var participatingTeam = (entry.Competitor as Team)?.Members
                            .Select(x => new { Competitor = x.Key, Member = x.Value })
                            .Where(x => x.Competitor is Couple)
                            .FirstOrDefault(x => x.Competitor.Id == couple.Id);
                        if (participatingTeam != null && team == null)
                        {
                            team = participatingTeam.Competitor;

                            // The category is looked up through the member value's own entries, so
                            // the string can end with an empty name, e.g. "Event/", when no
                            // matching entry exists.
                            var participatingCoupleEntry = participatingTeam.Member.Competitor.EntriesInCategories.FirstOrDefault(x => x.Competitor.Id == couple.Id);
                            participations.Add(entry.Category.ParentEvent.Name + "/" + participatingCoupleEntry?.Category?.Name);
                        }
                    }
                    else
                    {
                        var participatingCouple = entry.Competitor as Couple;
                        if (participatingCouple != null && participatingCouple.Id == couple.Id)
                        {
                            participations.Add(entry.Category.ParentEvent.Name + "/" + entry.Category.Name);
                        }
                    }
                }

                // Any participation blocks deletion: the transaction is rolled back and the caller
                // gets the list instead.
                if (participations.Count > 0)
                {
                    transaction.Rollback();
                }
                else
                {
                    session.Delete(couple);
                    try
                    {
                        transaction.Commit();
                    }
                    catch (Exception)
                    {
                        // Rolls back on a failed commit before rethrowing, so the session is not
                        // left with a half-applied delete.
                        transaction?.Rollback();
                        throw;
                    }
                }

                // Echoes the request's couple, so the response looks the same whether or not the
                // delete happened; an empty Participations list means it was deleted.
                return new DeleteCoupleResponse
                           {
                               Couple = request.Couple,
                               Participations = participations
                           };
            }
        }

        public GetCoupleByIdResponse GetCoupleById(GetCoupleByIdRequest request)
        {
            var response = new GetCoupleByIdResponse();
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // Unlike GetCouples and SaveCouple, this does not fill Coaches on the DTO.
                var couple = session.Load<Couple>(request.Couple.Id);
                response.Couple = Mapper.Map<CoupleDto>(couple);
                SetDisplayNames(response.Couple, couple);
                transaction.Commit();
            }
            return response;
        }

        public GetCouplesResponse GetCouples(GetCouplesRequest request)
        {
            var response = new GetCouplesResponse { Couples = new List<CoupleDto>() };
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                // Every couple is loaded and then sorted in memory by GetName before paging, e.g.
                // StartIndex 20 and Count 10 return the 21st to 30th couples in name order.
                foreach (var couple in session.QueryOver<Couple>().List().OrderBy(c => c.GetName()).Skip(request.Options.StartIndex).Take(request.Options.Count))
                {
                    var dto = Mapper.Map<CoupleDto>(couple);
                    dto.Coaches = GetCoaches(couple);
                    SetDisplayNames(dto, couple);
                    response.Couples.Add(dto);
                }
                // Rolled back because the method only reads.
                transaction.Rollback();
            }
            return response;
        }

        public Response ImportFromXml(ImportFromXmlRequest request)
        {
            CoupleImporter.Import(request.ImportXml, request.ImportInformation);
            return new Response();
        }

        public Response RemoveModificationIndicator(RemoveModificationIndicatorRequest request)
        {
            using (var session = SessionManager.GetSession())
            using (var transaction = session.BeginTransaction())
            {
                var competitionEvent = session.Load<CompetitionEvent>(request.CompetitionIdentifier.Id);
                // Only couples with a non-empty indicator are touched; the changes are saved by
                // the commit below through NHibernate change tracking.
                foreach (var couple in competitionEvent.CompetitionSetting.CoupleAccreditations.Keys.Where(x => !string.IsNullOrEmpty(x.ModificationIndicator)))
                {
                    couple.ModificationIndicator = string.Empty;
                }
                transaction.Commit();
            }
            return new Response();
        }

        public SaveCoupleResponse SaveCouple(SaveCoupleRequest request)
        {
            // Both checks run before a session is opened, so invalid requests never touch the
            // database.
            if (request.Couple.Lady == null || request.Couple.Man == null)
            {
                throw new SaveCoupleMissingManOrWomanOrBothException();
            }

            if (request.Couple.Lady.Id == request.Couple.Man.Id)
            {
                throw new SaveCoupleSamePersonInBothRolesException();
            }

            CoupleDto responseDto;

            using (var session = SessionManager.GetSession()) 
            using (var transaction = session.BeginTransaction())
            {
                // Despite the local names, entity.Lady ends up as the person with
                // request.Couple.Lady.Id and entity.Man as the person with request.Couple.Man.Id,
                // because the assignments below swap them back.
                var man = session.Load<Person>(request.Couple.Lady.Id);
                var lady = session.Load<Person>(request.Couple.Man.Id);

                var lady1 = lady.FirstName;
                var man1 = man.FirstName;

                // An id of 0 means a new couple; any other id loads the existing entity to be
                // updated in place.
                var entity = request.Couple.Id == 0 ? new Couple() : session.Load<Couple>(request.Couple.Id);

                // Ensures the music collection exists before mapping, for couples that were loaded
                // or created without one.
                entity.MusicCollection ??= new HashSet<Infrastructure.DomainModel.Performance.Music>();

                // The mapping runs before the person assignments so that the loaded Person
                // entities, not mapped copies, become the partners.
                Mapper.Map(request.Couple, entity);
                entity.Lady = man;
                entity.Man = lady;

                session.SaveOrUpdate(entity);
                // Flushes so the insert or update is sent to the database inside the transaction
                // before the response DTO is built from the entity.
                session.Flush();

                responseDto = Mapper.Map<CoupleDto>(entity);
                responseDto.Accreditations = GetAccreditations(entity);
                responseDto.Coaches = GetCoaches(entity);

                SetDisplayNames(responseDto, entity);

                transaction.Commit();
            }

            return new SaveCoupleResponse { Couple = responseDto };
        }

        private IList<ServiceContracts.Athletes.Accreditation.AccreditationDto> GetAccreditations(Couple couple)
        {
            // Maps only the accreditation values; the dictionary keys are dropped.
            return couple.Accreditations.Select(pair => Mapper.Map<Infrastructure.DomainModel.Competition.Accreditation, ServiceContracts.Athletes.Accreditation.AccreditationDto>(pair.Value, new ServiceContracts.Athletes.Accreditation.AccreditationDto())).ToList();
        }

        private ISet<PersonDto> GetCoaches(Competitor competitor)
        {
            // Collects mapped coaches into a set, so the result has no fixed order.
            var coaches = new HashSet<PersonDto>();
            foreach (var coach in competitor.Coaches)
            {
                var coachDto = Mapper.Map<Person, PersonDto>(coach, new PersonDto());
                coaches.Add(coachDto);
            }
            return coaches;
        }

        private void SetDisplayNames(CoupleDto coupleDto, Couple couple)
        {
            coupleDto.DisplayName = NamesGenerator.GetNameLongFrom(couple);
            coupleDto.SortName = couple.GetName();

            // The partner DTOs are checked because the mapping may leave them null; the entity
            // partners are read only when the DTO side exists.
            if (coupleDto.Lady != null)
            {
                coupleDto.Lady.DisplayName = NamesGenerator.GetNameLongFrom(couple.Lady);
            }

            if (coupleDto.Man != null)
            {
                coupleDto.Man.DisplayName = NamesGenerator.GetNameLongFrom(couple.Man);
            }
        }
    }
}
