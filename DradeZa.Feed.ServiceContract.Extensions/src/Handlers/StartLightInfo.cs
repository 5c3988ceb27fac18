/*
 * Labels a StartLight with the full name of its runtime type, namespace included, instead of any
 * message field. A null message gives null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class StartLightInfo : IAdditionalInfo<StartLight>
    {
        public StartLightInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(StartLight message)
        {
            if (message == null)
            {
                return null;
            }
            var result = message.GetType().FullName;

            return result;
        }
    }
}
