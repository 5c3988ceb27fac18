/*
 * Labels a BaseName as its upper-cased LastName followed by FirstName, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseNameInfo : IAdditionalInfo<BaseName>
    {
        public BaseNameInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseName message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = message.LastName?.ToUpperInvariant() + " " + message.FirstName;
            // LastName "abc" with FirstName "Def" gives "ABC Def", upper-cased without regard to
            // culture; a null LastName leaves a leading space, " Def".
            return displayName;
        }

    }
}
