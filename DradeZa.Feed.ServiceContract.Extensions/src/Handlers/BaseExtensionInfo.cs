/*
 * Labels a BaseExtension as Code-Type-Unit: Value, or as the bare Value when that is the only
 * non-empty field.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseExtensionInfo : IAdditionalInfo<BaseExtension>
    {
        public BaseExtensionInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseExtension message)
        {
            if (message == null)
            {
                return null;
            }

            var hasCode = !string.IsNullOrEmpty(message.Code);
            var hasType = !string.IsNullOrEmpty(message.Type);
            var hasUnit = !string.IsNullOrEmpty(message.Unit);
            var hasValue = !string.IsNullOrEmpty(message.Value);

            // Only Value set, e.g. Value "7", returns "7" rather than "--: 7".
            if (hasValue && !hasCode && !hasType && !hasUnit)
            {
                return message.Value;
            }

            //default
            var displayName = message.Code + "-" + message.Type + "-" + message.Unit + ": " + message.Value;
            // Any other mix uses the full form, so all fields empty gives "--: " and Code "C" with
            // Value "7" gives "C--: 7".
            return displayName;
        }

    }
}
