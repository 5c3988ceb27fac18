/*
 * Labels a BaseFormattedName with its Name unchanged, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseFormattedNameInfo : IAdditionalInfo<BaseFormattedName>
    {
        public BaseFormattedNameInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseFormattedName message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.Name;
            // A null Name makes the calling handler show the type's full name instead, while an
            // empty Name passes through as empty.
            return displayName;
        }

    }
}
