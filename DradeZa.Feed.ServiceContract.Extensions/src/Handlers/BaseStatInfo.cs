/*
 * Labels a BaseStat as the participant's name, then Stat, Attempt and an en-GB formatted
 * Percentage joined by hyphens.
 */
using System;
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseStatInfo : IAdditionalInfo<BaseStat>
    {
        private readonly IAdditionalInfoRepository _repository;
        public BaseStatInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(BaseStat message)
        {
            if (message == null)
            {
                return null;
            }

            // The repository turns ParticipantId into a name; with no repository or a null answer
            // the raw id is used.
            var participantName = _repository?.GetParticipantDisplayName(message.ParticipantId) ?? message.ParticipantId;
            // Formatting with en-GB keeps a numeric Percentage such as 62.5 as "62.5" whatever the
            // current culture.
            var percentage = String.Format(AdditionalInfoHandler.CultureInfo, "{0}", message.Percentage.Value);

            //default
            var displayName = participantName + ": " + message.Stat?.Value + "-" + message.Attempt.Value + "-" + percentage;
            return displayName;
        }

    }
}
