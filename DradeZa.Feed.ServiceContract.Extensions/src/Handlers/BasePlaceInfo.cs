/*
 * Labels a BasePlace as its Place followed by its CountryId in parentheses, or null for a null
 * message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BasePlaceInfo : IAdditionalInfo<BasePlace>
    {
        public BasePlaceInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BasePlace message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Place + " (" + message.CountryId + ")";
            // Place "Rome" with CountryId "ITA" gives "Rome (ITA)"; a null CountryId leaves "Rome
            // ()".
            return displayName;
        }

    }
}
