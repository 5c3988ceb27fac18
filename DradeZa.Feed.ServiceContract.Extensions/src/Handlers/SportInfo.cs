/*
 * Formats a Sport as the rendering of its Name, produced by a new AdditionalInfoHandler built on
 * this class's repository. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class SportInfo : IAdditionalInfo<Sport>
    {
        private readonly IAdditionalInfoRepository _repository;

        public SportInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Sport message)
        {
            if (message == null)
            {
                return null;
            }
            // The handler's result for Name is returned as is, with nothing added around it.
            var infoHandler = new AdditionalInfoHandler(_repository);
            var name = infoHandler.GetDisplayName(message.Name);
            var value = name;

            return value;
        }
    }
}
