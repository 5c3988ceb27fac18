/*
 * Formats a TournamentNode as its type's enum name, its name rendered by a new
 * AdditionalInfoHandler, its result system code and its code, all joined by '-'. A null message
 * gives null.
 */
using System;

using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class TournamentNodeInfo : IAdditionalInfo<TournamentNode>
    {
        private readonly IAdditionalInfoRepository _repository;

        public TournamentNodeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(TournamentNode message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var name = infoHandler.GetDisplayName(message.Name);
            // Values T, N, S and C give "T-N-S-C". Enum.GetName returns null for an undefined type
            // value, so that segment becomes empty, as in "-N-S-C".
            var value = $"{Enum.GetName(typeof(TournamentNodeTypeKind), message.Type)}-{name}-{message.ResultSystemCode}-{message.Code}";

            return value;
        }
    }
}
