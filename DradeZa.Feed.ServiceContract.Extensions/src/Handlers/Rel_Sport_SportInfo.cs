/*
 * Formats an Rel_Sport_Sport link as the sport's display name then its parent sport's, joined by
 * '-'. Both come from the sport lookup, and a null message gives null.
 */
using EnsureThat;

using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{    
    class Rel_Sport_SportInfo : IAdditionalInfo<Rel_Sport_Sport>
    {
        private readonly IAdditionalInfoRepository _repository;

        public Rel_Sport_SportInfo(IAdditionalInfoRepository repository)
        {
            _repository = repository;
        }

        public string GetDisplayName(Rel_Sport_Sport message)
        {
            if (message == null)
            {
                return null;
            }
            var sport = _repository?.GetSportDisplayName(message.SportId) ?? message.SportId;
            // The order is child then parent. A side that does not resolve shows its raw id, for
            // example "SN-S2".
            var parentSport = _repository?.GetSportDisplayName(message.ParentSportId) ?? message.ParentSportId;
            var value = $"{sport}-{parentSport}";

            return value;
        }
    }
}
