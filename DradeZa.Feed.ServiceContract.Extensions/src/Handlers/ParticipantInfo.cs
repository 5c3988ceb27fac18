/*
 * Labels a Participant by resolving ForeignId to a name through the repository method chosen by
 * its Type, then appending the type name and OrganizationId.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class ParticipantInfo : IAdditionalInfo<Participant>
    {
        private readonly IAdditionalInfoRepository _repository;
        public ParticipantInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Participant message)
        {
            if (message == null)
            {
                return null;
            }

            var name = string.Empty;
            // Each known type asks its own repository lookup and falls back to the raw ForeignId
            // when the repository is absent or returns null.
            switch (message.Type)
            {
                case ParticipantTypeKind.PERSON:
                    name = _repository?.GetPersonDisplayName(message.ForeignId) ?? message.ForeignId;
                    break;
                case ParticipantTypeKind.ANIMAL:
                    name = _repository?.GetAnimalDisplayName(message.ForeignId) ?? message.ForeignId;
                    break;
                case ParticipantTypeKind.TEAM:
                    name = _repository?.GetTeamDisplayName(message.ForeignId) ?? message.ForeignId;
                    break;
                case ParticipantTypeKind.EQUIPMENT:
                    name = _repository?.GetEquipmentDisplayName(message.ForeignId) ?? message.ForeignId;
                    break;
                // Any other Type value, including one outside the enum, gets a placeholder naming
                // the type, which an undefined value leaves blank as "TYPE  not considered".
                default:
                    name = "TYPE " + System.Enum.GetName(typeof(ParticipantTypeKind), message.Type) + " not considered";
                    break;
            }

            //default
            var displayName = name + ": " + System.Enum.GetName(typeof(ParticipantTypeKind), message.Type) + "-" + message.OrganizationId;
            // A PERSON with ForeignId "p1", no repository and OrganizationId "O" yields "p1:
            // PERSON-O".
            return displayName;
        }

    }
}
