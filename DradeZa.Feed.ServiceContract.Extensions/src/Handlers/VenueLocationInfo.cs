/*
 * Formats a VenueLocation as its type's enum name and its name, the name rendered by a new
 * AdditionalInfoHandler, joined by '-'. A null message gives null.
 */
using System;

using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class VenueLocationInfo : IAdditionalInfo<VenueLocation>
    {
        private readonly IAdditionalInfoRepository _repository;

        public VenueLocationInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(VenueLocation message)
        {
            if (message == null)
            {
                return null;
            }
            var infoHandler = new AdditionalInfoHandler(_repository);
            var name = infoHandler.GetDisplayName(message.Name);
            // Type T and name N give "T-N". A type value with no named member makes Enum.GetName
            // return null, giving "-N".
            var value = $"{Enum.GetName(typeof(VenueLocationTypeKind), message.Type)}-{name}";

            return value;
        }
    }
}
