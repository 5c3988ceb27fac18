/*
 * Labels an Alert as its AlertTypeKind name, a colon and its Description, or null for a null
 * message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class AlertInfo : IAdditionalInfo<Alert>
    {
        public AlertInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(Alert message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = System.Enum.GetName(typeof(AlertTypeKind), message.Type) + ": " + message.Description;
            // Example: enum name N and Description "late" give "N: late"; an undefined Type value
            // has no enum name, leaving ": late".
            return displayName;
        }

    }
}
