/*
 * Labels a Gender with its Description, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class GenderInfo : IAdditionalInfo<Gender>
    {
        public GenderInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Gender message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Description;
            // Description is returned unchanged; a null one makes the calling handler show the
            // type's full name.
            return displayName;
        }

    }
}
