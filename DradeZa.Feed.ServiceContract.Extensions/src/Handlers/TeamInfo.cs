/*
 * Formats a Team as the rendering of its Name, produced by a new AdditionalInfoHandler built on
 * this class's repository. A null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class TeamInfo : IAdditionalInfo<Team>
    {
        private readonly IAdditionalInfoRepository _repository;

        public TeamInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Team message)
        {
            if (message == null)
            {
                return null;
            }
            // The handler is given the same repository, and its result for Name is returned
            // unchanged.
            var infoHandler = new AdditionalInfoHandler(_repository);
            var name = infoHandler.GetDisplayName(message.Name);
            var value = name;

            return value;
        }
    }
}
