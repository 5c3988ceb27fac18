/*
 * Labels a BaseBracket as its Phase and Pos joined by a hyphen, or null for a null message.
 */
using DradeZa.Feed.ServiceContract;
using DradeZa.Feed.ServiceContract.Extensions.Interfaces;

namespace DradeZa.Feed.ServiceContract.Extensions.Handlers
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once CheckNamespace
    internal class BaseBracketInfo : IAdditionalInfo<BaseBracket>
    {
        public BaseBracketInfo(IAdditionalInfoRepository repository)
        {
        }

        public string GetDisplayName(BaseBracket message)
        {
            if (message == null)
            {
                return null;
            }

            //default
            var displayName = string.Format("{0}-{1}", message.Phase, message.Pos);
            // For Phase "F" and Pos 2 the label is "F-2"; null arguments format as empty, so a
            // missing Phase gives "-2".
            return displayName;
        }

    }
}
