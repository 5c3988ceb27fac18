/*
 * Labels a BaseStart as its Bib and Color joined by a hyphen, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseStartInfo : IAdditionalInfo<BaseStart>
    {
        public BaseStartInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseStart message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Bib + "-" + message.Color;
            // Bib "12" with Color "RED" gives "12-RED"; a null Color leaves "12-".
            return displayName;
        }

    }
}
