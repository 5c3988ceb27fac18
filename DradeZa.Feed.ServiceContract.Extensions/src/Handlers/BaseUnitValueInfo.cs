/*
 * Labels a BaseUnitValue as its Unit and Value separated by a colon, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseUnitValueInfo : IAdditionalInfo<BaseUnitValue>
    {
        public BaseUnitValueInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseUnitValue message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Unit + ": " + message.Value;
            // Unit "kg" with Value "80" gives "kg: 80"; a null Unit leaves ": 80".
            return displayName;
        }

    }
}
