/*
 * Labels a PlayByPlay with the full name of its runtime type, namespace included, instead of any
 * field of the message. A null message gives null.
 */
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    class PlayByPlayInfo : IAdditionalInfo<PlayByPlay>
    {
        public PlayByPlayInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(PlayByPlay message)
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
