/*
 * Labels a BaseAction as Category-Type-SubType, the name of its actor with Order 1, and its
 * Result.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;
using System.Linq;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseActionInfo : IAdditionalInfo<BaseAction>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseActionInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseAction message)
        {
            if (message == null)
            {
                return null;
            }
            // Null when Actors is null or holds no actor with Order 1, in which case the name part
            // stays empty, e.g. "C-T-S: -R".
            var participantId = message.Actors?.Where(p => p.Order == 1).Select(p => p.ParticipantId).FirstOrDefault();
            string participantName = string.Empty;
            if (participantId != null)
            {
                // With no repository, or a null answer from it, the raw id is shown.
                participantName = _repository?.GetParticipantDisplayName(participantId) ?? participantId;
            }

            //default
            var displayName = message.Category + "-" + message.Type + "-" + message.SubType + ": " + participantName + "-" + message.Result;
            return displayName;
        }

    }
}
