/*
 * Resolves readable display names for feed entities from their ids. Each public lookup builds an
 * id-matching predicate for one entity type and passes it to the generic GetDisplayName. That
 * method reads the type's items from the injected IDataRepository, takes the first match and
 * formats it through one shared AdditionalInfoHandler. The handler is built with this instance.
 * The handler classes here accept an IAdditionalInfoRepository and call these lookups to turn the
 * ids inside a message into names.
 */
using System;
using System.Linq;

using EnsureThat;

using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Handlers;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract.Extensions
{
    public class AdditionalInfoRepository : IAdditionalInfoRepository
    {
        private readonly IDataRepository _repository;

        /// <summary>
        /// Created once per repository and reused by every lookup. It receives this repository
        /// rather than the underlying data repository.
        /// </summary>
        private readonly AdditionalInfoHandler _additionalInfoHandler;

        public AdditionalInfoRepository(IDataRepository repository)
        {
            _repository = repository;
            // Built after _repository is assigned and given this instance, so the handler holds a
            // reference back to the repository it formats for.
            _additionalInfoHandler = new AdditionalInfoHandler(this);
        }

        public string GetTournamentNodeDisplayName(string tournamentNodeId)
        {
            // Ids compare with string ==, which is ordinal and case-sensitive. A null id matches
            // only items whose id is also null.
            return GetDisplayName<TournamentNode>(p => p.TournamentNodeId == tournamentNodeId);
        }

        public string GetParticipantDisplayName(string participantId)
        {
            return GetDisplayName<Participant>(p => p.ParticipantId == participantId);
        }

        public string GetRegistrationRoleDisplayName(string registrationRoleId)
        {
            return GetDisplayName<RegistrationRole>(p => p.RegistrationRoleId == registrationRoleId);
        }

        public string GetOrganizationDisplayName(string organizationId)
        {
            return GetDisplayName<Organization>(p => p.OrganizationId == organizationId);
        }

        public string GetRecordDisplayName(string recordId)
        {
            return GetDisplayName<Record>(p => p.RecordId == recordId);
        }

        public string GetRecordCategoryDisplayName(string recordCategoryId)
        {
            return GetDisplayName<RecordCategory>(p => p.RecordCategoryId == recordCategoryId);
        }

        public string GetSportDisplayName(string sportId)
        {
            return GetDisplayName<Sport>(p => p.SportId == sportId);
        }

        public string GetCategoryDisplayName(string categoryId)
        {
            return GetDisplayName<Category>(p => p.CategoryId == categoryId);
        }

        public string GetResultDisplayName(string resultId)
        {
            return GetDisplayName<Result>(p => p.ResultId == resultId);
        }

        public string GetVenueLocationDisplayName(string venueLocationId)
        {
            return GetDisplayName<VenueLocation>(p => p.VenueLocationId == venueLocationId);
        }

        private string GetDisplayName<TDataTransportType>(Func<TDataTransportType, bool> selector) where TDataTransportType : IDataTransportType
        {
            // Every public caller passes a lambda, so this guard only applies to a direct call
            // with null.
            if (selector == null)
            {
                return null;
            }

            // FirstOrDefault enumerates Get<T>() in order and stops at the first match, so when
            // ids are duplicated the earliest item wins. When nothing matches, default(T) goes to
            // the handler unchanged, and whatever the handler returns for it becomes the result.
            var message = _repository.Get<TDataTransportType>().FirstOrDefault(selector);

            return _additionalInfoHandler.GetDisplayName(message);
        }

        public string GetEquipmentDisplayName(string participantId)
        {
            return GetDisplayName<Equipment>(p => p.EquipmentId == participantId);
        }

        public string GetTeamDisplayName(string participantId)
        {
            return GetDisplayName<Team>(p => p.TeamId == participantId);
        }

        public string GetAnimalDisplayName(string participantId)
        {
            return GetDisplayName<Animal>(p => p.AnimalId == participantId);
        }

        public string GetPersonDisplayName(string participantId)
        {
            return GetDisplayName<Person>(p => p.PersonId == participantId);
        }
    }
}
