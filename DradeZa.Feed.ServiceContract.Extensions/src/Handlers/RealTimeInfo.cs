/*
 * Formats a RealTime as its StfTime and TimeCode joined by '-'. Each part is rendered by a new
 * AdditionalInfoHandler built on the stored repository, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class RealTimeInfo : IAdditionalInfo<RealTime>
    {
        private readonly IAdditionalInfoRepository _repository;

        public RealTimeInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(RealTime message)
        {
            if (message == null)
            {
                return null;
            }
            // A fresh handler is made on each call and receives the repository given to this
            // class.
            var infoHandler = new AdditionalInfoHandler(_repository);
            var stfTime = infoHandler.GetDisplayName(message.StfTime);
            var timeCode = infoHandler.GetDisplayName(message.TimeCode);
            // Renderings A and B give "A-B". A side that renders as null is left empty, for
            // example "-B".
            var value = $"{stfTime}-{timeCode}";

            return value;
        }
    }
}
