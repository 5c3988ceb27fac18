/*
 * Formats a Service as the rendering of its Source alone, produced by a new AdditionalInfoHandler
 * on the stored repository. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class ServiceInfo : IAdditionalInfo<Service>
    {
        private readonly IAdditionalInfoRepository _repository;

        public ServiceInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Service message)
        {
            if (message == null)
            {
                return null;
            }
            // The handler's output for Source is returned unchanged, so its null or empty results
            // pass straight through.
            var infoHandler = new AdditionalInfoHandler(_repository);
            var source = infoHandler.GetDisplayName(message.Source);
            var value = source;

            return value;
        }
    }
}
