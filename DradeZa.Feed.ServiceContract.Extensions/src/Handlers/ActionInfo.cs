/*
 * Labels an Action message with its runtime type's full name, returning null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class ActionInfo : IAdditionalInfo<Feed.ServiceContract.Action>
    {
        /// <summary>
        /// Takes the repository because the reflective lookup creates every handler with one
        /// repository argument; nothing is stored.
        /// </summary>
        public ActionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Feed.ServiceContract.Action message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.GetType().FullName;
            return displayName;
        }

    }
}
