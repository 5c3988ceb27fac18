/*
 * Formats a StateInfo as its StfTime and TimeCode, each rendered by a new AdditionalInfoHandler on
 * the stored repository, joined by '-'. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class StateInfoInfo : IAdditionalInfo<StateInfo>
    {
        private readonly IAdditionalInfoRepository _repository;

        public StateInfoInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(StateInfo message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var stfTime = infoHandler.GetDisplayName(message.StfTime);
            var timeCode = infoHandler.GetDisplayName(message.TimeCode);
            // Renderings A and B give "A-B". A side rendered as null becomes empty text, for
            // example "A-".
            var value = $"{stfTime}-{timeCode}";

            return value;
        }
    }
}
